using UnityEngine;

/// <summary>
/// One game's reel controller; here it holds only the reel strips that ConfigMath hands it at Awake.
/// </summary>
public class ReelControlFSM : MonoBehaviour
{
	public string[][] reelDefs;
}
