/*
 * Provides a borderless dialog with text fields for the current password, a new password and a
 * repeat of the new password, confirmed or dismissed by two buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorviRex
{
	/// <summary>
	/// Summary description for PasswordForm.
	/// </summary>
	public class PasswordForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NewPasswordLabel;
		private System.Windows.Forms.TextBox NewPasswordTextBox;
		private System.Windows.Forms.Label RepeatPasswordLabel;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.Button OKFormButton;
		private System.Windows.Forms.TextBox RepeatPasswordTextBox;
		private System.Windows.Forms.TextBox PasswordTextBox;
		private System.Windows.Forms.Label HeadingLabel;
		private System.Windows.Forms.Button CancelFormButton;
		/// <summary>
		/// Opened under the current user's application sub key, and created if missing, as soon as
		/// the form is constructed.
		/// </summary>
		Microsoft.Win32.RegistryKey MyRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Config.ApplicationSubKey);

		public PasswordForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PasswordForm));
			this.CancelFormButton = new System.Windows.Forms.Button();
			this.HeadingLabel = new System.Windows.Forms.Label();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
			this.RepeatPasswordTextBox = new System.Windows.Forms.TextBox();
			this.OKFormButton = new System.Windows.Forms.Button();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.RepeatPasswordLabel = new System.Windows.Forms.Label();
			this.NewPasswordTextBox = new System.Windows.Forms.TextBox();
			this.NewPasswordLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// CancelFormButton
			// 
			this.CancelFormButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelFormButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelFormButton.Location = new System.Drawing.Point(240, 168);
			this.CancelFormButton.Name = "CancelFormButton";
			this.CancelFormButton.Size = new System.Drawing.Size(56, 20);
			this.CancelFormButton.TabIndex = 1;
			this.CancelFormButton.Text = "&Cancel ";
			this.CancelFormButton.Click += new System.EventHandler(this.CancelFormButtonClick);
			// 
			// HeadingLabel
			// 
			this.HeadingLabel.BackColor = System.Drawing.Color.Transparent;
			this.HeadingLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this.HeadingLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.HeadingLabel.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.HeadingLabel.ForeColor = System.Drawing.Color.White;
			this.HeadingLabel.Location = new System.Drawing.Point(8, 12);
			this.HeadingLabel.Name = "HeadingLabel";
			this.HeadingLabel.Size = new System.Drawing.Size(120, 24);
			this.HeadingLabel.TabIndex = 19;
			this.HeadingLabel.Text = "Password";
			// 
			// PasswordTextBox
			// 
			this.PasswordTextBox.Location = new System.Drawing.Point(152, 56);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new System.Drawing.Size(144, 20);
			this.PasswordTextBox.TabIndex = 20;
			this.PasswordTextBox.Text = "";
			// 
			// RepeatPasswordTextBox
			// 
			this.RepeatPasswordTextBox.Location = new System.Drawing.Point(152, 120);
			this.RepeatPasswordTextBox.Name = "RepeatPasswordTextBox";
			this.RepeatPasswordTextBox.Size = new System.Drawing.Size(144, 20);
			this.RepeatPasswordTextBox.TabIndex = 22;
			this.RepeatPasswordTextBox.Text = "";
			// 
			// OKFormButton
			// 
			this.OKFormButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKFormButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKFormButton.Location = new System.Drawing.Point(152, 168);
			this.OKFormButton.Name = "OKFormButton";
			this.OKFormButton.Size = new System.Drawing.Size(56, 20);
			this.OKFormButton.TabIndex = 17;
			this.OKFormButton.Text = "&OK ";
			this.OKFormButton.Click += new System.EventHandler(this.OKFormButtonClick);
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.BackColor = System.Drawing.Color.Transparent;
			this.PasswordLabel.Location = new System.Drawing.Point(24, 56);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(100, 24);
			this.PasswordLabel.TabIndex = 23;
			this.PasswordLabel.Text = "Password";
			this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RepeatPasswordLabel
			// 
			this.RepeatPasswordLabel.BackColor = System.Drawing.Color.Transparent;
			this.RepeatPasswordLabel.Location = new System.Drawing.Point(24, 120);
			this.RepeatPasswordLabel.Name = "RepeatPasswordLabel";
			this.RepeatPasswordLabel.Size = new System.Drawing.Size(120, 24);
			this.RepeatPasswordLabel.TabIndex = 25;
			this.RepeatPasswordLabel.Text = "Repeat new password";
			this.RepeatPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NewPasswordTextBox
			// 
			this.NewPasswordTextBox.Location = new System.Drawing.Point(152, 96);
			this.NewPasswordTextBox.Name = "NewPasswordTextBox";
			this.NewPasswordTextBox.Size = new System.Drawing.Size(144, 20);
			this.NewPasswordTextBox.TabIndex = 21;
			this.NewPasswordTextBox.Text = "";
			// 
			// NewPasswordLabel
			// 
			this.NewPasswordLabel.BackColor = System.Drawing.Color.Transparent;
			this.NewPasswordLabel.Location = new System.Drawing.Point(24, 96);
			this.NewPasswordLabel.Name = "NewPasswordLabel";
			this.NewPasswordLabel.Size = new System.Drawing.Size(100, 24);
			this.NewPasswordLabel.TabIndex = 24;
			this.NewPasswordLabel.Text = "New password";
			this.NewPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PasswordForm
			// 
			this.AcceptButton = this.OKFormButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.CancelFormButton;
			this.ClientSize = new System.Drawing.Size(313, 198);
			this.Controls.Add(this.RepeatPasswordLabel);
			this.Controls.Add(this.NewPasswordLabel);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.RepeatPasswordTextBox);
			this.Controls.Add(this.NewPasswordTextBox);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.HeadingLabel);
			this.Controls.Add(this.OKFormButton);
			this.Controls.Add(this.CancelFormButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NorviRex: Timer";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// OK and Cancel are the form's AcceptButton and CancelButton and carry DialogResult
		/// values, so Enter or Esc ends the dialog with that result. Each click handler only hides
		/// the form.
		/// </summary>
		private void CancelFormButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		private void OKFormButtonClick(object sender, System.EventArgs e)
		{
			this.Hide();
		}
	}
}
