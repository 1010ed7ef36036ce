using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Selvivex.Concentration 
{
	/// <summary>
	/// Summary description for Concentration.
	/// </summary>
	public class Concentration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu _mainMenu;
		private System.Windows.Forms.MenuItem _optionsMenuItem;
		private System.Windows.Forms.MenuItem _resetScoreMenuItem;
		private System.Windows.Forms.MenuItem _disableSoundsMenuItem;
		private System.Windows.Forms.MenuItem _exitMenuItem;
		private System.Windows.Forms.MenuItem _helpMenuItem;
		private System.Windows.Forms.MenuItem _instructionsMenuItem;
		private System.Windows.Forms.MenuItem _hideScoresMenuItem;
		private static bool _disableSound;
		private System.Windows.Forms.MenuItem _aboutMenuItem;
		private System.Windows.Forms.Button _startButton;
		private GamePage _gamePage;
		private ImageCollection _imageCollection;
		private SoundCollection _soundCollection;
		private HighScoreControl _easyHighScore;
		private System.Drawing.Bitmap _background;

		public Concentration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set the current states of the disable sounds and hide scores menu items
			_disableSoundsMenuItem.Checked = 
				Registry.GetInt(Registry.RootKey.LocalMachine, Constants.RegInfo.RegistryPath, Constants.RegInfo.DisableSoundRegistryValueName) == 0? false : true;
			// Sound playback reads this static copy through DisableSound, so it has to track the
			// menu check mark whenever that changes.
			_disableSound = _disableSoundsMenuItem.Checked;
			
			// Any nonzero registry value counts as hidden, so a missing value (read as 0) shows
			// the scores.
			_hideScoresMenuItem.Checked =
				Registry.GetInt(Registry.RootKey.LocalMachine, Constants.RegInfo.RegistryPath, Constants.RegInfo.HideScoresRegistryValueName) == 0? false : true;
			
			_imageCollection = new ImageCollection();
			_soundCollection = new SoundCollection();
			// The title bitmap must be loaded before the form first paints, because
			// OnPaintBackground draws it with no null check.
			_background = _imageCollection.GetImage(ImageCollection.Image.Title);

			// -------------------------------
			// Create the easy high score area
			// -------------------------------
			_easyHighScore = new HighScoreControl("High Scores", "HighScores.dat", "HighScores.bak");
			// The high score panel is placed over the title picture, above the Start button.
			_easyHighScore.Location = new Point(59, 105);
			_easyHighScore.Size = new Size(122, 85);
			this.Controls.Add(_easyHighScore);
			ShowDifficultyHighScore();

			// ---------------
			// Create the game page
			// ---------------

			_gamePage = new GamePage(this, _easyHighScore, _imageCollection, _soundCollection);
			_gamePage.Location = new Point(0, 0);
			// The client area is the handheld's screen; the extra 80 pixels of height leave room
			// for the timer and score row above the picture.
			_gamePage.ClientSize = new Size(Constants.GameInfo.PictureWidth, Constants.GameInfo.PictureHeight + 80);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The game page is only hidden between games, so it goes with this window.
			if(disposing)
			{
				_gamePage.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Concentration));
			this._mainMenu = new System.Windows.Forms.MainMenu();
			this._optionsMenuItem = new System.Windows.Forms.MenuItem();
			this._resetScoreMenuItem = new System.Windows.Forms.MenuItem();
			this._hideScoresMenuItem = new System.Windows.Forms.MenuItem();
			this._disableSoundsMenuItem = new System.Windows.Forms.MenuItem();
			this._exitMenuItem = new System.Windows.Forms.MenuItem();
			this._helpMenuItem = new System.Windows.Forms.MenuItem();
			this._instructionsMenuItem = new System.Windows.Forms.MenuItem();
			this._aboutMenuItem = new System.Windows.Forms.MenuItem();
			this._startButton = new System.Windows.Forms.Button();
			// 
			// _mainMenu
			// 
			this._mainMenu.MenuItems.Add(this._optionsMenuItem);
			this._mainMenu.MenuItems.Add(this._helpMenuItem);
			// 
			// _optionsMenuItem
			// 
			this._optionsMenuItem.MenuItems.Add(this._resetScoreMenuItem);
			this._optionsMenuItem.MenuItems.Add(this._hideScoresMenuItem);
			this._optionsMenuItem.MenuItems.Add(this._disableSoundsMenuItem);
			this._optionsMenuItem.MenuItems.Add(this._exitMenuItem);
			this._optionsMenuItem.Text = "Options";
			// 
			// _resetScoreMenuItem
			// 
			this._resetScoreMenuItem.Text = "R&eset high scores";
			this._resetScoreMenuItem.Click += new System.EventHandler(this._resetScoreMenuItem_Click);
			// 
			// _hideScoresMenuItem
			// 
			this._hideScoresMenuItem.Text = "&Hide high scores";
			this._hideScoresMenuItem.Click += new System.EventHandler(this._hideScoresMenuItem_Click);
			// 
			// _disableSoundsMenuItem
			// 
			this._disableSoundsMenuItem.Text = "&Disable sounds";
			this._disableSoundsMenuItem.Click += new System.EventHandler(this._disableSoundsMenuItem_Click);
			// 
			// _exitMenuItem
			// 
			this._exitMenuItem.Text = "&Exit";
			this._exitMenuItem.Click += new System.EventHandler(this._exitMenuItem_Click);
			// 
			// _helpMenuItem
			// 
			this._helpMenuItem.MenuItems.Add(this._instructionsMenuItem);
			this._helpMenuItem.MenuItems.Add(this._aboutMenuItem);
			this._helpMenuItem.Text = "Help";
			// 
			// _instructionsMenuItem
			// 
			this._instructionsMenuItem.Text = "&Instructions";
			this._instructionsMenuItem.Click += new System.EventHandler(this._instructionsMenuItem_Click);
			// 
			// _aboutMenuItem
			// 
			this._aboutMenuItem.Text = "&About";
			this._aboutMenuItem.Click += new System.EventHandler(this._aboutMenuItem_Click);
			// 
			// _startButton
			// 
			this._startButton.Location = new System.Drawing.Point(80, 208);
			this._startButton.Text = "Start";
			this._startButton.Click += new System.EventHandler(this._startButton_Click);
			// 
			// Concentration
			// 
			this.Controls.Add(this._startButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this._mainMenu;
			this.Text = "Concentration";
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new Concentration());
		}

		#region Code to handle options and help menu

		/// <summary>
		/// Show/Hide high scores
		/// </summary>
		private void _hideScoresMenuItem_Click(object sender, System.EventArgs e)
		{
			// Only the check mark and the stored value change here; visibility follows in
			// ShowDifficultyHighScore.
			_hideScoresMenuItem.Checked = !_hideScoresMenuItem.Checked;

			// Write out the new hide score registry value
			Registry.SetInt(Registry.RootKey.LocalMachine,
				Constants.RegInfo.RegistryPath, Constants.RegInfo.HideScoresRegistryValueName,
				_hideScoresMenuItem.Checked? 1 : 0);

			// Show/Hide the difficulty high score control
			ShowDifficultyHighScore();
		}

		/// <summary>
		/// Returns whether or not the sounds should be disabled.
		/// </summary>
		static public bool DisableSound
		{
			get{return _disableSound;}
		}

		/// <summary>
		/// Exit the game
		/// </summary>
		private void _exitMenuItem_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Show the instructions
		/// </summary>
		private void _instructionsMenuItem_Click(object sender, System.EventArgs e)
		{
			InstructionsDialog instructionsDialog;

			instructionsDialog = new InstructionsDialog(this);
			instructionsDialog.Show();
		}

		/// <summary>
		/// Show the about text.
		/// </summary>
		private void _aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			string strAbout;

			strAbout  = @"Pocket Concentration";
			strAbout += "\r\n\r\n";
			strAbout += @"Created by Selvivex for Northwind Mobile";
			strAbout += "\r\n\r\n";
			strAbout += @"http://www.selvivex.example";
			strAbout += "\r\n";
			strAbout += @"http://www.northwindmobile.example";

			// The text is shown in a plain message box rather than a dialog of its own.
			MessageBox.Show(strAbout, "About");
		}
		#endregion

		/// <summary>
		/// Start the game
		/// </summary>
		private void _startButton_Click(object sender, System.EventArgs e)
		{
			// StartGame resets the timer and tiles before the page is shown, so the player never
			// sees the previous game's board.
			_gamePage.StartGame();
			_gamePage.Show();
			// The page's OnLoad hides this window only the first time the page is shown.
			Hide();
		}
		
		/// <summary>
		/// Toggle the disable sounds flag and save it.
		/// </summary>
		private void _disableSoundsMenuItem_Click(object sender, System.EventArgs e)
		{
			// The menu check mark is the source of truth; the static flag and the registry are
			// both copied from it.
			_disableSoundsMenuItem.Checked = !_disableSoundsMenuItem.Checked;
			_disableSound = _disableSoundsMenuItem.Checked;

			// Write out the new disable sound flag to the registry
			Registry.SetInt(Registry.RootKey.LocalMachine,
				Constants.RegInfo.RegistryPath, Constants.RegInfo.DisableSoundRegistryValueName, 
				_disableSoundsMenuItem.Checked ? 1 : 0);
		}

		/// <summary>
		/// Reset the high score name and score.
		/// </summary>
		private void _resetScoreMenuItem_Click(object sender, System.EventArgs e)
		{
			// Only the one high score table exists, so resetting it clears every stored score.
			_easyHighScore.Reset();
		}

		/// <summary>
		/// Show the high score and best times area.
		/// </summary>
		private void ShowDifficultyHighScore() 
		{
			// Show the correct category high scores
			_easyHighScore.Visible = !_hideScoresMenuItem.Checked;
		}

		/// <summary>
		/// Draw the background image for this page.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			// Drawn at the origin with no scaling, so the title image should match the form size.
			e.Graphics.DrawImage(_background, 0, 0);
		}
	}
}
