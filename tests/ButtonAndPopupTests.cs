using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DenomListener : MonoBehaviour
{
	public List<int> heard = new List<int>();

	void DenomPressed( DenomButton button )
	{
		heard.Add( button.GetDenom() );
	}
}

public class ButtonAndPopupTests
{
	const float dt = 1.0f / 60.0f;

	/// <summary>
	/// One frame after activation runs the button's Start, so its first state is in place before
	/// any click.
	/// </summary>
	static DenomButton Button( bool triggerOnButtonUp, DenomListener listener )
	{
		DenomButton b = Stage.Inactive<DenomButton>( "denom" );
		b.denomInPennies = new[] { 1, 5, 25 };
		b.denomSprites = b.denomInPennies.Select( p => SpriteGameObject.CreateSpriteGameObject( "denom" + p, true ) ).ToArray();
		b.pressAudioClip = new AudioClip();
		b.triggerOnButtonUp = triggerOnButtonUp;
		b.AddListener( listener.gameObject );
		b.gameObject.SetActive( true );
		Player.Frame( dt );
		return b;
	}

	/// <summary>
	/// Exactly the sprite of the current denomination is visible; for example, 5 gives false, true,
	/// false.
	/// </summary>
	static void Shows( DenomButton b, int pennies )
	{
		Assert.Equal( pennies, b.GetDenom() );
		Assert.Equal( b.denomInPennies.Select( p => p == pennies ), b.denomSprites.Select( s => s.Visible ) );
	}

	[Fact]
	public void ClicksStepTheDenominationAndTellTheListeners()
	{
		DenomListener listener = new GameObject( "listener" ).AddComponent<DenomListener>();
		DenomButton b = Button( false, listener );
		Assert.NotNull( b.GetComponent<BoxCollider>() );
		Shows( b, 1 );

		b.gameObject.SendMessage( "OnMouseDown" );
		Shows( b, 5 );
		Assert.Equal( new[] { 5 }, listener.heard );
		Assert.True( b.GetComponent<AudioSource>().isPlaying );
		Assert.Same( b.pressAudioClip, b.GetComponent<AudioSource>().clip );
		b.gameObject.SendMessage( "OnMouseUp" );
		// Two more clicks reach 25 and then wrap back to 1.
		for( int i = 0; i < 2; ++i ) {
			b.gameObject.SendMessage( "OnMouseDown" );
			b.gameObject.SendMessage( "OnMouseUp" );
		}
		Shows( b, 1 );
		Assert.Equal( new[] { 5, 25, 1 }, listener.heard );

		b.Enable( false );
		b.gameObject.SendMessage( "OnMouseDown" );
		b.gameObject.SendMessage( "OnMouseUp" );
		Shows( b, 1 );
		Assert.Equal( 3, listener.heard.Count );

		b.Init( 25 );
		Shows( b, 25 );
		// 10 is not among the denominations, so Init leaves 25 in place.
		b.Init( 10 );
		Shows( b, 25 );
	}

	[Fact]
	public void TriggerOnButtonUpWaitsForTheRelease()
	{
		DenomListener listener = new GameObject( "listener" ).AddComponent<DenomListener>();
		DenomButton b = Button( true, listener );
		b.gameObject.SendMessage( "OnMouseDown" );
		Shows( b, 1 );
		Assert.Empty( listener.heard );
		b.gameObject.SendMessage( "OnMouseUp" );
		Shows( b, 5 );
		Assert.Equal( new[] { 5 }, listener.heard );
	}

	[Fact]
	public void PopupsStackAndGoOnceTimedOut()
	{
		Stage.Clear();
		DialogPopupMgr mgr = Stage.Inactive<DialogPopupMgr>( "popups" );
		mgr.bgPrefab = new GameObject( "bg" );
		mgr.bgPrefab.AddComponent<MeshRenderer>();
		mgr.bgPrefab.transform.localScale = new Vector3( 2.0f, 4.0f, 1.0f );
		mgr.bgPrefab.SetActive( false );
		mgr.tmPrefab = Stage.Inactive<TextMesh>( "text" );
		mgr.tmShadowPrefab = Stage.Inactive<TextMesh>( "shadow" );
		mgr.dialogOffset = new Vector3( 0.0f, -50.0f, 0.0f );
		mgr.gameObject.SetActive( true );

		// Time.time is static and is not reset between tests, so times are measured from here.
		float start = Time.time;
		mgr.DoDialog( "first", new Vector3( 10.0f, 20.0f, 0.0f ), 0.5f );
		mgr.DoDialog( "second", new Vector3( 10.0f, 20.0f, 0.0f ), 1.0f );
		TextMesh[] open = UnityEngine.Object.FindObjectsOfType<TextMesh>();
		Assert.Equal( new[] { "first", "first", "second", "second" }, open.Select( t => t.text ).OrderBy( s => s ) );
		Assert.All( open, t => Assert.Equal( TextAnchor.MiddleCenter, t.anchor ) );
		TextMesh second = open.Last();
		Transform bg = second.transform.parent;
		// Each dialog sits one dialogOffset further down from the given point: (10, 20) less 50
		// puts the first at (10, -30), and less 100 puts the second at (10, -80).
		Assert.Equal( new Vector3( 10.0f, -80.0f, 0.0f ), bg.position );
		Assert.True( bg.GetComponent<Renderer>().enabled );
		// Child positions are local to the scaled bg, so world offsets appear divided by its (2,
		// 4, 1) scale.
		Assert.Equal( new Vector3( 0.0f, 0.0f, -2.0f ), bg.GetChild( 1 ).localPosition );
		Assert.Equal( new Vector3( 2.0f, -1.0f, -1.0f ), bg.GetChild( 0 ).localPosition );
		Assert.Equal( new Vector3( 10.0f, -30.0f, 0.0f ), open.First().transform.parent.position );

		while( Time.time - start < 0.75f ) {
			Player.Frame( dt );
		}
		Assert.Equal( new[] { "second", "second" }, UnityEngine.Object.FindObjectsOfType<TextMesh>().Select( t => t.text ) );
		while( UnityEngine.Object.FindObjectsOfType<TextMesh>().Length > 0 && Time.time - start < 2.0f ) {
			Player.Frame( dt );
		}
		Assert.False( bg );
		// The one-second dialog goes between 1 and 1.3 s, which allows for whole frames and the
		// end-of-frame destroy.
		Assert.InRange( Time.time - start, 1.0f, 1.3f );
	}
}
