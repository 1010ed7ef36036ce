using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Selvivex.Concentration.Tests
{
	/// <summary>
	/// Drives the program as a player would: the main window, its Start button, the tiles' clicks.
	/// Each test gets an empty registry folder and no score files.
	/// </summary>
	public class Game
	{
		protected Concentration Main;
		protected GamePage Page;
		private EventHandler _answer;

		protected static string ExeFolder
		{
			get{return Path.GetDirectoryName(typeof(Concentration).Assembly.Location);}
		}

		[SetUp]
		public void CleanMachine()
		{
			foreach (string file in new[] {"HighScores.dat", "HighScores.bak"})
			{
				File.Delete(Path.Combine(ExeFolder, file));
			}
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Selvivex", true))
			{
				if (key != null) key.DeleteSubKeyTree("Concentration", false);
			}
		}

		[TearDown]
		public void CloseWindows()
		{
			Application.Idle -= _answer;
			if (Page != null)
			{
				Get<CountDownControl>(Page, "_countDownControl").EndThread();
				ClockStops();
				Page.Hide();
			}
			if (Main != null) Main.Dispose();
			Main = null;
			Page = null;
		}

		/// <summary>
		/// Waits up to two seconds for the countdown thread to end; its last update is invoked on
		/// this thread.
		/// </summary>
		protected bool ClockStops()
		{
			CountDownControl countDown = Get<CountDownControl>(Page, "_countDownControl");
			DateTime end = DateTime.Now.AddSeconds(2);
			while (Get<bool>(countDown, "_threadStarted") && DateTime.Now < end) Application.DoEvents();
			return !Get<bool>(countDown, "_threadStarted");
		}

		protected void Start()
		{
			Main = new Concentration();
			Main.Show();
			Main.Controls.OfType<Button>().Single().PerformClick();
			Page = Get<GamePage>(Main, "_gamePage");
			Application.DoEvents();
		}

		/// <summary>
		/// Clicks every pair in turn, which finishes the game.
		/// </summary>
		protected void PlayToEnd()
		{
			foreach (IGrouping<ImageCollection.Image, Tile> pair in Tiles.GroupBy(tile => tile.Value).ToList())
			{
				foreach (Tile tile in pair) Click(tile);
			}
		}

		/// <summary>
		/// Answers the next modal window, once it is shown, as if its button was pressed; returns
		/// its title and what it said.
		/// </summary>
		protected Func<string> Answer(DialogResult result, Action<Form> before = null)
		{
			string said = null;
			EventHandler answer = null;
			_answer = answer = delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && form.Visible);
				if (box == null) return;
				Application.Idle -= answer;
				said = box.Text + "\n" + string.Join("\n", box.Controls.Cast<Control>().Select(control => control.Text));
				if (before != null) before(box);
				box.DialogResult = result;
			};
			Application.Idle += answer;
			return () => said;
		}

		protected static void Choose(object owner, string menuItem)
		{
			Get<MenuItem>(owner, menuItem).PerformClick();
		}

		protected Tile[] Tiles
		{
			get{return Page.Controls.OfType<CoveredPicture>().Single().Controls.OfType<Tile>().ToArray();}
		}

		protected static void Click(Control control)
		{
			control.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] {EventArgs.Empty});
		}

		protected static bool FaceUp(Tile tile)
		{
			return Get<bool>(tile, "_uncovered");
		}

		protected string Score
		{
			get{return Get<Label>(Page, "_score").Text;}
		}

		protected static T Get<T>(object owner, string field)
		{
			return (T) owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}
	}

	[SetUpFixture]
	public class TemporaryRegistry
	{
		/// <summary>
		/// Mono keeps LocalMachine in files; the tests keep theirs in a folder of their own.
		/// </summary>
		[OneTimeSetUp]
		public void PointRegistryAtTemporaryFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "concentration-tests-registry");
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
		}
	}
}
