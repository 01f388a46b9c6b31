using UnityEngine;

/// <summary>
/// Spins one game's reels. ConfigMath hands it the reel strips at Awake.
/// </summary>
public class ReelControlFSM : MonoBehaviour
{
	public string[][] reelDefs;
}
