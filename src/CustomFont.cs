/*
 * Builds strings from per-character glyph objects in one of two modes: sprite glyphs (numGlyphs)
 * or mesh templates (numGlyphGOs) that are cloned per character. Init keys each glyph by the first
 * character of the matching glyphMap entry and hides the templates. CreateString uses the sprite
 * path whenever any sprite glyph is mapped, otherwise the mesh path. Both paths parent the glyphs
 * under a new "number" object and place them centred in a row or stacked downward, and DeleteNum
 * tears such an object down again.
 */
using UnityEngine;
using System;
using System.Collections.Generic; //allows for list

public class CustomFont : MonoBehaviour
{
	public enum EFontAlign
	{
		efa_center,
		efa_top_down
	} ;

	private struct SGlyphGoDesc
	{
		public GameObject go;
		public float width;
		
		/// <summary>
		/// Width is the mesh's x-extent plus spacing, e.g. vertices from x -3 to 5 with spacing 4
		/// give 12. A null go keeps width 0, with no spacing added.
		/// </summary>
		public SGlyphGoDesc(GameObject go, float spacing = 4.0f)
		{
			this.go = go;
			this.width = 0.0f;
			if (go != null) {
				MeshFilter mf = go.GetComponent<MeshFilter>();
				Mesh mesh = mf.mesh;
				this.width = ComputeMeshWidth(mesh) + spacing;
			}
		}
		
		private float ComputeMeshWidth(Mesh m)
		{
			float minX = float.MaxValue;
			float maxX = float.MinValue;
			foreach (Vector3 v in m.vertices) {
				if (v.x > maxX) {
					maxX = v.x;
				}
				if (v.x < minX) {
					minX = v.x;
				}
			}
			return maxX - minX;
		}
	}

	//the below is the gui Mesh method
	public SpriteGameObject[] numGlyphs;
	public GameObject[] numGlyphGOs;
	
	/// <summary>
	/// The first character of entry i keys both numGlyphs[i] and numGlyphGOs[i], so glyphMap must
	/// be at least as long as either array.
	/// </summary>
	public string[] glyphMap;
	private int unicodeZero;
	
	private Dictionary<char, SpriteGameObject> glyphNameToObject = new Dictionary<char, SpriteGameObject>();
	private Dictionary<char, SGlyphGoDesc> glyphNameToGODesc = new Dictionary<char, SGlyphGoDesc>();
	public float charSpacing = 4.0f;
	
	//a specific height for GO version of Font
	public int glyphGoHeight;
	public float spaceWidth;
	
	//a name to be able to generate the string anywhere...
	public string createName = string.Empty;
	
	/// <summary>
	/// A Custom Font Component
	/// </summary>
	
	public static GameObject CreateStaticString( CustomFont cf, string str )
	{
		cf.Init ();
		return cf.CreateString( str, 1.0f, EFontAlign.efa_center, null );
	}

	void Awake()
	{
		Init();
	}
	
	void Init()
	{
		// Character code of '0' as formatted; GetCharWidth uses it as the base index for digit
		// lookups.
		string k = string.Format("{0:d}", 0);
		unicodeZero = k[0];
		
		for(int i = 0; i < numGlyphs.Length; ++i)
		{
			// The indexer overwrites existing keys instead of throwing, so CreateStaticString can
			// re-run Init on a font that has already woken.
			glyphNameToObject[glyphMap[i][0]] = numGlyphs[i];
			numGlyphs[i].Visible = false;
		}
			
		for(int i = 0; i < numGlyphGOs.Length; ++i)
		{
			glyphNameToGODesc[glyphMap[i][0]] = new SGlyphGoDesc( numGlyphGOs[i], charSpacing );
			numGlyphGOs[i].GetComponent<Renderer>().enabled = false;
		}
		
		//the above numGlyphGOs should always have a '.'
		if( glyphNameToGODesc.Count > 0 ) {
			// The space exists only in mesh mode. It has no template, so CreateStringGO gives it
			// an empty object, and its width comes from spaceWidth rather than from a mesh.
			SGlyphGoDesc sggd = new SGlyphGoDesc( null, charSpacing );
			sggd.width = spaceWidth;
			glyphNameToGODesc[' '] = sggd;
		}
	}
	
	public void SetVisibility( GameObject numGo, bool vis )
	{
		SpriteGameObject[] sgArr = numGo.GetComponentsInChildren<SpriteGameObject>();
		foreach( SpriteGameObject sg in sgArr ) {
			sg.Visible = vis;
		}
		// Renderers are switched for sprite and mesh glyphs alike.
		Renderer[] rndrArr = numGo.GetComponentsInChildren<Renderer>();
		foreach( Renderer rndr in rndrArr ) {
			rndr.enabled = vis;
		}
	}
	
	public int GetCharHeight()
	{
		if( numGlyphs.Length > 0 ) {
			return numGlyphs[0].height;
		}
		return glyphGoHeight;
	}
	
	public int GetCharWidth(char c)
	{
		// Sprite mode indexes by digit value, e.g. '7' reads numGlyphs[7]. Mesh mode looks the
		// character up and throws KeyNotFoundException when it is unmapped.
		int idx = c - unicodeZero;
		if( numGlyphs.Length > 0 ) {
			return numGlyphs[idx].width;
		}
		return (int) glyphNameToGODesc[c].width;
	}
	
	public void DeleteNum( GameObject numGo )
	{
		SpriteGameObject[] sg = numGo.GetComponentsInChildren<SpriteGameObject>();
		
		for(int i = 0; i < sg.Length; ++i )
		{
			SpriteGameObject.DestroyGameObject(sg[i]);
			sg[i] = null;
		}
		// Mesh-mode strings have no SpriteGameObjects, so their direct children are destroyed
		// instead. Destroy takes effect at the end of the frame.
		if (sg.Length == 0) {
			for(int i= 0; i < numGo.transform.childCount; ++i) {
				Destroy (numGo.transform.GetChild(i).gameObject );
			}
		}
		Destroy (numGo);
		GC.Collect(0);
	}//DeleteNum
	
	
	public GameObject CreateString( string str, float scale = 1.0f, EFontAlign align = EFontAlign.efa_center, Shader altShader = null )
	{
		if( glyphNameToObject.Count > 0 ) {
			return CreateStringSGO( str, scale, align, altShader );
		}
		return CreateStringGO( str, scale, align, altShader );
	}//CreateString

	public GameObject CreateStringSGO( string str, float scale = 1.0f, EFontAlign align = EFontAlign.efa_center, Shader altShader = null )
	{
		GameObject retNumGo = new GameObject("number");
		
		Vector3 scaler = new Vector3( scale, scale, scale );
		
		int width = 0;
		int height = 0;
		
		List<SpriteGameObject> retSgList = new List<SpriteGameObject>();
		
		//Get the size of the whole string for centering
		foreach( char c in str )
		{
			// An unmapped character throws KeyNotFoundException here, so every character of str
			// needs a sprite glyph.
			width += glyphNameToObject [c ].width;
			height += glyphNameToObject [c ].height;
			
			SpriteGameObject sg = SpriteGameObject.CreateSpriteGameObject( glyphNameToObject [c ].imageName, false );
			retSgList.Add( sg );
			sg.Flags = SpriteGameObject.ESpriteImageOriginFlags.ESIOF_UpperLeft;
			sg.transform.parent = retNumGo.transform;
			sg.transform.localPosition = Vector3.zero;

			//temp hold for experimenting
			if( altShader )
			{
				sg.GetComponent<Renderer>().material.shader = altShader;
			}
		}
		
		switch( align )
		{
		case EFontAlign.efa_center:
		{
			// Example: "12" with widths 10 and 14 and height 20 gives width 24 and height 40, so
			// the glyphs start at x -12 and -2 and at y 10 (times scale), measured to their
			// upper-left origins.
			float xMove = -(width/2.0f);
			float yMove = str.Length == 0 ? 0.0f : ((float)height/str.Length)*0.5f;
			
			xMove *= scaler.x;
			yMove *= scaler.y;
			
			foreach( SpriteGameObject sg in retSgList )
			{
				sg.transform.localPosition = new Vector3(xMove, yMove, 0.0f);
				sg.transform.localScale = scaler;
				xMove += sg.width * scaler.x;
			}
		}//case
		break;
		case EFontAlign.efa_top_down:
		{
			// Centres on the first glyph. An empty string gives 0 instead of indexing past the end.
			float xMove = retSgList.Count == 0 ? 0.0f : -(retSgList[0].width/2.0f) ;  //works for 'sane' fonts.
			float yOff = 0.0f;
			
			xMove *= scaler.x;
			foreach( SpriteGameObject sg in retSgList )
			{
				sg.transform.localPosition = new Vector3(xMove, yOff, 0.0f);
				sg.transform.localScale = scaler; 
				yOff -= sg.height*scaler.y;
			}
		}//case
		break;
		}//switch
		
		
		return retNumGo;
	}//CreateString
	
	
	public GameObject CreateStringGO( string str, float scale = 1.0f, EFontAlign align = EFontAlign.efa_center, Shader altShader = null )
	{
		GameObject retNumGo = new GameObject("number");
		
		Vector3 scaler = new Vector3( scale, scale, scale );
		
		float width = 0;
		float height = 0;
		
		List<GameObject> retGoList = new List<GameObject>();
		List<float> widthList = new List<float>();

		//Get the size of the whole string for centering
		foreach( char c in str )
		{
			// Chars with no mapped glyph are skipped, and the centring below counts only the placed glyphs.
			if( glyphNameToGODesc.ContainsKey( c ) )
			{
				// Widths are stored already scaled, so the layout below adds them without
				// multiplying again.
				float cw = glyphNameToGODesc[ c ].width * scaler.x;
				widthList.Add(cw);
				width += cw;
				height += glyphGoHeight;
				
				GameObject glyphGo = glyphNameToGODesc[ c ].go;
				// A null template marks the space entry, which becomes an empty placeholder that
				// only takes up room.
				GameObject go = glyphGo != null ? Instantiate (glyphGo) as GameObject : new GameObject ("space") ;
				if (go.GetComponent<Renderer>() != null) {
					go.GetComponent<Renderer>().enabled = true;
				}
				go.SetActive( true );
				retGoList.Add( go );
				go.transform.parent = retNumGo.transform;
				go.transform.localPosition = Vector3.zero;

				//temp hold for experimenting
				if( altShader && go.GetComponent<Renderer>() != null )
				{
					go.GetComponent<Renderer>().material.shader = altShader;
				}
			}
		}
		
		switch( align )
		{
		case EFontAlign.efa_center:
		{
			float xMove = -(width/2.0f);
			float yMove = retGoList.Count == 0 ? 0.0f : (height/retGoList.Count)*0.5f;
			
			int idx = 0;
			foreach( GameObject go in retGoList )
			{
				// Positions mark glyph centres: scaled widths 24 and 16 total 40, so xMove starts
				// at -20 and the glyphs sit at -8 and 12.
				go.transform.localPosition = new Vector3(xMove + (widthList[idx] * 0.5f), yMove, 0.0f);
				go.transform.localScale = scaler;
				xMove += widthList[idx];
				++idx;
			}
		}//case
		break;
		case EFontAlign.efa_top_down:
		{
			// Top-down mesh layout keeps every glyph at x 0 and steps down by glyphGoHeight times
			// scale.
			float xMove = 0.0f;
			float yOff = 0.0f;
			
			xMove *= scaler.x;
			foreach( GameObject go in retGoList )
			{
				go.transform.localPosition = new Vector3(xMove, yOff, 0.0f);
				go.transform.localScale = scaler; 
				yOff -= glyphGoHeight * scaler.y;
			}
		}//case
		break;
		}//switch
		
		
		return retNumGo;
	}//CreateStringGO
	
	
	public GameObject CreateNum( long num, bool highlighted = false, float scale = 1.0f, EFontAlign align = EFontAlign.efa_center, Shader altShader = null )
	{
		// A negative number adds a '-', which throws in sprite mode and is skipped in mesh mode
		// unless it is mapped.
		string str = num.ToString();
		return CreateString( str, scale, align, altShader );
	}//CreateNum
	
}//CustomFont
