/*
 * Checks the saved high score table directly through HighScoreControl and through the main window:
 * its order and five-entry limit, recovery from a broken file, and reset.
 */
using System.IO;
using NUnit.Framework;

namespace Selvivex.Concentration.Tests
{
	public class HighScoreTests : Game
	{
		private static HighScoreControl Table()
		{
			return new HighScoreControl("High Scores", "HighScores.dat", "HighScores.bak");
		}

		[Test]
		public void SavedTableReloadsAsTopFiveHighestFirst()
		{
			HighScoreControl table = Table();
			// Six scores go into a five-entry table, so 100, the lowest, is dropped and 600 down
			// to 200 remain.
			foreach (int score in new[] {300, 100, 600, 200, 500, 400}) table.AddNewHighScore("Player", score);

			HighScoreControl reloaded = Table();

			Assert.That(reloaded.HighScore, Is.EqualTo(600));
			Assert.That(reloaded.LowHighScore, Is.EqualTo(200));
			Assert.That(File.ReadAllText(Path.Combine(ExeFolder, "HighScores.dat")), Does.Not.Contain("\"100\""));
		}

		[Test]
		public void CorruptFileIsRestoredFromBackupAtStart()
		{
			HighScoreControl table = Table();
			table.AddNewHighScore("First", 100);
			table.AddNewHighScore("Second", 200);
			// Truncated XML makes the main file unreadable; the assertions expect the backup to
			// hold the table as it was before the last add, with only First at 100.
			File.WriteAllText(Path.Combine(ExeFolder, "HighScores.dat"), "<HighScores");

			Start();

			Assert.That(Get<HighScoreControl>(Main, "_easyHighScore").HighScore, Is.EqualTo(100));
			Assert.That(File.ReadAllText(Path.Combine(ExeFolder, "HighScores.dat")), Does.Contain("First"));
		}

		[Test]
		public void ResetEmptiesTableAndFile()
		{
			Start();
			Get<HighScoreControl>(Main, "_easyHighScore").AddNewHighScore("Player", 500);

			Choose(Main, "_resetScoreMenuItem");

			Assert.That(Get<HighScoreControl>(Main, "_easyHighScore").HighScore, Is.EqualTo(0));
			// A new control reading the file confirms that the reset also cleared the saved table.
			Assert.That(Table().HighScore, Is.EqualTo(0));
		}
	}
}
