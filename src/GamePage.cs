using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace Selvivex.Concentration 
{
	/// <summary>
	/// Summary description for GamePage.
	/// </summary>
	public class GamePage : System.Windows.Forms.Form
	{
		// -------------------------
		// Local data members
		// -------------------------
		private bool _countDownStarted = false;
		int _totalScore = 0;
		private System.Windows.Forms.Label timerLabel;
		private CountDownControl _countDownControl;
		private CoveredPicture _coveredPicture;
		private Concentration _startupPage;
		private System.Windows.Forms.Label _scoreLabel;
		private System.Windows.Forms.Label _score;
		private HighScoreControl _easyHighScoreControl;
		private HighScoreControl _highScoreControl;
		/// <summary>
		/// Set on finish; lets the page close without the abandon prompt.
		/// </summary>
		private bool _gameDone;
		private ImageCollection _imageCollection;
		private SoundCollection _soundCollection;
		private Tile _tile1;
		private Tile _tile2;
		private int _numCoveredTiles;
		private VScrollBar _vScrollBar;
		/// <summary>
		/// True from the finish until CheckHighScore runs; closing the page goes through details
		/// first, then the score check.
		/// </summary>
		private bool _needToShowHighScore;

		public GamePage(Concentration startupPage, HighScoreControl easyHighScoreControl, ImageCollection imageCollection,
			SoundCollection soundCollection)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_imageCollection = imageCollection;
			_soundCollection = soundCollection;
			_startupPage = startupPage;
			_easyHighScoreControl = easyHighScoreControl;

			// ------------------------
			// Initialize count down control
			// ------------------------
			_countDownControl = new CountDownControl(Constants.GameInfo.InitialTimerValue, _startupPage);
			_countDownControl.Font = new Font("Arial", 14, FontStyle.Regular);
			_countDownControl.Location = new Point(58, 13);
			_countDownControl.Size = new Size(64, 20);
			_countDownControl.Show();
			_countDownControl.Visible = true;
			
			// ---------------------
			// Initialize covered picture
			// ---------------------
			_coveredPicture = new CoveredPicture(this, _imageCollection, ImageCollection.Image.TileBack0);
			_coveredPicture.Size = new Size(Constants.GameInfo.PictureWidth, Constants.GameInfo.PictureHeight);
			
			//
			// Finish setting properties
			//
			this.MinimizeBox = false;
			this.BackColor = Color.White;
			this.Controls.Add(_countDownControl);
			this.Controls.Add(_coveredPicture);
			// StartGame runs before the page is first shown and needs the window handle.
			CreateHandle();
		}

		/// <summary>
		/// Resets everything to start a new game.
		/// </summary>
		public void StartGame() 
		{
			_gameDone = false;
			_needToShowHighScore = false;
			_totalScore = 0;
			// Cleared so that the first tile clicked in the new game starts the clock again.
			_countDownStarted = false;
			// A tile left face up by an abandoned game must not pair with the new game's first click.
			_tile1 = null;

			_score.Text = "0";
			timerLabel.Show();
			_countDownControl.Show();
			_coveredPicture.Location = new Point(8, 35);
			_coveredPicture.Size = new Size(Constants.GameInfo.PictureWidth, Constants.GameInfo.PictureHeight);

			// Reset uses Invoke on the label, so the control's handle must exist before StartGame
			// runs.
			_countDownControl.Reset();
			// Must run before the re-centering below, which reads the new grid size.
			_coveredPicture.Reset();
			SetHighScoreControl();

			_coveredPicture.Location 
				= new Point((Width -  _coveredPicture.GetWidth()) / 2, Constants.GameInfo.PictureVerticalLocation);
			_coveredPicture.Size 
				= new Size(_coveredPicture.GetWidth(), _coveredPicture.GetHeight());
		}

		/// <summary>
		/// Sets the high score control to the correct control.
		/// </summary>
		internal void SetHighScoreControl() 
		{
			_highScoreControl = _easyHighScoreControl;
		}

		/// <summary>
		/// Returns whether or not the game is done.
		/// </summary>
		public bool GameDone 
		{
			get{return _gameDone;}
		}

		/// <summary>
		/// Calculate the amount of time bonus
		/// </summary>
		/// <param name="timeLeft">The amount of time left on the clock.</param>
		/// <returns></returns>
		protected int GetTimeBonus(int timeLeft) 
		{
			// The full bonus is reached once 95% of the time is left. With 50000 ms left:
			// 50000*100/95000 = 52, then 500*52/100 = 260. timeLeft*100 stays within int for the
			// 100000 ms start.
			return Math.Min(Constants.GameInfo.MaxTimeBonus, 
						Constants.GameInfo.MaxTimeBonus * (timeLeft*100 / (Constants.GameInfo.InitialTimerValue - (Constants.GameInfo.InitialTimerValue / 20) )) / 100);
		}

		/// <summary>
		/// Update the timer if the control is visible.
		/// </summary>
		public void UpdateTimer() 
		{
			_countDownControl.UpdateDisplay();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Manually call Dispose on our components
			timerLabel.Dispose();
			_countDownControl.Dispose();
			_coveredPicture.Dispose();
			_scoreLabel.Dispose();
			_score.Dispose();
			_easyHighScoreControl.Dispose();

			// Release resources
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.timerLabel = new System.Windows.Forms.Label();
			this._scoreLabel = new System.Windows.Forms.Label();
			this._score = new System.Windows.Forms.Label();
			this._vScrollBar = new System.Windows.Forms.VScrollBar();
			// 
			// timerLabel
			// 
			this.timerLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.timerLabel.Location = new System.Drawing.Point(10, 13);
			this.timerLabel.Size = new System.Drawing.Size(50, 20);
			this.timerLabel.Text = "Time:";
			// 
			// _scoreLabel
			// 
			this._scoreLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this._scoreLabel.Location = new System.Drawing.Point(135, 13);
			this._scoreLabel.Size = new System.Drawing.Size(55, 20);
			this._scoreLabel.Text = "Score:";
			// 
			// _score
			// 
			this._score.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this._score.Location = new System.Drawing.Point(185, 13);
			this._score.Size = new System.Drawing.Size(64, 20);
			this._score.Text = "0";
			// 
			// _vScrollBar
			// 
			this._vScrollBar.Location = new System.Drawing.Point(227, 0);
			this._vScrollBar.Maximum = 91;
			this._vScrollBar.Size = new System.Drawing.Size(13, 294);
			this._vScrollBar.ValueChanged += new System.EventHandler(this._vScrollBar_ValueChanged);
			// 
			// GamePage
			// 
			this.Controls.Add(this._vScrollBar);
			this.Controls.Add(this._score);
			this.Controls.Add(this._scoreLabel);
			this.Controls.Add(this.timerLabel);
		}
		#endregion

		/// <summary>
		/// Add the increment to the total score.
		/// </summary>
		/// <param name="increment">The amount to add to the total score.</param>
		public void IncrementTotalScore(int increment)
		{
			_totalScore += increment;
			_score.Text = _totalScore.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Onload
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			_startupPage.Hide();
			base.OnLoad (e);
		}

		/// <summary>
		/// OnClosing
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// A hidden page is closed only by Application.Exit, which must go through.
			if(false == Visible)
			{
				return;
			}
			// Closing a shown page is always cancelled; the page is only ever hidden so it can be
			// reused by the next StartGame.
			e.Cancel = true;
			// Under Mono the message boxes below do not deactivate the page, so the countdown is
			// stopped here as OnDeactivate would; the next tile click resumes it.
			_countDownControl.EndThread();

			if(true == _needToShowHighScore) 
			{
				// Go to the details
				if(false == _coveredPicture.ShowDetails) 
				{
					_coveredPicture.DoClick();
				}
				else 
				{
					// Check the high score
					CheckHighScore();
				}
			}
			else if(true == GameDone || DialogResult.Yes 
				== MessageBox.Show("Are you sure you want to abandon the current game?", "Abandon game?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) )
			{
				// Bring the startup page to the front
				_startupPage.BringToFront();
				
				// Hide this window
				Hide();

				// Show the startup page
				_startupPage.Show();
			}
		}

		/// <summary>
		/// OnDeactivate
		/// </summary>
		protected override void OnDeactivate(System.EventArgs e)
		{
			// Losing focus stops the countdown thread; the next tile click resumes it through
			// ResumeThread.
			_countDownControl.EndThread();
			base.OnDeactivate(e);
		}

		/// <summary>
		/// Get the image needed for the tile to use.
		/// </summary>
		/// <param name="image">The tile image enum</param>
		/// <returns>The bitmap for the tile.</returns>
		internal Bitmap GetImage(ImageCollection.Image image) 
		{
			return _imageCollection.GetImage(image);
		}

		public int NumCoveredTiles 
		{
			set{_numCoveredTiles = value;}
		}

		/// <summary>
		/// Handle the tile click
		/// </summary>
		/// <param name="tile"></param>
		public void TileClicked(Tile tile) 
		{
			// The first click starts the clock from scratch, while later clicks restart a thread
			// that may have been stopped without resetting the start tick.
			if(false == _countDownStarted) 
			{
				_countDownStarted = true;
				_countDownControl.StartCountDown();
			}
			else 
			{
				_countDownControl.ResumeThread();
			}
			// If there is not a tile 1
			if(null == _tile1) 
			{
				// Set tile 1 to be the passed in tile and uncover it.
				_tile1 = tile;
				Utility.PlaySound(_soundCollection.GetSound(SoundCollection.Sound.Open));
				tile.Uncover();
			}
			// There is a tile 1, and no tile 2
			else if(null == _tile2) 
			{
				_tile2 = tile;
				
				// Display the tile
				Utility.PlaySound(_soundCollection.GetSound(SoundCollection.Sound.Open));
				tile.Uncover();
				Thread.Sleep(Constants.GameInfo.PauseTime/3);
				// The pumped messages between the sleeps let the second tile paint before the
				// match check.
				Application.DoEvents();

				Thread.Sleep(Constants.GameInfo.PauseTime/3);
				Application.DoEvents();

				Thread.Sleep(Constants.GameInfo.PauseTime/3);
			
				// If the values of the tiles match, they disappear from the game.
				if(_tile1.Value == _tile2.Value) 
				{
					Utility.PlaySound(_soundCollection.GetSound(SoundCollection.Sound.Disappear));
					_tile1.Hide();
					_tile2.Hide();
					// Each match removes two tiles from the count, so 16 tiles end after 8
					// matches.
					_numCoveredTiles-=2;

					// Update the score
					_totalScore += Constants.GameInfo.HitAmount;
					_score.Text = _totalScore.ToString(CultureInfo.InvariantCulture);
				}
				// The tiles do not match, so recover the tiles.
				else 
				{
					Utility.PlaySound(_soundCollection.GetSound(SoundCollection.Sound.Close));
					_tile1.Cover();
					_tile2.Cover();

					// Update the score
					_totalScore -= Constants.GameInfo.MissAmount;
					_score.Text = _totalScore.ToString(CultureInfo.InvariantCulture);
				}		
				// Set both tiles to be null
				_tile1 = null;
				_tile2 = null;
			}

			// If there are no tiles left, the game is over
			if(0 == _numCoveredTiles) 
			{
				Application.DoEvents();
				TilesAllUncovered();
			}
		}

		/// <summary>
		/// All of the tiles are uncovered.  Therefore, this game is done.
		/// </summary>
		public void TilesAllUncovered() 
		{
			_gameDone = true;
			// The thread is stopped before the flash so TimeLeft is fixed for the time bonus.
			_countDownControl.EndThread();
			_needToShowHighScore = true;

			Utility.PlaySound(_soundCollection.GetSound(SoundCollection.Sound.Finish));
			FlashScreen();
			_coveredPicture.Uncovered = true;
		}

		/// <summary>
		/// Flash the screen to a different color 5 times and back again
		/// to the ending color.
		/// </summary>
		internal void FlashScreen() 
		{
			for(int i = 0; i < 5; i++) 
			{
				BackColor = Color.Black;
				Refresh();
				// Each half of the flash lasts 30 ms, so the whole flash takes about 300 ms.
				Thread.Sleep(120/4);

				BackColor = Color.White;
				Refresh();
				Thread.Sleep(120/4);
			}
			BackColor = Color.White;
			Refresh();
		}

		/// <summary>
		/// Check the high score and display it to the user.
		/// </summary>
		public void CheckHighScore() 
		{
			_needToShowHighScore = false;
			StringBuilder buffer = new StringBuilder();
			string title;

			int timeBonus 
				= GetTimeBonus(_countDownControl.TimeLeft);
			// The bonus is added only to the final total; _totalScore and the on-screen score stay
			// without it.
			int finalScore = _totalScore;
			finalScore += timeBonus;
				
			// Display them to the player
			buffer.Append("Score: " + _score.Text + "\r\n");
			buffer.Append("Time Bonus: " + timeBonus.ToString(CultureInfo.InvariantCulture) + "\r\n");
			buffer.Append("Final Score: " + finalScore.ToString(CultureInfo.InvariantCulture));

			// Check against high score
			if(finalScore > _highScoreControl.LowHighScore) 
			{
				string message;
				// New high score of all
				if(finalScore > _highScoreControl.HighScore) 
				{
					message = "You have the new high score!!\r\n\r\n" + buffer.ToString();
					title = "New High Score!";
				}
				// New top 5 high score
				else 
				{
					message = "You have a new top 5 high score!\r\n\r\n" + buffer.ToString();
					title =  "New Top 5 High Score!";
				}
				
				// Display the dialog
				NameDialog dialog = new NameDialog();
				dialog.Message = message;
				dialog.Text = title;
				dialog.ShowDialog();

				// Add new high score.
				_highScoreControl.AddNewHighScore(dialog.Name, finalScore);
				dialog.Dispose();
			}
			else 
			{
				// Let them know their score
				MessageBox.Show(buffer.ToString(), "Final Score");
			}
			
			// Bring the startup page to the front and bring this one
			// down.
			_startupPage.BringToFront();
			Hide();
			_startupPage.Show();
		}

		#region Control Visibility and Size Properties

		/// <summary>
		/// Set the visible state to the coutdown, and score.
		/// </summary>
		internal bool ControlVisibility 
		{
			set 
			{
				timerLabel.Visible = value;
				_scoreLabel.Visible = value;
				_score.Visible = value;
				_countDownControl.Visible = value;
			}
		}

		/// <summary>
		/// Sets the scroll bar properties so that they can be used properly.
		/// </summary>
		/// <param name="visible">Whether of not the scroll bar should be
		/// visible.</param>
		/// <param name="vrange">The maximum of the vertical scrollbar.</param>
		internal void SetScrollbarProperties(bool visible, int vrange) 
		{
			// Set the maximum value of the vertical bar
			_vScrollBar.Maximum = vrange;
			
			// A range of 0 always hides the bar, whatever was asked for, since there is nothing to
			// scroll.
			if(0 == vrange) 
			{
				_vScrollBar.Visible = false;
			}
			else 
			{
				// Set the visible state of the scrollbar
				_vScrollBar.Visible = visible;
			}

			// Reset the covered picture to the top of the panel
			if(true == visible) 
			{
				// This starts the taller details picture from the top, to match a scroll value of
				// 0.
				_coveredPicture.Top = 0;
			}
		}

		/// <summary>
		/// Update the covered picture on to the region of the picture
		/// that was scrolled. 
		/// </summary>
		private void _vScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			// Set the top of the covered picture to be the negative
			// of the scroll bars value.
			_coveredPicture.Top = -_vScrollBar.Value;
		}
		#endregion
	}
}
