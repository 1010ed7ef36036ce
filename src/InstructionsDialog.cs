/*
 * Shows the game's fixed instructions in a read-only text box that scrolls vertically. It trades
 * places with its parent form: the parent is hidden when this dialog loads and shown again as this
 * dialog starts to close.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;


namespace Selvivex.Concentration
{
	/// <summary>
	/// Summary description for InstructionsDialog.
	/// </summary>
	public class InstructionsDialog : Form
	{
		private TextBox _instructionsTextBox;
		private Form _parent;

		public InstructionsDialog(Form parent)
		{
			InitializeComponent();
			_parent = parent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			// Lines are joined with \r\n because a multiline TextBox breaks lines on a carriage
			// return plus line feed.
			_instructionsTextBox.Text = "Summary:\r\n";
			_instructionsTextBox.Text += "Pocket Concentration is a twist on the classic game of Concentration.\r\n\r\n";
			_instructionsTextBox.Text += "In Pocket Concentration, you race against the clock to match tiles to uncover the hidden image underneath.\r\n\r\n";
			_instructionsTextBox.Text += "You are rewarded by clearing the board w/ as few guesses as possible and also by finishing as fast as possible.\r\n\r\n";
			_instructionsTextBox.Text += "How To Play:\r\n";
			_instructionsTextBox.Text += "Simply tap a tile to reveal the image underneath.  Tap a second tile to reveal a second image. If the images match, ";
			_instructionsTextBox.Text += "both tiles are removed and parts of the hidden image underneath are revealed. If the tiles do not match, both will ";
			_instructionsTextBox.Text += "be covered back up.\r\n\r\n";
			_instructionsTextBox.Text += "Scoring:\r\n";
			_instructionsTextBox.Text += "For every correctly matched pair of tiles, you gain 100 points.\r\n\r\n";
			_instructionsTextBox.Text += "For every mis-matched pair of tiles, you lose 10 points.\r\n\r\n";
			_instructionsTextBox.Text += "After the board is completely cleared, you earn a time bonus depending on the amount of time you have left.  The maximum time bonus is 500 points.";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this._instructionsTextBox = new TextBox();
			// 
			// _instructionsTextBox
			// 
			this._instructionsTextBox.Font = new Font("Courier New", 9.75F, FontStyle.Regular);
			this._instructionsTextBox.Multiline = true;
			this._instructionsTextBox.ReadOnly = true;
			this._instructionsTextBox.ScrollBars = ScrollBars.Vertical;
			this._instructionsTextBox.Size = new Size(240, 294);
			this._instructionsTextBox.Text = "";
			// 
			// InstructionsDialog
			// 
			this.ClientSize = new Size(234, 288);
			this.Controls.Add(this._instructionsTextBox);
			this.Text = "Instructions";
		}

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			// The parent given to the constructor is used here without a check, so it must not be
			// null.
			_parent.Hide();
			base.OnLoad (e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The parent is shown before the base handler raises Closing. It reappears even if a
			// Closing handler then cancels the close.
			_parent.Show();
			base.OnClosing (e);
		}

		#endregion
	}
}
