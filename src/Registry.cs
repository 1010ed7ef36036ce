namespace Selvivex.Concentration
{
	/// <summary>
	/// Reads and writes integer values in the machine's registry; a missing key or value reads as 0.
	/// </summary>
	public class Registry
	{
		/// <summary>
		/// LocalMachine is the only hive the game uses.
		/// </summary>
		public enum RootKey
		{
			LocalMachine
		}

		private Registry()
		{}

		public static int GetInt(RootKey rootKey, string path, string name)
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path))
			{
				return null == key ? 0 : System.Convert.ToInt32(key.GetValue(name, 0));
			}
		}

		public static void SetInt(RootKey rootKey, string path, string name, int value)
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path))
			{
				key.SetValue(name, value);
			}
		}
	}
}
