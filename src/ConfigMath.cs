/*
 * Holds fixed symbol strips for five reels as static string arrays, and in Awake hands the base
 * strip table to the assigned reel controllers through their reelDefs field.
 */
using UnityEngine;

public class ConfigMath : MonoBehaviour {
	public ReelControlFSM baseGame;
	public ReelControlFSM bonusGame;
			/// <summary>
			/// Each array lists one reel's symbol names in order. These are static, so every
			/// ConfigMath instance shares them. Nothing here checks the names, so a misspelt symbol
			/// reaches the controller unchanged.
			/// </summary>
			private static string[] baseReel1_def = {"KING","JACK","PRINCESS","PRINCESS","BUFFALO","KING","JACK","KING","QUEEN","JACK","BUFFALO","KING","KING","QUEEN","JACK","KING","QUEEN","BUFFALO","JACK","KING","KING","QUEEN","JACK","PRINCESS","KING","JACK","QUEEN","JACK","BONUS","KING","BUFFALO","QUEEN","SCORPION","JACK","KING","JACK","QUEEN","BUFFALO","JACK","KING","JACK","QUEEN","JACK","JACK","BUFFALO","KING","WOLF","QUEEN", "KING", "NINE", "TEN", "QUEEN", "JACK", "NINE", "QUEEN", "JACK","BUFFALO","KING","EAGLE","ACE","QUEEN","JACK","BUFFALO","KING","QUEEN","KING","KING","QUEEN","BUFFALO","JACK","KING","BONUS","QUEEN","JACK","KING","QUEEN","KING","QUEEN","BUFFALO","JACK","QUEEN","PRINCESS","QUEEN","JACK"};
			
			private static string[] baseReel2_def = {"ACE","ACE","NINE","BUFFALO","BUFFALO","JACK","WOLF","BUFFALO","SCORPION","SCORPION","WOLF","TEN","WOLF","KING","WOLF","NINE","ACE", "QUEEN", "PRINCESS", "QUEEN", "SCORPION", "SCORPION", "TEN", "BONUS","ACE","SCORPION","QUEEN","ACE","SCORPION","TEN","WILD","ACE","SCORPION","SCORPION","TEN","ACE","ACE","SCORPION","TEN","ACE","SCORPION","TEN","SCORPION","TEN","BONUS","ACE","TEN","TEN","SCORPION","ACE","TEN","TEN","ACE","SCORPION","TEN","TEN","BUFFALO","BUFFALO","ACE","TEN","SCORPION", "TEN", "WILD","ACE","SCORPION","NINE","SCORPION","BUFFALO","ACE","TEN","ACE","WOLF","PRINCESS","ACE","TEN","ACE","TEN", "SCORPION","ACE","TEN","ACE","TEN","EAGLE"};
			
			private static string[] baseReel3_def = {"JACK","TEN","EAGLE","JACK","NINE","BUFFALO","NINE","BUFFALO","TEN","JACK","NINE","TEN","NINE","NINE","BUFFALO","NINE","TEN","EAGLE","NINE", "BONUS","WOLF","EAGLE","NINE","JACK","TEN","EAGLE","NINE","NINE","EAGLE","TEN","NINE","WILD","TEN","TEN","EAGLE","NINE","BUFFALO","TEN","NINE","EAGLE","TEN","JACK","TEN","JACK","BONUS","TEN","QUEEN","EAGLE","TEN","EAGLE","TEN","EAGLE","EAGLE","QUEEN","QUEEN","TEN","TEN","EAGLE","TEN","WILD","JACK","QUEEN","NINE","EAGLE","TEN","EAGLE","EAGLE","BUFFALO","BUFFALO","NINE", "TEN", "NINE","TEN","EAGLE","NINE","TEN","BONUS","EAGLE","QUEEN","QUEEN","JACK","NINE","KING","EAGLE","NINE","WILD","WOLF","NINE","EAGLE","PRINCESS","SCORPION","EAGLE","NINE","ACE","NINE","JACK"};
			
			private static string[] baseReel4_def = {"BUFFALO","BUFFALO","TEN","KING","TEN","KING","QUEEN","TEN","BUFFALO","BUFFALO","TEN","KING","TEN","QUEEN","BUFFALO","BUFFALO","TEN","QUEEN","QUEEN","TEN","NINE","KING","NINE","BONUS","BUFFALO","BUFFALO","NINE","NINE","TEN","NINE","NINE","QUEEN","TEN", "WILD","NINE","SCORPION","EAGLE","WOLF","NINE","NINE","WOLF","BONUS","NINE","WOLF","WOLF","NINE","NINE","TEN","TEN","NINE","WILD","TEN","TEN","NINE","WOLF","BONUS","ACE","TEN","NINE","NINE","ACE","JACK","WILD","NINE","ACE","ACE","TEN","NINE","ACE","WILD","TEN","ACE","ACE","TEN","ACE","NINE","ACE","ACE","ACE","TEN","PRINCESS","KING","WOLF","QUEEN"};
			
			private static string[] baseReel5_def = {"BUFFALO","BUFFALO","BUFFALO","SCORPION","WOLF","BUFFALO","BUFFALO","BUFFALO","WOLF","BUFFALO","BUFFALO","BUFFALO","SCORPION","BUFFALO","BUFFALO","SCORPION","ACE","BUFFALO","BUFFALO", "WOLF","BUFFALO","BUFFALO","WOLF","SCORPION","ACE","WOLF","EAGLE","SCORPION","ACE","EAGLE","ACE","SCORPION","EAGLE","EAGLE","ACE","ACE","EAGLE","SCORPION","EAGLE","WOLF","EAGLE","SCORPION","EAGLE","WOLF","BONUS","EAGLE","WOLF","WOLF","WOLF","SCORPION","EAGLE","WOLF","WOLF","SCORPION","SCORPION","EAGLE","WOLF","BUFFALO","BUFFALO","SCORPION","TEN", "EAGLE","WOLF","SCORPION","SCORPION","EAGLE","WOLF","SCORPION","EAGLE","WOLF","SCORPION","SCORPION","EAGLE","BUFFALO","JACK", "SCORPION", "NINE","EAGLE","WOLF","SCORPION","BONUS","EAGLE","WOLF","SCORPION","ACE","EAGLE","SCORPION","SCORPION","PRINCESS","SCORPION","WOLF", "QUEEN", "KING"};
		
		/// <summary>
		/// Row i of this jagged array is reel i + 1. The rows need not be the same length, so code
		/// reading it should use each row's own Length rather than one shared count.
		/// </summary>
		private static string[][] baseReelDefs = {baseReel1_def, baseReel2_def, baseReel3_def, baseReel4_def, baseReel5_def};

			/// <summary>
			/// The bonus arrays are empty, so bonusReelDefs holds five zero-length rows.
			/// </summary>
			private static string[] bonusReel1_def = {
			};
			
			private static string[] bonusReel2_def = {
			};
			
			private static string[] bonusReel3_def = {
			};
			
			private static string[] bonusReel4_def = {
			};
			
			private static string[] bonusReel5_def = {
			};
		
		private static string[][] bonusReelDefs = {bonusReel1_def, bonusReel2_def, bonusReel3_def, bonusReel4_def, bonusReel5_def};

		/// <summary>
		/// Done in Awake so reelDefs is in place before any Start in the scene runs. A controller
		/// that reads it in its own Awake may run first, because Unity does not fix the Awake order
		/// between objects.
		/// </summary>
		public void Awake() {
			// An unassigned controller reference is skipped instead of throwing.
			if( baseGame != null ) {
				// This assigns a reference, not a copy: the controller holds the static array
				// itself, so any change it makes to the rows is seen by every later reader of
				// baseReelDefs.
				baseGame.reelDefs = baseReelDefs;
			}
			if( bonusGame != null ) {
				bonusGame.reelDefs = baseReelDefs;
			}
		}
}
