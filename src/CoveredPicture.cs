using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Selvivex.Concentration 
{
	/// <summary>
	/// Summary description for CoveredPicture.
	/// </summary>
	public class CoveredPicture : System.Windows.Forms.Panel, IDisposable
	{
		#region Private Members

		private GamePage _gamePage;
		private ImageCollection.Image _coveredTileImage;
		private ImageCollection _imageCollection;
		private ArrayList _tileList;
		private bool _uncovered;
		private bool _showDetails;
		private Bitmap _background;
		private Bitmap _backgroundDetails;
		private RandomImage _randomImage;
		private int _numColumns;
		private int _numRows;
		private int _width;
		private int _height;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public CoveredPicture(GamePage gamePage, ImageCollection imageCollection,
			ImageCollection.Image coveredTileImage)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Initialize local data
			_tileList = new ArrayList();
			_gamePage = gamePage;

			_coveredTileImage = coveredTileImage;
			_imageCollection = imageCollection;
			_randomImage = new RandomImage();
			_uncovered = false;
			_showDetails = false;

			// Both the plain picture and the version with details come from the same random pick,
			// and both are drawn at the origin.
			_background = _imageCollection.GetRandomBackground(out _backgroundDetails);
		}
		#endregion

		/// <summary>
		/// Resets the covered picture
		/// </summary>
		public void Reset() 
		{
			// ------------------------------
			// Resize ourself to normal size.
			// ------------------------------
			this.Height = Constants.GameInfo.PictureWidth; // Not a typo, height should actually be picture width
			// Hides the scroll bar and brings the timer and score back after a finished game.
			_gamePage.SetScrollbarProperties(false, 100);
			_gamePage.ControlVisibility = true;

			// -----------------------------------
			// Reset the background images again
			// -----------------------------------
			_background = _imageCollection.GetRandomBackground(out _backgroundDetails);
			_showDetails = false;

			// -------------------------
			// Reset the _uncovered flag
			// -------------------------
			_uncovered = false;

			// ---------------------------
			// Remove any existing children
			// ---------------------------
			foreach(Tile tile in _tileList) 
			{
				// Disposing each tile takes it off this panel before the list is cleared and
				// rebuilt.
				tile.Dispose();
			}

			// ------------
			// Set the game difficulty
			// ------------
			SetPuzzleSize();

			// -----------------------------------
			// Reset the random image to start over
			// -----------------------------------
			_randomImage.Reset(_numRows * _numColumns);

			// --------------------------------
			// Initialize the list of tiles
			// --------------------------------
			_tileList.Clear();
			// The capacity is set to the tile count before any tiles are added, so it gives the
			// exact number of tiles to cover.
			_tileList.Capacity = _numRows * _numColumns;

			// ----------------------------
			// Update the game page about the number of tiles.
			// ----------------------------
			_gamePage.NumCoveredTiles = _tileList.Capacity;

			// ---------------------------------------------------------
			// Include this block only to limit the scope of each variable.
			// ---------------------------------------------------------
			{
				// ---------------------------------------------------------
				// Decide how big each tile will be to try to get the tiles to
				// line up right around the picture.  Note that in some
				// cases, the tiles can stick out past the edge of the
				// picture when the game is finished.
				// ---------------------------------------------------------
				int tileHeight = (base.Height / _numRows);
				int tileWidth = (base.Width / _numColumns);

				_width = _numColumns * tileWidth;
				// _width and _height are the tile grid extent that GamePage uses to size and
				// centre the panel.
				_height = _numRows * tileHeight;
			
				// Fill every row
				for(int i = 0; i < _numRows; i++)
				{
					// Fill every column
					for(int j = 0; j < _numColumns; j++) 
					{
						// Create the new tile with the appropriate value
						Tile tile = new Tile(_gamePage, this, _randomImage.GetImage(), i);
						
						// Set the tile's properties
						tile.Size = new Size(tileWidth, tileHeight);
						tile.Location = new Point(j * tileWidth, i * tileHeight);
						// Setting Parent is what places the tile on the panel; the list only
						// tracks tiles for later disposal.
						tile.Parent = this;

						// Now add the tile to the list
						_tileList.Add(tile);
					}
				}
			}
		}
		
		/// <summary>
		/// Sets the game size.
		/// </summary>
		internal void SetPuzzleSize() 
		{
			_numRows = Constants.GameInfo.EasyNumRows;
			_numColumns = Constants.GameInfo.EasyNumColumns;
		}

		#region Properties		
		
		/// <summary>
		/// Returns the tile image to use for all of the covered tiles.
		/// </summary>
		public ImageCollection.Image CoveredTileImage 
		{
			get{return _coveredTileImage;}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Release resources
			base.Dispose( disposing );
		}

		#region Designer Code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		/// <summary>
		/// A call through IDisposable goes the same way as one through the class, to the override.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose();
		}


		/// <summary>
		/// Draw the background image.  If the _showDetails flag is true,
		/// show the image with the details.  Otherwise, show the
		/// plain picture.
		/// </summary>
		protected override void OnPaintBackground(
			System.Windows.Forms.PaintEventArgs e)
		{
			// The details bitmap is taller than the panel; DoClick grows the panel before this
			// flag makes it paint.
			if(_showDetails == true) 
			{
				e.Graphics.DrawImage(_backgroundDetails, 0, 0);
			}
			else 
			{
				e.Graphics.DrawImage(_background, 0, 0);
			}
		}

		/// <summary>
		/// Show the details of the picture
		/// </summary>
		protected override void OnClick(System.EventArgs e)
		{
			DoClick();
		}

		public void DoClick() 
		{
			// Only a finished game can switch to details, and only once, until Reset clears the
			// flag.
			if(true == _uncovered && false == _showDetails) 
			{
				_gamePage.ControlVisibility = false;
				// The scroll range is the overflow of the details image past the page height,
				// never negative; 0 hides the bar.
				_gamePage.SetScrollbarProperties(true, System.Math.Max(0, _backgroundDetails.Height
					- _gamePage.Height));
				// The panel grows to the full image height so scrolling can move it upward.
				Height = _backgroundDetails.Height;

				// Set the show details flag to true so that we will show the
				// details background image when we paint it.
				_showDetails = true;
				Refresh();
			}
		}

		/// <summary>
		/// Get the height of the picture without all of the extra space at
		/// the bottom from the background image of the picture with details.
		/// </summary>
		/// <returns>The height of the picture.</returns>
		public int GetHeight() 
		{
			// This is the tile grid height, not the panel height, which grows when details are
			// shown.
			return _height;
		}

		/// <summary>
		/// Get the width of the picture without all of the extra space at
		/// the bottom from the background image of the picture with details.
		/// </summary>
		/// <returns>The width of the picture.</returns>
		public int GetWidth() 
		{
			return _width;
		}

		#region Bool properties

		/// <summary>
		/// Get/Sets the _uncovered flag.
		/// This is used to decide whether or not somebody should be able
		/// to see the details by clicking on the puzzle.
		/// </summary>
		public bool Uncovered 
		{
			get
			{
				return _uncovered;
			}
			set
			{
				// Set by GamePage when the last pair is matched, which allows the details view.
				_uncovered = value;
			}
		}

		/// <summary>
		/// Get/Sets the _showDetails flag.
		/// </summary>
		public bool ShowDetails 
		{
			get
			{
				return _showDetails;
			}
			set
			{
				_showDetails = value;
			}
		}
		#endregion
	}
}
