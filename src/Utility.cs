using System.IO;
using System.Media;

namespace Selvivex.Concentration
{
	/// <summary>
	/// Helpers shared by the pages.
	/// </summary>
	public class Utility
	{
		private Utility()
		{}

		/// <summary>
		/// Plays the WAV data without blocking, unless sounds are disabled.
		/// </summary>
		public static void PlaySound(byte[] sound)
		{
			if (false == Concentration.DisableSound)
			{
				// A new player over a new stream for every play; reusing one player is not safe.
				new SoundPlayer(new MemoryStream(sound)).Play();
			}
		}
	}
}
