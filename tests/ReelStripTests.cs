using UnityEngine;
using Xunit;

// The stand-in's scene and clock are static, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Builds objects as a scene load does: inspector fields are set on an inactive object, which is
/// then activated.
/// </summary>
static class Stage
{
	public static T Inactive<T>( string name ) where T : Component
	{
		GameObject go = new GameObject( name );
		go.SetActive( false );
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Destroys what earlier tests left in the scene.
	/// </summary>
	public static void Clear()
	{
		foreach( Transform t in Object.FindObjectsOfType<Transform>() ) {
			Object.Destroy( t.gameObject );
		}
		Player.Frame( 0.0f );
	}
}

public class ReelStripTests
{
	[Fact]
	public void BothGamesGetTheFiveBaseStripsAtAwake()
	{
		ConfigMath cm = Stage.Inactive<ConfigMath>( "math" );
		cm.baseGame = new GameObject( "base" ).AddComponent<ReelControlFSM>();
		cm.bonusGame = new GameObject( "bonus" ).AddComponent<ReelControlFSM>();
		Assert.Null( cm.baseGame.reelDefs );

		cm.gameObject.SetActive( true );

		Assert.Equal( new[] { 84, 83, 96, 84, 93 }, System.Array.ConvertAll( cm.baseGame.reelDefs, r => r.Length ) );
		Assert.Equal( new[] { "KING", "JACK", "PRINCESS" }, cm.baseGame.reelDefs[0][..3] );
		Assert.Equal( "EAGLE", cm.baseGame.reelDefs[1][82] );
		Assert.Same( cm.baseGame.reelDefs, cm.bonusGame.reelDefs );

		new GameObject( "unassigned" ).AddComponent<ConfigMath>();
	}
}
