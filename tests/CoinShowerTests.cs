/*
 * Tests the coin shower. A dump plays a sound, switches the coin camera on and releases coins from
 * a pool at the dumper. The coins fall until they are below yKill, then go back to the pool, and
 * the camera goes off once none are left in flight. Each test steps frames and checks counts,
 * positions, camera and sound, and Frames checks every live coin's x after each frame.
 */
using System;
using UnityEngine;
using Xunit;

public class CoinShowerTests
{
	const float dt = 1.0f / 60.0f;
	CoinDumper dumper;
	Camera cam;

	/// <summary>
	/// xUnit builds a fresh instance for each test, so every test starts from this cleared scene
	/// and a new dumper.
	/// </summary>
	public CoinShowerTests()
	{
		Stage.Clear();
		GameObject coin = new GameObject( "coin" );
		coin.AddComponent<MeshRenderer>();
		coin.SetActive( false );
		cam = new GameObject( "coin camera" ).AddComponent<Camera>();
		cam.enabled = false;

		dumper = Stage.Inactive<CoinDumper>( "dumper" );
		dumper.transform.position = new Vector3( 0.0f, 300.0f, 0.0f );
		dumper.coinPrefabs = new[] { coin };
		dumper.coinCamera = cam;
		dumper.coinSounds = new[] { new AudioClip() };
		dumper.maxCoins = 10;
		dumper.range = new Vector3( 100.0f, 10.0f, 5.0f );
		dumper.yKill = 0.0f;
		dumper.rate = 0.5f;
		dumper.gameObject.SetActive( true );
	}

	CheapPhysics[] Coins { get { return UnityEngine.Object.FindObjectsOfType<CheapPhysics>(); } }
	AudioSource Sound { get { return dumper.GetComponent<AudioSource>(); } }

	void Frames( int n )
	{
		for( int i = 0; i < n; ++i ) {
			Player.Frame( dt );
			foreach( CheapPhysics c in Coins ) {
				Assert.InRange( c.transform.position.x, -100.0f, 110.0f );
			}
		}
	}

	[Fact]
	public void DumpReleasesCoinsThatFallAndReturnToThePool()
	{
		dumper.DumpCoins( 0.5 );
		Assert.True( cam.enabled );
		Assert.True( Sound.isPlaying );
		Frames( 2 );
		CheapPhysics first = Assert.Single( Coins );
		Vector3 p = first.transform.position;
		Assert.InRange( p.x, -100.0f, -90.0f );
		Assert.InRange( p.y, 289.0f, 310.0f );
		Assert.Equal( 5.0f, Math.Abs( p.z ) );
		Frames( 4 );
		Assert.Equal( 3, Coins.Length );
		Assert.True( first.transform.position.y < p.y );

		// Counting continues from the 6 frames already played. The half-second release ends with
		// the sound after about 30 frames at 60 a second, with at most maxCoins in flight.
		int frames = 6, most = 0;
		while( Sound.isPlaying ) {
			Frames( 1 );
			most = Math.Max( most, Coins.Length );
			++frames;
		}
		Assert.Equal( 10, most );
		Assert.InRange( frames, 30, 32 );
		Assert.True( cam.enabled );

		while( Coins.Length > 0 && frames < 600 ) {
			Frames( 1 );
			++frames;
			// The camera is on exactly while some coin is still falling.
			Assert.Equal( Coins.Length > 0, cam.enabled );
		}
		Assert.InRange( frames, 60, 150 );
		Assert.False( first.act );
		Assert.False( first.gameObject.active );
		Assert.True( first.transform.position.y < 0.0f );
	}

	[Fact]
	public void LongDumpReleasesOneAndAHalfTimesAsFast()
	{
		dumper.denseCoinTime = 1.0f;
		dumper.DumpCoins( 2.0 );
		Frames( 4 );
		// Three coins after 4 frames, against 6 frames in the first test, is the 1.5 times rate.
		Assert.Equal( 3, Coins.Length );
	}

	[Fact]
	public void StopCoinsEndsTheReleaseAndKillCoinsClearsAll()
	{
		dumper.DumpCoins( 5.0 );
		Frames( 4 );
		dumper.StopCoins();
		Frames( 1 );
		Assert.False( Sound.isPlaying );
		CheapPhysics[] falling = Coins;
		Assert.Equal( 2, falling.Length );
		float y = falling[0].transform.position.y;
		Frames( 10 );
		Assert.Equal( 2, Coins.Length );
		Assert.True( falling[0].transform.position.y < y );
		Assert.True( cam.enabled );

		dumper.DumpCoins( 5.0 );
		Frames( 4 );
		dumper.KillCoins();
		Assert.Empty( Coins );
		Assert.All( falling, c => Assert.False( c.act ) );
		Assert.False( Sound.isPlaying );
		Assert.False( cam.enabled );
		Frames( 4 );
		Assert.Empty( Coins );

		// A dump lasting one frame releases no coin and leaves the camera off.
		dumper.DumpCoins( dt );
		Frames( 3 );
		Assert.Empty( Coins );
		Assert.False( cam.enabled );
	}
}
