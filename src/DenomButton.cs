using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The collider is needed for OnMouseDown and OnMouseUp to fire.
/// </summary>
[RequireComponent( typeof(BoxCollider) )]

public class DenomButton : MonoBehaviour
{
	//The Denomination Sprites go in here
	public SpriteGameObject[] denomSprites;
	/// <summary>
	/// Must be the same length as denomSprites, and in the same order, since both are read with
	/// denomIndex.
	/// </summary>
	public int[] denomInPennies; //the currency per-unit of a denomination
	public int denomIndex = 0;

	//can't have two of the same audio clips on a GO... so 'i must buy' this way...
	public AudioClip pressAudioClip;
	public AudioClip unpressAudioClip;
	public bool triggerOnButtonUp;
	
	private AudioSource audioS;
	private SpriteGameObject sgo;
	
	private bool buttonPressed = false;

	private bool buttonEnabled = false;

	//these are the objects that are listening to this button
	private List<GameObject> buttonListeners;

	/// <summary>
	/// Denominations listens for this and sends this button object in a way
	/// that is convenient for the receiver to manage.
	/// </summary>
	/// <param name="go">Go.</param>
	public void AddListener( GameObject go )
	{
		if( buttonListeners == null )
		{
			buttonListeners = new List<GameObject>();
		}
		
		buttonListeners.Add( go );
	}
	
	// Use this for initialization
	public void Awake ()
	{
		// Starts at -1 so that BumpDenom moves it to 0 and shows the first sprite.
		denomIndex = -1;
		HideAllSprites();
		BumpDenom();
		
		//usage for a denom button
		
		//when triggerOnButtonUp == true then
		//DenomPressed will be sent (to all the listening objects after the button up event)

		//when triggerOnButtonUp == false then
		//DenomPressed will be sent (to all the listening objects ASAP)		

		//
		//YOU MUST ADD THIS AUDIO SOURCE COMPONENT
		//
		audioS = gameObject.AddComponent<AudioSource>();
		
		// AddListener may run before Awake, so an existing list is kept here.
		if( buttonListeners == null )
		{
			buttonListeners = new List<GameObject>();
		}
	}
	
	public void Init( int penniesPerCredit )
	{
		Debug.LogError("DenomButton INIT");
		for( int i = 0; i < denomInPennies.Length; ++i )
		{
			if( denomInPennies[i] == penniesPerCredit )
			{
				denomIndex = i;
				SetDenom();
				Debug.LogError("DenomButton INIT : " + penniesPerCredit);
				return;
			}
		}
		// If no denomination matches penniesPerCredit, the index is left unchanged.
		Debug.DebugBreak();
	}
	
	public int GetDenom()
	{
		return denomInPennies[ denomIndex ];
	}
	
	// Use this for initialization
	void Start ()
	{
		buttonPressed = false;
		buttonEnabled = false;
		Enable( true );
	}
	
	void HideAllSprites()
	{
		foreach( SpriteGameObject sg in denomSprites )
		{
			sg.Visible = false;
		}
	}
	
	void SetDenom()
	{
		HideAllSprites();
		denomSprites[denomIndex].Visible = true;
	}
	
	void BumpDenom()
	{
		denomIndex++;
		// Wraps back to the first denomination after the last one.
		denomIndex = denomIndex % denomSprites.Length;
		SetDenom();	
	}
	
	public void Enable( bool enable )
	{
		// Any change of enabled state clears a half-finished press, so a later mouse-up cannot
		// fire.
		if( buttonEnabled != enable ) {
			buttonPressed = false;
		}
		buttonEnabled = enable;
	}
	
	void OnMouseDown()
	{
		if( ! buttonEnabled ) {
			return;
		}
		
		if( ! buttonPressed )
		{
			buttonPressed = true;
			
			if( pressAudioClip )
			{			
				audioS.clip = pressAudioClip;
				audioS.Play ();
			}
			
			if( ! triggerOnButtonUp )
			{
				BumpDenom();
				foreach( GameObject go in buttonListeners ) {
					go.SendMessage( "DenomPressed", this );
				}
			}
		}
	}
	
	void OnMouseUp()
	{
		if( ! buttonEnabled ) {
			return;
		}
		
		if( buttonPressed )
		{
			buttonPressed = false;
			if( triggerOnButtonUp )
			{
				BumpDenom();
				foreach( GameObject go in buttonListeners ) {
					go.SendMessage( "DenomPressed", this );
				}
			}
		}
	}
}
