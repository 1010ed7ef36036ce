// -----------------------------------
// Constants used by code all over
// -----------------------------------
namespace Selvivex.Concentration
{
	/// <summary>
	/// Holds only nested static groups of values; it is never instantiated.
	/// </summary>
	class Constants
	{
		#region Constructor

		/// <summary>
		/// Private constructor as this class is created solely for
		/// static data access.
		/// </summary>
		private Constants()
		{}
		#endregion

		#region Registration

		/// <summary>
		/// Registration constants
		/// </summary>
		internal class Registration
		{
			/// <summary>
			/// Length of the trial in days.
			/// </summary>
			internal const double TrialLength = 7.0;
		}
		#endregion
		#region Registry stuff

		/// <summary>
		/// The registry locations to save some values
		/// </summary>
		internal class RegInfo
		{
			/// <summary>
			/// The registry path and the value names saved under it
			/// </summary>
			internal const string RegistryPath = @"SOFTWARE\Selvivex\Concentration";
			/// <summary>
			/// These value names live under RegistryPath in the LocalMachine hive; Concentration
			/// reads and writes the sound and score flags as 0 or 1.
			/// </summary>
			internal const string DisableSoundRegistryValueName = @"DisableSound";
			internal const string HideScoresRegistryValueName = @"HideScores";
			internal const string RegistrationKeyRegistryValueName = @"Key";
			internal const string ExpirationDateRegistryValueName = @"TrialInfo";
			internal const string DifficultyRegistryValueName = @"Difficulty";
		}
		#endregion

		#region Xml

		/// <summary>
		/// Xml constants
		/// </summary>
		internal class Xml
		{
			/// <summary>
			/// The name space for the xml
			/// </summary>
			internal const string Namespace = @"http://www.selvivex.example/Concentration";

			// Xml node names
			internal const string HighScoreNode = "HighScore";
			internal const string HighScoresNode = "HighScores";

			// Xml attribute names
			internal const string NameAttr = "Name";
			internal const string ScoreAttr = "Score";
		}
		#endregion

		#region TileInfo

		/// <summary>
		/// Tile image constants
		/// </summary>
		internal class TileInfo
		{
			// --------------------
			// Number of covered tile images
			// --------------------
			internal const int NumCoveredTileImages = 4;
		}
		#endregion

		/// <summary>
		/// Game info values
		/// </summary>
		internal class GameInfo
		{
			// -------------------------
			// Puzzle sizes
			// -------------------------
			internal const int EasyNumColumns = 4;
			/// <summary>
			/// Only the easy size is used by CoveredPicture.SetPuzzleSize; rows times columns must
			/// be even so every tile has a pair, 4 x 4 = 16 tiles or 8 pairs.
			/// </summary>
			internal const int EasyNumRows = 4;
			internal const int MediumNumColumns = 5;
			internal const int MediumNumRows = 6;
			internal const int HardNumColumns = 7;
			internal const int HardNumRows = 8;

			// -----------------
			// Picture sizes
			// -----------------
			internal const int PictureHeight = 240;
			internal const int PictureWidth = 240;
			/// <summary>
			/// Top offset of the picture on the game page, below the timer and score row.
			/// </summary>
			internal const int PictureVerticalLocation = 54;

			// ------------------
			// Tile sizes
			// ------------------
			internal const int TileWidth = 32;
			internal const int TileHeight = 32;

			// --------------
			// Time between pairs to view
			// --------------
			internal const int PauseTime = 550;

			// ---------------------------------
			// Starting value of the countdown timer in milliseconds
			// ---------------------------------
			internal const int InitialTimerValue = 100 * 1000;
		
			// -------------------
			// Bonus for finishing
			// -------------------
			internal const int MaxTimeBonus = 500;
		
			// ---------------
			// Progressive scoring amounts
			// ---------------
			internal const int MissAmount = 10;
			/// <summary>
			/// A match adds 100 points and a miss removes 10, so the running score can go negative.
			/// </summary>
			internal const int HitAmount = 100;

		}
	}
}
