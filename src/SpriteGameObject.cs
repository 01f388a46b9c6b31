/*
 * Loads a named texture from Resources, records its size, and builds a four-vertex quad of that
 * size. Awake loads only when imageName is already set, so a sprite created inactive can be named
 * before it wakes. CreateSpriteGameObject names the sprite and loads it at once. Setting Flags
 * rebuilds the vertices from the current width and height, so LoadImage reassigns Flags after
 * reading the size.
 */
using UnityEngine;

/// <summary>
/// Shows one image from Resources, by name, as a quad of width by height laid out from the origin
/// that Flags names.
/// </summary>
[RequireComponent( typeof(MeshFilter) )]
[RequireComponent( typeof(MeshRenderer) )]
public class SpriteGameObject : MonoBehaviour
{
	public enum ESpriteImageOriginFlags
	{
		ESIOF_Center,
		ESIOF_UpperLeft
	} ;

	public string imageName;
	public int width;
	public int height;
	private ESpriteImageOriginFlags flags = ESpriteImageOriginFlags.ESIOF_Center;

	public bool Visible
	{
		get { return GetComponent<Renderer>().enabled; }
		set { GetComponent<Renderer>().enabled = value; }
	}

	public ESpriteImageOriginFlags Flags
	{
		get { return flags; }
		set
		{
			flags = value;
			bool upperLeft = flags == ESpriteImageOriginFlags.ESIOF_UpperLeft;
			// For a centred 16 by 24 image, left is -8 and top is 12, which gives the corners (-8,
			// 12), (8, 12), (-8, -12) and (8, -12).
			float left = upperLeft ? 0.0f : -width / 2.0f;
			float top = upperLeft ? 0.0f : height / 2.0f;
			GetComponent<MeshFilter>().mesh.vertices = new Vector3[] {
				new Vector3( left, top, 0.0f ), new Vector3( left + width, top, 0.0f ),
				new Vector3( left, top - height, 0.0f ), new Vector3( left + width, top - height, 0.0f )
			};
		}
	}

	void Awake()
	{
		if( !string.IsNullOrEmpty( imageName ) ) {
			LoadImage();
		}
	}

	private void LoadImage()
	{
		Texture2D tex = Resources.Load<Texture2D>( imageName );
		width = tex.width;
		height = tex.height;
		GetComponent<Renderer>().material.mainTexture = tex;
		Flags = flags;
	}

	public static SpriteGameObject CreateSpriteGameObject( string imageName, bool visible )
	{
		SpriteGameObject sg = new GameObject( imageName ).AddComponent<SpriteGameObject>();
		sg.imageName = imageName;
		sg.LoadImage();
		sg.Visible = visible;
		return sg;
	}

	public static void DestroyGameObject( SpriteGameObject sg )
	{
		Destroy( sg.gameObject );
	}
}
