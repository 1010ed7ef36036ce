/*
 * Collects a registration code in a single text box limited to 20 characters. It raises the soft
 * input panel while the box has focus and closes on Enter. The code is read back upper-cased with
 * the invariant culture and trimmed, so " ab12 " comes back as "AB12".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Microsoft.WindowsCE.Forms;


namespace Selvivex.Concentration
{
	/// <summary>
	/// Summary description for RegisterDialog.
	/// </summary>
	public class RegisterDialog : Form
	{
		private MainMenu mainMenu1;
		private TextBox _registrationCodeTextBox;
		private Label _registerLabel;
		private Microsoft.WindowsCE.Forms.InputPanel _inputPanel;
		private Form _parent;

		public RegisterDialog(Form parent)
		{
			InitializeComponent();
			_parent = parent;
			_inputPanel = new InputPanel();
		}

		public string RegistrationCode
		{
			get
			{
				return _registrationCodeTextBox.Text.ToUpper(CultureInfo.InvariantCulture).Trim();
			}
		}

		#region Dispose/Init

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			_registerLabel.Dispose();
			_registrationCodeTextBox.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._registerLabel = new System.Windows.Forms.Label();
			this._registrationCodeTextBox = new System.Windows.Forms.TextBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			// 
			// _registerLabel
			// 
			this._registerLabel.Location = new System.Drawing.Point(24, 40);
			this._registerLabel.Size = new System.Drawing.Size(192, 16);
			this._registerLabel.Text = "Enter your registration code:";
			// 
			// _registrationCodeTextBox
			// 
			this._registrationCodeTextBox.Location = new System.Drawing.Point(24, 56);
			this._registrationCodeTextBox.MaxLength = 20;
			this._registrationCodeTextBox.Size = new System.Drawing.Size(160, 22);
			this._registrationCodeTextBox.Text = "";
			this._registrationCodeTextBox.KeyDown += new KeyEventHandler(_registrationCodeTextBox_KeyDown);
			this._registrationCodeTextBox.LostFocus += new EventHandler(_registrationCodeTextBox_LostFocus);
			this._registrationCodeTextBox.GotFocus += new EventHandler(_registrationCodeTextBox_GotFocus);
			// 
			// RegisterDialog
			// 
			this.ClientSize = new System.Drawing.Size(238, 268);
			this.Controls.Add(this._registerLabel);
			this.Controls.Add(this._registrationCodeTextBox);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Please Enter Your Registration Code";
		}

		#endregion

		#region Events
		private void _registrationCodeTextBox_GotFocus(object sender, EventArgs e)
		{
			// The soft keyboard stays up only while the code box has focus; LostFocus hides it
			// again.
			_inputPanel.Enabled = true;
			base.OnGotFocus (e);
		}

		private void _registrationCodeTextBox_LostFocus(object sender, EventArgs e)
		{
			_inputPanel.Enabled = false;
			base.OnLostFocus (e);
		}

		private void _registrationCodeTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter closes the dialog, after which the caller can read the code through
			// RegistrationCode.
			if (e.KeyCode == Keys.Enter)
			{
				this.Close();
			}
		}

		#endregion
	}
}
