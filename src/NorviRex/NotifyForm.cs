/*
 * Shows a small, always-on-top notification window with a reason text. The window opens centered
 * on screen; after a delay read from the settings, it moves once to the bottom-right corner of the
 * primary screen's working area and takes the stored opacity.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorviRex
{
	/// <summary>
	/// Summary description for NotifyForm.
	/// </summary>
	public class NotifyForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Label ShutdownLabel;
		private System.Windows.Forms.Label ReasonLabel;
		private System.Windows.Forms.Timer MoveTimer;
		private System.Windows.Forms.Label StatusTitleLabel;

		public NotifyForm(string Reason)
		{
			InitializeComponent();
			this.ReasonLabel.Text = Reason;
			// Replaces the designer's fixed 10000 ms interval with the stored delay. The timer is
			// already enabled, so the delay starts counting from construction.
			this.MoveTimer.Interval = Config.NotifyFormMoveDelay;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NotifyForm));
			this.ShutdownLabel = new System.Windows.Forms.Label();
			this.StatusTitleLabel = new System.Windows.Forms.Label();
			this.MoveTimer = new System.Windows.Forms.Timer(this.components);
			this.ReasonLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ShutdownLabel
			// 
			this.ShutdownLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.ShutdownLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.ShutdownLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			this.ShutdownLabel.Location = new System.Drawing.Point(0, 0);
			this.ShutdownLabel.Name = "ShutdownLabel";
			this.ShutdownLabel.Size = new System.Drawing.Size(232, 15);
			this.ShutdownLabel.TabIndex = 1;
			this.ShutdownLabel.Text = "shutdown info";
			// 
			// StatusTitleLabel
			// 
			this.StatusTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.StatusTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.StatusTitleLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			this.StatusTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.StatusTitleLabel.Name = "StatusTitleLabel";
			this.StatusTitleLabel.Size = new System.Drawing.Size(16, 15);
			this.StatusTitleLabel.TabIndex = 2;
			this.StatusTitleLabel.Text = "Status:";
			// 
			// MoveTimer
			// 
			this.MoveTimer.Enabled = true;
			this.MoveTimer.Interval = 10000;
			this.MoveTimer.Tick += new System.EventHandler(this.MoveTimerTick);
			// 
			// ReasonLabel
			// 
			this.ReasonLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ReasonLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			this.ReasonLabel.Location = new System.Drawing.Point(8, 16);
			this.ReasonLabel.Name = "ReasonLabel";
			this.ReasonLabel.Size = new System.Drawing.Size(224, 48);
			this.ReasonLabel.TabIndex = 0;
			this.ReasonLabel.Text = "shutdown reason";
			// 
			// NotifyForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(234, 69);
			this.ControlBox = false;
			this.Controls.Add(this.StatusTitleLabel);
			this.Controls.Add(this.ShutdownLabel);
			this.Controls.Add(this.ReasonLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NotifyForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NorviRex Notification";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion

		private void MoveTimerTick(object sender, System.EventArgs e)
		{
			// Disabled first so that the move happens only once.
			MoveTimer.Enabled = false;
			this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width;
			this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height;
			this.Opacity = Config.NotifyFormOpacity;
		}
	}
}
