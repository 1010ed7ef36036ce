/*
 * Starts a game and checks the board and the scoring rules by clicking tiles through the Game
 * helpers. It covers the deal, a matched pair, a miss, a click on a tile that is already face up,
 * and disposing the page while the countdown thread runs.
 */
using System.Linq;
using System.Threading;
using NUnit.Framework;

namespace Selvivex.Concentration.Tests
{
	public class PlayTests : Game
	{
		[Test]
		public void StartDealsSixteenCoveredTilesEachFaceTwice()
		{
			Start();

			Assert.That(Tiles.Length, Is.EqualTo(16));
			Assert.That(Tiles.Any(FaceUp), Is.False);
			// Eight faces each appear exactly twice across the sixteen tiles.
			Assert.That(Tiles.GroupBy(tile => tile.Value).Select(faces => faces.Count()), Is.EquivalentTo(Enumerable.Repeat(2, 8)));
		}

		[Test]
		public void PairAddsHundredAndHidesBoth()
		{
			Start();
			Tile first = Tiles[0];
			// Skip(1) keeps the first tile from being picked as its own partner.
			Tile second = Tiles.Skip(1).First(tile => tile.Value == first.Value);

			Click(first);
			Click(second);

			Assert.That(Score, Is.EqualTo("100"));
			// A matched pair is hidden rather than left face up.
			Assert.That(first.Visible || second.Visible, Is.False);
		}

		[Test]
		public void MissTakesTenAndCoversBoth()
		{
			Start();
			Tile first = Tiles[0];
			Tile second = Tiles.First(tile => tile.Value != first.Value);

			Click(first);
			Click(second);

			// A miss from 0 takes the score to -10 and covers both tiles again while leaving them
			// visible.
			Assert.That(Score, Is.EqualTo("-10"));
			Assert.That(FaceUp(first) || FaceUp(second), Is.False);
			Assert.That(first.Visible && second.Visible, Is.True);
		}

		[Test]
		public void DisposingPageWhileClockRunsEndsClockCleanly()
		{
			Start();
			Click(Tiles[0]);
			CountDownControl countDown = Get<CountDownControl>(Page, "_countDownControl");
			Thread worker = Get<Thread>(countDown, "_countDownThread");

			// The first click started the countdown thread, and the worker must end within two
			// seconds of the page being disposed.
			Page.Dispose();

			Assert.That(worker.Join(2000), Is.True);
			// A worker that threw on its update never reaches the end of its loop to clear the flag.
			Assert.That(Get<bool>(countDown, "_threadStarted"), Is.False);
			Page = null;
		}

		[Test]
		public void ClickOnFaceUpTileChangesNothing()
		{
			Start();
			Tile tile = Tiles[0];

			Click(tile);
			// The second click lands on a face-up tile, which Tile.OnClick ignores, so the tile
			// stays face up and nothing is scored.
			Click(tile);

			Assert.That(Score, Is.EqualTo("0"));
			Assert.That(FaceUp(tile) && tile.Visible, Is.True);
		}
	}
}
