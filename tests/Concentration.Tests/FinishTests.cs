/*
 * Plays a whole game through the Game base class and checks the finish. The first Close after the
 * last pair shows the uncovered picture with details and a scroll bar. The second Close shows a
 * score message, returns to the main window, and changes the high score table only when the score
 * earns a place.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace Selvivex.Concentration.Tests
{
	public class FinishTests : Game
	{
		[Test]
		public void FirstCloseAfterFinishShowsDetailsWithScrollBar()
		{
			Start();
			PlayToEnd();

			// This first Close only switches to the details view, so the page must stay visible
			// for the second Close.
			Page.Close();

			CoveredPicture picture = Get<CoveredPicture>(Page, "_coveredPicture");
			Assert.That(picture.Uncovered && picture.ShowDetails, Is.True);
			Assert.That(Get<VScrollBar>(Page, "_vScrollBar").Visible, Is.True);
			Assert.That(Get<Label>(Page, "_score").Visible || Get<CountDownControl>(Page, "_countDownControl").Visible, Is.False);
			Assert.That(Page.Visible, Is.True);
		}

		[Test]
		public void NewHighScoreAsksForNameAndEntersTable()
		{
			Start();
			PlayToEnd();
			Page.Close();
			// Answer is registered before the second Close because the modal box is answered from
			// Application.Idle once it is shown; the text box is filled with the name Tester.
			System.Func<string> said = Answer(DialogResult.OK,
				dialog => dialog.Controls.OfType<TextBox>().Single().Text = "Tester");

			Page.Close();

			HighScoreControl table = Get<HighScoreControl>(Main, "_easyHighScore");
			// The score is 800 because PlayToEnd clicks eight pairs at 100 each with no misses;
			// the time bonus is whatever the final score adds on top.
			Assert.That(said(), Does.StartWith("New High Score!").And.Contain("Score: 800\r\nTime Bonus: " + (table.HighScore - 800) + "\r\nFinal Score: " + table.HighScore));
			Assert.That(table.HighScore, Is.GreaterThan(800));
			Assert.That(File.ReadAllText(Path.Combine(ExeFolder, "HighScores.dat")), Does.Contain("Name=\"Tester\""));
			Assert.That(Main.Visible && !Page.Visible, Is.True);
		}

		[Test]
		public void ScoreBelowFullTableShowsFinalScoreAndKeepsTable()
		{
			HighScoreControl full = new HighScoreControl("High Scores", "HighScores.dat", "HighScores.bak");
			// Fills the saved table with five scores from 5000 to 9000; the test relies on the
			// final score falling below all of them.
			for (int score = 5000; score < 10000; score += 1000) full.AddNewHighScore("Best", score);
			Start();
			PlayToEnd();
			Page.Close();
			System.Func<string> shown = Answer(DialogResult.OK);

			Page.Close();

			Assert.That(shown(), Does.StartWith("Final Score"));
			// A fresh control rereads the file, so a low score still at 5000 shows the table was
			// kept.
			Assert.That(new HighScoreControl("High Scores", "HighScores.dat", "HighScores.bak").LowHighScore, Is.EqualTo(5000));
			Assert.That(Main.Visible && !Page.Visible, Is.True);
		}
	}
}
