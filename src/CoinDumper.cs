/*
 * Runs a timed shower of pooled coins. DumpCoins starts a dump. Each Update then releases coins at
 * a fractional per-frame rate into spawn bands that sweep left to right, hands each coin to
 * CheapPhysics with a random spin, and returns coins that fall below yKill to a queue of hidden
 * objects. The looping sounds and coinCamera stay on until the time runs out and no coin is left
 * falling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CoinDumper : MonoBehaviour
{
	/// <summary>
	/// Inspector trigger: the next Update clears it and resets theRate to rate, which drops any
	/// dense-dump boost.
	/// </summary>
	public bool doit;
	public Camera coinCamera;
	public GameObject[] coinPrefabs;
	public float approxCoinWidth = 20.0f;
	public Vector3 range;
	public float rate = 1.0f;
	public float denseCoinTime = 100.0f;
	public int maxCoins = 40;
	public float yKill = 0.0f;
	private double theRate = 0.0;
	public AudioClip[] coinSounds;
	private List<AudioSource> asList;

	private float curX = 0.0f;
	private List<GameObject> obList;
	private Queue<GameObject> freeQ;
	private Vector3 pos;
	private double dumpTime;
	private bool isActive;
	/// <summary>
	/// Fractional running total of coins owed in this dump; curCoinTotalI counts how many of them
	/// have been released.
	/// </summary>
	private double curCoinTotalF = 0.0;
	private int curCoinTotalI = 0;
	private bool toggleZ = false;

	private void Awake ()
	{
		asList = new List<AudioSource> ();
		obList = new List<GameObject> ();
		freeQ = new Queue<GameObject> ();

		// The pool holds maxCoins + 1 coins, while obList is capped at maxCoins, so GetCoin's
		// Dequeue always finds one.
		for (int i = 0; i <= maxCoins; ++i) {
			GameObject ob = Instantiate (coinPrefabs[i % coinPrefabs.Length]) as GameObject;
			ob.AddComponent<CheapPhysics> ();
			PutCoin (ob);
		}
		if (coinSounds != null) {
			foreach (AudioClip ac in coinSounds) {
				AudioSource audS = gameObject.AddComponent<AudioSource> ();
				audS.playOnAwake = false;
				audS.clip = ac;
				audS.loop = true;
				audS.volume = 0.5f;
				asList.Add (audS);
			}
		}

		pos = gameObject.transform.position;
		dumpTime = 0.0;
		isActive = false;
		curCoinTotalF = 0.0;
		curCoinTotalI = 0;
		theRate = rate;
	}

	private void StopSounds()
	{
		foreach (AudioSource audS in asList) {
			audS.Stop ();
		}
	}

	private void PlaySounds()
	{
		foreach (AudioSource audS in asList) {
			audS.Play ();
		}
	}

	private GameObject GetCoin()
	{
		GameObject go = freeQ.Dequeue ();
		go.active = true;
		go.GetComponent<Renderer>().enabled = true;
		return go;
	}

	private void PutCoin(GameObject go)
	{
		go.GetComponent<Renderer>().enabled = false;
		go.active = false;
		freeQ.Enqueue (go);
	}

	public void DumpCoins( double numSeconds )
	{
		if (coinCamera) {
			coinCamera.enabled = true;
		}
		curCoinTotalF = 0.0;
		curCoinTotalI = 0;

		dumpTime = numSeconds;
		theRate = rate;
		// A dump longer than denseCoinTime spawns half again as fast, e.g. rate 1 gives 1.5 coins
		// per frame.
		if (dumpTime > denseCoinTime) {
			theRate *= 1.5;
		}

		PlaySounds ();

		isActive = true;
		curX = -range.x;
	}

	public void StopCoins()
	{
		dumpTime = 0.0;
	}

	public void KillCoins()
	{
		StopCoins ();
		StopSounds ();
		foreach (GameObject go in obList) {
			go.GetComponent<CheapPhysics> ().act = false;
			PutCoin (go);
		}
		obList.Clear ();
		if (coinCamera) {
			coinCamera.enabled = false;
		}
	}

	private void Start ()
	{
	}

	private void GetRangeX( out float min, out float max )
	{
		min = curX;
		max = curX + 0.5f * approxCoinWidth;
		// Example with approxCoinWidth 20 and range.x 100: curX -100 gives the band [-100, -90],
		// then moves 20 to 60 to the right; once it passes 100, say at 110, it wraps to -90.
		curX += UnityEngine.Random.Range (approxCoinWidth, 3.0f * approxCoinWidth);

		if (curX > range.x) {
			curX -= 2.0f * range.x;
		}
	}

	private float GetZ()
	{
		// Alternates +range.z and -range.z, and the toggle carries over between dumps.
		float ret = toggleZ ? -range.z : range.z;
		toggleZ = !toggleZ;

		return ret;
	}

	private void Update()
	{
		if (doit) {
			doit = false;
			theRate = rate;
		}
		if (isActive) {
			if (dumpTime > 0.0) {
				// The rate is per frame, not per second: with rate 0.3 the total reads 0.3, 0.6,
				// 0.9, 1.2, so the fourth frame releases one coin.
				curCoinTotalF += theRate;
				int numCoinToRelease = Mathf.FloorToInt( (float) curCoinTotalF ) - curCoinTotalI;
				if (numCoinToRelease > 0) {
					// The count moves on even when maxCoins cuts the loop short, so coins owed
					// while the list is full are dropped, not deferred.
					curCoinTotalI = Mathf.FloorToInt( (float) curCoinTotalF );
				}
				if (obList.Count < maxCoins) {
					for (int i = 0; i < numCoinToRelease && obList.Count < maxCoins; ++i) {
						float min = 0.0f;
						float max = 0.0f;
						GetRangeX( out min, out max );

						Vector3 startPos = pos + new Vector3 (
							UnityEngine.Random.Range( min, max ),
							UnityEngine.Random.Range( -range.y, range.y ), 
							GetZ()
						        );

						GameObject go = GetCoin();
						CheapPhysics cp = go.GetComponent<CheapPhysics> ();
						cp.SetPos (startPos);
						Vector3 rotAxis = new Vector3 (
							UnityEngine.Random.Range (-10.0f, 10.0f), 
							UnityEngine.Random.Range (-10.0f, 10.0f),
							UnityEngine.Random.Range (-10.0f, 10.0f)
						);
						rotAxis.Normalize ();
						float rotAxisSpeed = UnityEngine.Random.Range (120.0f, 570.0f);
						cp.SetRot (rotAxis, rotAxisSpeed);

						obList.Add (go);
					}
				}
				dumpTime -= Time.deltaTime;
			} else {
				// Reached when the time runs out or StopCoins zeroed it; coins already falling
				// carry on and are collected below.
				dumpTime = 0.0;
				StopSounds ();
				isActive = false;
			}
		}
		if (obList.Count > 0) {
			// Fallen coins are gathered first and removed afterwards, because removing from obList
			// inside its own foreach would throw.
			List<GameObject> goEnd = new List<GameObject> ();
			foreach (GameObject go in obList) {
				if (go.transform.position.y < yKill) {
					CheapPhysics cp = go.GetComponent<CheapPhysics> ();
					cp.act = false;
					goEnd.Add (go);
				}
			}
			foreach (GameObject go in goEnd) {
				obList.Remove (go);
				PutCoin (go);
			}
		}
		if (obList.Count == 0 && dumpTime <= 0.0 && coinCamera) {
			coinCamera.enabled = false;
		}
	}
}
