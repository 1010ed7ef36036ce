using System.IO;
using System.Reflection;

namespace Selvivex.Concentration
{
	/// <summary>
	/// The game's sounds, loaded once from the embedded WAV files.
	/// </summary>
	public class SoundCollection
	{
		private byte[][] _sounds;

		public enum Sound : int
		{
			Open = 0,
			Close,
			Disappear,
			Finish,
			NumSounds
		};

		public SoundCollection()
		{
			_sounds = new byte[(int) Sound.NumSounds][];

			for (Sound sound = Sound.Open; sound < Sound.NumSounds; sound++)
			{
				// Resource names are the default namespace plus the Sounds folder plus the file name.
				using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Selvivex.Concentration.Sounds." + sound + ".wav"))
				{
					_sounds[(int) sound] = new byte[stream.Length];
					stream.Read(_sounds[(int) sound], 0, _sounds[(int) sound].Length);
				}
			}
		}

		public byte[] GetSound(Sound sound)
		{
			return _sounds[(int) sound];
		}
	}
}
