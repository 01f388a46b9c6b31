// Does the Unity engine's part on its stand-in: loads one scene holding each script, wired as a
// scene is (inspector fields set on inactive objects, which are then activated), and plays it at
// 60 frames a second.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Each Play step and Player.Frame call moves Time.time on by this much.
const float dt = 1.0f / 60.0f;
// Objects made through Inactive are kept here so they can all be switched on together once every
// field is wired.
List<GameObject> scene = new List<GameObject>();

T Inactive<T>( string name ) where T : Component
{
	GameObject go = new GameObject( name );
	go.SetActive( false );
	scene.Add( go );
	return go.AddComponent<T>();
}

// The name is set while the sprite is still inactive, so its Awake finds the name and loads the
// image on activation.
SpriteGameObject Sprite( string imageName )
{
	SpriteGameObject sg = Inactive<SpriteGameObject>( imageName );
	sg.imageName = imageName;
	return sg;
}

// Templates stay out of the scene list and are never activated, so FindObjectsOfType never counts
// them.
GameObject Prefab( string name )
{
	GameObject go = new GameObject( name );
	go.AddComponent<MeshRenderer>();
	go.SetActive( false );
	return go;
}

// The half-frame margin absorbs rounding in Time.time. Half a second ends where Time.time reaches
// start + 0.5 - 1/120, which 30 steps pass and 29 steps (start + 0.483) do not, so exactly 30
// frames play.
void Play( float seconds )
{
	for( float end = Time.time + seconds - dt / 2; Time.time < end; ) {
		Player.Frame( dt );
	}
}

ConfigMath math = Inactive<ConfigMath>( "ConfigMath" );
math.baseGame = Inactive<ReelControlFSM>( "BaseGame" );
math.bonusGame = Inactive<ReelControlFSM>( "BonusGame" );

CustomFont font = Inactive<CustomFont>( "WinFont" );
// Entry i of glyphMap is the text of i, matching the sprite named digit i.
font.numGlyphs = Enumerable.Range( 0, 10 ).Select( i => Sprite( "digit" + i ) ).ToArray();
font.numGlyphGOs = new GameObject[0];
font.glyphMap = Enumerable.Range( 0, 10 ).Select( i => i.ToString() ).ToArray();

DeluxFont delux = Inactive<DeluxFont>( "Message" );
// The text mesh must exist before activation, since the shadow child read below is made from it.
delux.textMesh = delux.gameObject.AddComponent<TextMesh>();
delux.textMesh.fontSize = 32;

DenomButton denom = Inactive<DenomButton>( "DenomButton" );
denom.denomInPennies = new[] { 1, 5, 25 };
// There is one sprite per denomination, in the same order: denom1, denom5, denom25.
denom.denomSprites = denom.denomInPennies.Select( p => Sprite( "denom" + p ) ).ToArray();
denom.pressAudioClip = new AudioClip();
// The listener is inactive too and is switched on with the rest; its DenomPressed prints each
// change.
denom.AddListener( Inactive<DenomListener>( "Denominations" ).gameObject );

DialogPopupMgr popups = Inactive<DialogPopupMgr>( "DialogPopupMgr" );
popups.bgPrefab = Prefab( "DialogBg" );
popups.tmPrefab = Prefab( "DialogText" ).AddComponent<TextMesh>();
popups.tmShadowPrefab = Prefab( "DialogShadow" ).AddComponent<TextMesh>();
popups.dialogOffset = new Vector3( 0.0f, -40.0f, 0.0f );

CoinDumper dumper = Inactive<CoinDumper>( "CoinDumper" );
dumper.transform.position = new Vector3( 0.0f, 300.0f, 0.0f );
dumper.coinPrefabs = new[] { Prefab( "GoldCoin" ), Prefab( "SilverCoin" ) };
dumper.coinCamera = Inactive<Camera>( "CoinCamera" );
dumper.coinSounds = new[] { new AudioClip() };
dumper.range = new Vector3( 200.0f, 20.0f, 5.0f );
dumper.rate = 0.5f;

// Activating in list order runs each Awake, and the frame after it runs each Start and a first
// Update.
foreach( GameObject go in scene ) {
	go.SetActive( true );
}
Player.Frame( dt );

foreach( ReelControlFSM game in new[] { math.baseGame, math.bonusGame } ) {
	Console.WriteLine( "{0}: {1} reel strips of {2} symbols", game.gameObject.name, game.reelDefs.Length, string.Join( ", ", game.reelDefs.Select( r => r.Length ) ) );
}

GameObject win = font.CreateNum( 1250 );
font.SetVisibility( win, true );
foreach( SpriteGameObject sg in win.GetComponentsInChildren<SpriteGameObject>() ) {
	Console.WriteLine( "CustomFont: {0} ({1}x{2}) at {3}, visible {4}", sg.imageName, sg.width, sg.height, sg.transform.position, sg.Visible );
}

delux.text = "BIG WIN!";
TextMesh shadow = delux.transform.GetChild( 0 ).GetComponent<TextMesh>();
Color black = shadow.GetComponent<Renderer>().material.GetColor( "_Color" );
Console.WriteLine( "DeluxFont: \"{0}\", its shadow \"{1}\" at {2}, black {3}", delux.textMesh.text, shadow.text, shadow.transform.localPosition, black.Equals( Color.black ) );

// Two clicks step the denomination from 1 to 5 and then to 25, so the listener prints twice.
for( int i = 0; i < 2; ++i ) {
	denom.gameObject.SendMessage( "OnMouseDown" );
	denom.gameObject.SendMessage( "OnMouseUp" );
}

popups.DoDialog( "Good luck!", Vector3.zero, 1.0f );
for( float t = 0.0f; ; t += 0.5f ) {
	// Each popup carries a text TextMesh and a shadow TextMesh with the same text, hence the
	// halving.
	int open = UnityEngine.Object.FindObjectsOfType<TextMesh>().Count( tm => tm.text == "Good luck!" ) / 2;
	Console.WriteLine( "DialogPopupMgr at {0:F1} s: {1} popup(s) open", t, open );
	if( open == 0 ) {
		break;
	}
	Play( 0.5f );
}

dumper.DumpCoins( 1.0 );
AudioSource sound = dumper.GetComponent<AudioSource>();
// Coins returned to the pool are switched off, so the count falls to zero once the last one lands,
// and the loop ends.
for( float t = 0.0f; ; t += 0.5f ) {
	Play( 0.5f );
	int coins = UnityEngine.Object.FindObjectsOfType<CheapPhysics>().Length;
	Console.WriteLine( "CoinDumper at {0:F1} s: {1} coins in flight, camera {2}, sound {3}", t + 0.5f, coins, dumper.coinCamera.enabled ? "on" : "off", sound.isPlaying ? "playing" : "stopped" );
	if( coins == 0 ) {
		break;
	}
}

/// <summary>
/// Listens to the denomination button.
/// </summary>
public class DenomListener : MonoBehaviour
{
	/// <summary>
	/// This is reached by name through SendMessage, which finds private methods here.
	/// </summary>
	void DenomPressed( DenomButton button )
	{
		Console.WriteLine( "DenomPressed: {0} pennies a credit", button.GetDenom() );
	}
}
