/*
 * Gives a TextMesh a black drop shadow. Awake creates a second TextMesh as its child at
 * shadowOffset with the same font settings, and the text property writes to both.
 */
using UnityEngine;

public class DeluxFont : MonoBehaviour
{
	public TextMesh textMesh;
	public Vector3 shadowOffset = Vector3.one;
	private GameObject shadowMeshGO;
	private TextMesh shadowMesh;
	private string textString = string.Empty;
	
	// Use this for initialization
	void Awake ()
	{
		MeshRenderer mr = textMesh.GetComponent<MeshRenderer>();
		shadowMeshGO = new GameObject( "shadow:" + gameObject.name );
		shadowMesh = shadowMeshGO.AddComponent<TextMesh>();
		MeshRenderer smr = shadowMeshGO.GetComponent<MeshRenderer>();
		shadowMeshGO.transform.parent = textMesh.transform;
		shadowMeshGO.transform.localPosition = shadowOffset;
		smr.material = mr.material;
		smr.material.SetColor( "_Color", Color.black );
		
		shadowMesh.font = textMesh.font;
		shadowMesh.alignment = textMesh.alignment;
		shadowMesh.anchor = textMesh.anchor;
		shadowMesh.characterSize = textMesh.characterSize;
		shadowMesh.fontSize = textMesh.fontSize;
		shadowMesh.fontStyle = textMesh.fontStyle;
		
		// This replaces any text already on textMesh with textString, which starts empty. The
		// setter uses shadowMesh, so set text only after Awake.
		textMesh.text = textString;
		shadowMesh.text = textString;
	}
	
	public string text 
	{
		get{ return textString; }
		set
		{ 
			textString = value; 
			textMesh.text = textString; 
			shadowMesh.text = textString;
		}
	}
}
