/*
 * Tests the glyph fonts and the shadowed text: a sprite font built from digit images, a font built
 * from mesh glyphs, and a DeluxFont whose shadow copies its text. Strings are laid out as children
 * of a new string object, hidden or shown through SetVisibility, and removed with DeleteNum, which
 * takes effect at the end of a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FontTests
{
	/// <summary>
	/// The glyphs are children of the inactive font, so switching them on does not wake them yet.
	/// Activating the font wakes the font first and then each glyph, which loads digit i.
	/// </summary>
	static CustomFont SpriteFont()
	{
		CustomFont cf = Stage.Inactive<CustomFont>( "sprite font" );
		cf.numGlyphs = new SpriteGameObject[10];
		cf.numGlyphGOs = new GameObject[0];
		cf.glyphMap = new string[10];
		for( int i = 0; i < 10; ++i ) {
			SpriteGameObject sg = Stage.Inactive<SpriteGameObject>( "glyph" );
			sg.imageName = "digit" + i;
			sg.transform.parent = cf.transform;
			sg.gameObject.SetActive( true );
			cf.numGlyphs[i] = sg;
			cf.glyphMap[i] = i.ToString();
		}
		cf.gameObject.SetActive( true );
		return cf;
	}

	/// <summary>
	/// The two vertices span x from -halfWidth to halfWidth and y from 0 to 9.
	/// </summary>
	static GameObject MeshGlyph( float halfWidth )
	{
		GameObject go = new GameObject( "glyph" );
		go.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3( -halfWidth, 0, 0 ), new Vector3( halfWidth, 9, 0 ) };
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static float[] Xs( GameObject str )
	{
		return Enumerable.Range( 0, str.transform.childCount ).Select( i => str.transform.GetChild( i ).localPosition.x ).ToArray();
	}

	[Fact]
	public void SpriteGlyphStringsAreBuiltShownAndDeleted()
	{
		CustomFont cf = SpriteFont();
		Assert.Equal( 10, cf.GetCharWidth( '1' ) );
		Assert.Equal( 16, cf.GetCharWidth( '7' ) );
		Assert.Equal( 24, cf.GetCharHeight() );

		GameObject num = cf.CreateNum( 190, false, 2.0f );
		SpriteGameObject[] glyphs = num.GetComponentsInChildren<SpriteGameObject>();
		Assert.Equal( new[] { "digit1", "digit9", "digit0" }, glyphs.Select( g => g.imageName ) );
		// The values fit left edges of glyphs 10, 16 and 16 wide at scale 2. That gives 20 + 32 +
		// 32 = 84 in all, centred from -42, which puts the glyphs at -42, -22 and 10.
		Assert.Equal( new[] { -42.0f, -22.0f, 10.0f }, Xs( num ) );
		Assert.All( glyphs, g => Assert.Equal( 24.0f, g.transform.localPosition.y ) );
		Assert.All( glyphs, g => Assert.Equal( 2.0f, g.transform.localScale.x ) );
		Assert.All( glyphs, g => Assert.False( g.Visible ) );
		cf.SetVisibility( num, true );
		Assert.All( glyphs, g => Assert.True( g.Visible ) );
		cf.SetVisibility( num, false );
		Assert.All( glyphs, g => Assert.False( g.Visible ) );

		GameObject column = cf.CreateString( "90", 1.0f, CustomFont.EFontAlign.efa_top_down );
		// The values fit one 16-wide glyph per row starting at -8, with the second row one 24-high
		// line down.
		Assert.Equal( new[] { -8.0f, -8.0f }, Xs( column ) );
		Assert.Equal( -24.0f, column.transform.GetChild( 1 ).localPosition.y );

		Assert.Equal( 0, cf.CreateString( "" ).transform.childCount );
		Assert.Equal( 0, cf.CreateString( "", 1.0f, CustomFont.EFontAlign.efa_top_down ).transform.childCount );

		cf.DeleteNum( num );
		// A zero-length frame runs the end-of-frame destroy without moving Time.time.
		Player.Frame( 0.0f );
		Assert.False( num );
		// The glyph objects go with the string, as its children, and the other string is left as
		// it was.
		Assert.All( glyphs, g => Assert.False( g.gameObject ) );
		Assert.True( column );
	}

	[Fact]
	public void MeshGlyphStringsAreCentredByMeshWidth()
	{
		CustomFont cf = Stage.Inactive<CustomFont>( "mesh font" );
		cf.numGlyphs = new SpriteGameObject[0];
		cf.numGlyphGOs = new[] { MeshGlyph( 3.0f ), MeshGlyph( 5.0f ) };
		cf.glyphMap = new[] { "1", "2" };
		cf.spaceWidth = 8.0f;
		cf.glyphGoHeight = 20;
		cf.gameObject.SetActive( true );
		Assert.Equal( 14, cf.GetCharWidth( '2' ) );

		GameObject str = cf.CreateString( "1 2x" );
		// The positions fit widths of 10 for '1', 8 for the space and 14 for '2'. That is 32 in
		// all, centred from -16, which gives centres of -11, -2 and 9. 'x' is not in glyphMap and
		// adds nothing.
		Assert.Equal( new[] { -11.0f, -2.0f, 9.0f }, Xs( str ) );
		Assert.Equal( 10.0f, str.transform.GetChild( 0 ).localPosition.y );
		Renderer[] shown = str.GetComponentsInChildren<Renderer>();
		// Only the two glyphs carry renderers; the space child has none.
		Assert.Equal( 2, shown.Length );
		cf.SetVisibility( str, false );
		Assert.All( shown, r => Assert.False( r.enabled ) );
		Assert.Equal( Xs( str ), Xs( CustomFont.CreateStaticString( cf, "1 2x" ) ) );

		cf.DeleteNum( str );
		Player.Frame( 0.0f );
		Assert.All( shown, r => Assert.False( r.gameObject ) );
	}

	[Fact]
	public void DeluxFontCopiesTheTextIntoABlackShadow()
	{
		DeluxFont df = Stage.Inactive<DeluxFont>( "win" );
		df.textMesh = df.gameObject.AddComponent<TextMesh>();
		df.textMesh.font = new Font();
		df.textMesh.anchor = TextAnchor.MiddleCenter;
		df.textMesh.characterSize = 2.0f;
		df.textMesh.fontSize = 32;
		df.textMesh.fontStyle = FontStyle.Bold;
		Color red = new Color( 1.0f, 0.0f, 0.0f );
		// Reading material gives the text renderer its own copy before the red is set.
		df.textMesh.GetComponent<Renderer>().material.SetColor( "_Color", red );
		df.shadowOffset = new Vector3( 2.0f, -2.0f, 1.0f );
		df.gameObject.SetActive( true );

		TextMesh shadow = df.transform.GetChild( 0 ).GetComponent<TextMesh>();
		Assert.Equal( "shadow:win", shadow.gameObject.name );
		Assert.Equal( df.shadowOffset, shadow.transform.localPosition );
		Assert.Same( df.textMesh.font, shadow.font );
		Assert.Equal( TextAnchor.MiddleCenter, shadow.anchor );
		Assert.Equal( 2.0f, shadow.characterSize );
		Assert.Equal( 32, shadow.fontSize );
		Assert.Equal( FontStyle.Bold, shadow.fontStyle );
		// The shadow turns black while the text keeps red, so the two renderers hold separate
		// materials.
		Assert.Equal( Color.black, shadow.GetComponent<Renderer>().material.GetColor( "_Color" ) );
		Assert.Equal( red, df.textMesh.GetComponent<Renderer>().material.GetColor( "_Color" ) );

		df.text = "BIG WIN";
		Assert.Equal( "BIG WIN", df.textMesh.text );
		Assert.Equal( "BIG WIN", shadow.text );
	}
}
