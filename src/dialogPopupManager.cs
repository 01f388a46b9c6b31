/*
 * Shows timed message popups. DoDialog builds each one from a background and two text prefabs and
 * pushes it on a stack. A single coroutine checks every quarter second, destroys expired popups
 * and stops once the stack is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogPopup
{
	public GameObject bg;
	public TextMesh tm;
	public TextMesh tmShadow;
	public float timeToKill;
	
	public DialogPopup()
	{
		bg = null;
		tm = null;
		tmShadow = null;
		timeToKill = 0.0f;
	}
	
	public void Destroy()
	{
		if( bg ) {
			GameObject.Destroy( bg );
		}
		if( tm ) {
			GameObject.Destroy( tm );
		}
		if( tmShadow ) {
			GameObject.Destroy( tmShadow );
		}
	}
}

public class DialogPopupMgr : MonoBehaviour
{
	public GameObject bgPrefab;
	public TextMesh tmPrefab;
	public TextMesh tmShadowPrefab;
	public Vector3 dialogOffset = Vector3.zero;

	private Stack<DialogPopup> dialogStack = new Stack<DialogPopup>();
	
	public void DoDialog( string msg, Vector3 basePos, float timeout )
	{
		DialogPopup dp = new DialogPopup();
	
		dialogStack.Push( dp );
		
		dp.bg = Instantiate( bgPrefab ) as GameObject;
		dp.tm = Instantiate( tmPrefab ) as TextMesh;
		dp.tmShadow = Instantiate( tmShadowPrefab ) as TextMesh;
		dp.tmShadow.transform.parent = dp.bg.transform;
		// Dividing by the background's scale cancels the parent scale, so the shadow lands about 4
		// units right of and below the text.
		dp.tmShadow.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f) + ( Vector3.right * 4.0f / dp.bg.transform.localScale.x ) + ( Vector3.down * 4.0f / dp.bg.transform.localScale.y );
		dp.tm.transform.parent = dp.bg.transform;
		dp.tm.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f );
		dp.tmShadow.text = msg;
		dp.tm.text = msg;
		dp.tm.anchor = TextAnchor.MiddleCenter;
		dp.tmShadow.anchor = TextAnchor.MiddleCenter;
		// Count already includes the new popup, so with offset (0, -30, 0) the first popup sits at
		// basePos + (0, -30, 0) and the third at basePos + (0, -90, 0).
		dp.bg.transform.position = basePos + dialogOffset * dialogStack.Count;
		dp.timeToKill = Time.time + timeout;
		
		dp.tmShadow.gameObject.active = dp.tm.gameObject.active = dp.bg.active = true;
		dp.bg.GetComponent<Renderer>().enabled = true;
		
		// Restarting keeps one polling loop. Expiry is checked only every 0.25 s, so a popup can
		// outlive its timeout by up to that much.
		StopAllCoroutines();
		StartCoroutine( ManageDialogRoutine() );
	}
		
	IEnumerator ManageDialogRoutine()
	{
		for(;;) {
			yield return new WaitForSeconds( 0.25f );
			
			//kill expired dialogs, wherever they stand in the stack; the rest keep their order
			DialogPopup[] dialogs = dialogStack.ToArray();
			dialogStack.Clear();
			// ToArray lists the top first, so walking backwards re-pushes from the bottom up.
			for( int i = dialogs.Length - 1; i >= 0; --i )
			{
				DialogPopup dp = dialogs[i];
				if( Time.time > dp.timeToKill ) {
					dp.Destroy();
				} else {
					dialogStack.Push( dp );
				}
			}
			
			//break out of here if there is no dialogs left
			if( dialogStack.Count == 0 ) {
				break;
			}
		}
	}

}
