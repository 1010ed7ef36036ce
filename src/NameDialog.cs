/*
 * Asks the player for a name for the high score list and shows an optional message above the
 * field. The text box starts with the default name and is capped at the high score name length. It
 * raises the soft input panel while focused and closes the dialog on Enter, after which the caller
 * reads the trimmed Name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;


namespace Selvivex.Concentration
{
	/// <summary>
	/// Summary description for NameDialog.
	/// </summary>
	public class NameDialog : Form
	{
        private const string DefaultName = "Anonymous";

		private Label _nameLabel;
		private MainMenu mainMenu1;
		private TextBox _nameTextBox;
		private Label _highScoreLabel;
		private Microsoft.WindowsCE.Forms.InputPanel _inputPanel;

		public NameDialog()
		{
			InitializeComponent();
			_inputPanel = new InputPanel();
		}

        /// <summary>
        /// This property is write-only; the text set here shows in the upper label.
        /// </summary>
        public string Message
        {
            set
            {
                _highScoreLabel.Text = value;
            }
        }

        /// <summary>
        /// Trimmed, so surrounding spaces never reach the score table. MaxLength keeps it to
        /// MaxHighScoreNameLength characters.
        /// </summary>
        public string Name
        {
            get
            {
                return _nameTextBox.Text.Trim();
            }
        }

		#region CE Dispose/initialize

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			_nameLabel.Dispose();
			_nameTextBox.Dispose();
			_highScoreLabel.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._nameLabel = new System.Windows.Forms.Label();
			this._nameTextBox = new System.Windows.Forms.TextBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this._highScoreLabel = new System.Windows.Forms.Label();
			// 
			// _nameLabel
			// 
			this._nameLabel.Location = new System.Drawing.Point(32, 112);
			this._nameLabel.Size = new System.Drawing.Size(136, 20);
			this._nameLabel.Text = "Name (10 chars max): ";
			// 
			// _nameTextBox
			// 
			this._nameTextBox.Location = new System.Drawing.Point(32, 128);
			this._nameTextBox.MaxLength = HighScoreControl.MaxHighScoreNameLength;
			this._nameTextBox.Text = NameDialog.DefaultName;
			this._nameTextBox.KeyDown += new KeyEventHandler(_nameTextBox_KeyDown);
			this._nameTextBox.GotFocus += new EventHandler(_nameTextBox_GotFocus);
			this._nameTextBox.LostFocus += new EventHandler(_nameTextBox_LostFocus);
			// 
			// _highScoreLabel
			// 
			this._highScoreLabel.Location = new System.Drawing.Point(32, 24);
			this._highScoreLabel.Size = new System.Drawing.Size(192, 88);
			// 
			// NameDialog
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.ClientSize = new System.Drawing.Size(238, 268);
			this.Controls.Add(this._highScoreLabel);
			this.Controls.Add(this._nameTextBox);
			this.Controls.Add(this._nameLabel);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Please Enter Your Name";
		}

		#endregion
		private void _nameTextBox_GotFocus(object sender, EventArgs e)
		{
			_inputPanel.Enabled = true;
			base.OnGotFocus (e);
            // Selecting the default text lets the first keystroke replace it instead of appending
            // to it.
            if (_nameTextBox.Text == DefaultName)
            {
                _nameTextBox.SelectAll();
            }
		}

		private void _nameTextBox_LostFocus(object sender, EventArgs e)
		{
			_inputPanel.Enabled = false;
			base.OnLostFocus (e);
            // A blank or all-space entry falls back to the default, so "   " becomes "Anonymous".
            if (_nameTextBox.Text.Trim().Length == 0)
            {
                _nameTextBox.Text = DefaultName;
            }
		}

		private void _nameTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this.Close();
			}
		}
	}
}
