using System;
using System.Windows.Forms;

namespace Selvivex.Concentration
{
	/// <summary>
	/// One tile of the board: it shows the covered tile image until it is uncovered, then its face.
	/// </summary>
	public class Tile : System.Windows.Forms.Control
	{
		private GamePage _gamePage;
		private CoveredPicture _coveredPicture;
		private ImageCollection.Image _value;
		private bool _uncovered;

		public Tile(GamePage gamePage, CoveredPicture coveredPicture, ImageCollection.Image value, int row)
		{
			_gamePage = gamePage;
			_coveredPicture = coveredPicture;
			_value = value;
			_uncovered = false;
		}

		/// <summary>
		/// The face image; two tiles with the same value are a pair.
		/// </summary>
		public ImageCollection.Image Value
		{
			get{return _value;}
		}

		public void Uncover()
		{
			_uncovered = true;
			Refresh();
		}

		public void Cover()
		{
			_uncovered = false;
			Refresh();
		}

		/// <summary>
		/// Only a covered tile can be picked; clicks on a face-up tile are ignored.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if(false == _uncovered)
			{
				_gamePage.TileClicked(this);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage(_gamePage.GetImage(_uncovered ? _value : _coveredPicture.CoveredTileImage), ClientRectangle);
		}
	}
}
