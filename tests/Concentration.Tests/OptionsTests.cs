/*
 * Checks the menu options and the abandon and exit paths through the main window and the game
 * page. Options chosen in one session are expected to come back from the registry at the next
 * start. The Answer helper replies to each modal question before the Close or menu click that
 * shows it.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Selvivex.Concentration.Tests
{
	public class OptionsTests : Game
	{
		[Test]
		public void StoredOptionsApplyAtNextStart()
		{
			Start();
			Choose(Main, "_hideScoresMenuItem");
			Choose(Main, "_disableSoundsMenuItem");
			// Ends the first session by hand so that a second main window can be built within the
			// same test.
			CloseWindows();

			// The sound flag is static and would carry over, so it is cleared by reflection to
			// show that the new window reads it back from the registry.
			typeof(Concentration).GetField("_disableSound", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			Main = new Concentration();
			Main.Show();

			Assert.That(Get<MenuItem>(Main, "_hideScoresMenuItem").Checked && Get<MenuItem>(Main, "_disableSoundsMenuItem").Checked, Is.True);
			Assert.That(Get<HighScoreControl>(Main, "_easyHighScore").Visible, Is.False);
			Assert.That(Concentration.DisableSound, Is.True);
		}

		[Test]
		public void AbandonNoKeepsPlayingYesReturnsToMainWindowAndNewGame()
		{
			Start();
			Click(Tiles[0]);
			System.Func<string> asked = Answer(DialogResult.No);
			Page.Close();
			Assert.That(asked(), Does.StartWith("Abandon game?"));
			Assert.That(Page.Visible && !Main.Visible, Is.True);
			// The test expects the countdown thread to have ended after the question, even though
			// play goes on.
			Assert.That(ClockStops(), Is.True);

			Answer(DialogResult.Yes);
			Page.Close();
			Assert.That(!Page.Visible && Main.Visible, Is.True);

			Main.Controls.OfType<Button>().Single().PerformClick();
			Assert.That(Main.Visible, Is.False);
			Click(Tiles[1]);
			// After the restart the score reads 0 and a click turns a tile face up, so the new
			// game starts fresh.
			Assert.That(Score, Is.EqualTo("0"));
			Assert.That(FaceUp(Tiles[1]), Is.True);
		}

		[Test]
		public void ExitAfterAbandonedGameClosesEveryWindow()
		{
			Start();
			Click(Tiles[0]);
			Answer(DialogResult.Yes);
			Page.Close();
			Assert.That(ClockStops(), Is.True);

			System.Func<string> asked = Answer(DialogResult.No);
			Choose(Main, "_exitMenuItem");
			Application.DoEvents();

			// asked stays null because Exit closes the windows without showing the abandon
			// question.
			Assert.That(asked(), Is.Null);
			Assert.That(Page.IsDisposed && Main.IsDisposed, Is.True);
			// Page is already disposed, so it is cleared to keep CloseWindows from touching it.
			Page = null;
		}

		[Test]
		public void ClosingMainWindowAfterGameDisposesPage()
		{
			Start();
			Answer(DialogResult.Yes);
			Page.Close();

			Main.Close();

			Assert.That(Main.IsDisposed && Page.IsDisposed, Is.True);
			Page = null;
		}
	}
}
