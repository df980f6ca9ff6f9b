/*
 * Edits timer, notification and administrator settings. The constructor hides tabs according to
 * Config flags and copies Config values into the checkboxes. It then replays values stored under
 * the application's registry subkey through TimerOption to choose the timer mode, time and repeat
 * flag. Control handlers keep TimerDescription in step: choosing "at" or "in" rebuilds the text,
 * and RepeatCheckBoxCheckedChanged then adds or strips the repeat suffix. The save button writes
 * the mode and checkbox states back to Config, while OK only hides the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace NorviRex
{
	public class OptionsForm : Form
	{
		/// <summary>
		/// The suffix is stripped before it is re-added, so it never appears twice.
		/// </summary>
		const string RepeatDescription = " (repeat)";
		Label TimerDescriptionLabel;
		Label AdminDescriptionLabel;
		public DateTimePicker WhenTime;
		public CheckBox RepeatCheckBox;
		NumericUpDown InMinutesUpDown;
		CheckBox OptionsButtonCheckBox;
		Label InMinutesLabel;
		public RadioButton NowRadioButton;
		CheckBox LockedCheckBox;
		CheckBox OptionsTimerCheckBox;
		GroupBox ShowGroupBox;
		Label TimerHeaderLabel;
		Button SaveOptionsButton;
		TabPage NotificationTabPage;
		Button OKFormButton;
		TabPage AdministratorTabPage;
		public RadioButton InRadioButton;
		TabPage TimerTabPage;
		CheckBox NotificationWindowCheckBox;
		Label NotificationDescriptionLabel;
		Label NotificationHeaderLabel;
		CheckBox OptionsNotificationCheckBox;
		public RadioButton AtRadioButton;
		TabControl OptionsTabControl;
		CheckBox OptionsAdministratorCheckBox;
		Label AdminHeaderLabel;
		
		/// <summary>
		/// Text summary of the current choice, for example "in 5 mins (repeat)".
		/// </summary>
		public string TimerDescription = "now";
		public double InMilliseconds
		{
			// Converts the spinner's minutes to milliseconds, for example 5 → 5 × 60 × 1000 =
			// 300000.
			get { return (double)(InMinutesUpDown.Value * 60M * 1000M); }
			// NumericUpDown throws if the result falls outside 0–120 minutes. Setting the value
			// also fires ValueChanged, which selects "in".
			set { InMinutesUpDown.Value = (decimal)(value / 1000.0 / 60.0); }
		}
		
		/// <summary>
		/// Applies one registry name/value pair, matching the name case-insensitively. Any
		/// unrecognised name selects "now".
		/// </summary>
		void TimerOption(string OptionName, string OptionValue)
		{
			switch (OptionName.ToLower())
			{
				case "repeat" :
					// Any value other than "true", compared case-insensitively, unchecks the box.
					RepeatCheckBox.Checked = (string.Compare(OptionValue, "true", true) == 0);
					break;
				
				case "attime" :
					try
					{
						// Assigning the value fires WhenTimeValueChanged. If parsing fails or the
						// value is out of range, the catch falls back to "now".
						WhenTime.Value = Convert.ToDateTime(OptionValue);
						AtRadioButton.Checked = true;
					}
					catch
					{
						WhenTime.Value = DateTime.Now;
						NowRadioButton.Checked = true;
					}
					break;
				
				case "timermode" :
					// A value matching none of the three modes leaves the current selection
					// unchanged.
					if (string.Compare(OptionValue, "now", true) == 0) NowRadioButton.Checked = true;
					if (string.Compare(OptionValue, "at", true) == 0) AtRadioButton.Checked = true;
					if (string.Compare(OptionValue, "in", true) == 0) InRadioButton.Checked = true;
					break;
				
				default :
					NowRadioButton.Checked = true; break;
			}
		}
		
		public OptionsForm()
		{
			InitializeComponent();
			// This assignment fires WhenTimeValueChanged, which checks "at". The next line
			// restores "now", which also disables Repeat.
			WhenTime.Value = DateTime.Now;
			NowRadioButton.Checked = true;
			if (!Config.OptionsAdministratorTab) OptionsTabControl.TabPages.Remove(AdministratorTabPage);
			if (!Config.OptionsNotificationTab) OptionsTabControl.TabPages.Remove(NotificationTabPage);
			if (!Config.OptionsTimerTab) OptionsTabControl.TabPages.Remove(TimerTabPage);
			LockedCheckBox.Checked = Config.Locked;
			OptionsButtonCheckBox.Checked = Config.MainOptionsButton;
			OptionsAdministratorCheckBox.Checked = Config.OptionsAdministratorTab;
			OptionsNotificationCheckBox.Checked = Config.OptionsNotificationTab;
			OptionsTimerCheckBox.Checked = Config.OptionsTimerTab;
			
			// CreateSubKey opens the key, or creates it if it is absent.
			RegistryKey MyRegKey = Registry.CurrentUser.CreateSubKey(Config.ApplicationSubKey);
			if (MyRegKey != null)
			{
				// Values arrive in registry order, so an unrecognised name read later can reset
				// the mode to "now". TimerMode is therefore re-applied after the loop.
				foreach (string MyVal in MyRegKey.GetValueNames()) TimerOption(MyVal, MyRegKey.GetValue(MyVal).ToString());
				if (MyRegKey.GetValue("TimerMode") != null) TimerOption("TimerMode", MyRegKey.GetValue("TimerMode").ToString());
				// Repeat too, as a name read after it may have selected "now", which clears it.
				if (!NowRadioButton.Checked && MyRegKey.GetValue("Repeat") != null) TimerOption("Repeat", MyRegKey.GetValue("Repeat").ToString());
				MyRegKey.Close();
			}
		}
		
		RegistryKey MyRegKey = Registry.CurrentUser.CreateSubKey(Config.ApplicationSubKey);
		
		void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionsForm));
			this.AdminHeaderLabel = new System.Windows.Forms.Label();
			this.OptionsAdministratorCheckBox = new System.Windows.Forms.CheckBox();
			this.OptionsTabControl = new System.Windows.Forms.TabControl();
			this.AtRadioButton = new System.Windows.Forms.RadioButton();
			this.OptionsNotificationCheckBox = new System.Windows.Forms.CheckBox();
			this.NotificationHeaderLabel = new System.Windows.Forms.Label();
			this.NotificationDescriptionLabel = new System.Windows.Forms.Label();
			this.NotificationWindowCheckBox = new System.Windows.Forms.CheckBox();
			this.TimerTabPage = new System.Windows.Forms.TabPage();
			this.InRadioButton = new System.Windows.Forms.RadioButton();
			this.AdministratorTabPage = new System.Windows.Forms.TabPage();
			this.OKFormButton = new System.Windows.Forms.Button();
			this.NotificationTabPage = new System.Windows.Forms.TabPage();
			this.SaveOptionsButton = new System.Windows.Forms.Button();
			this.TimerHeaderLabel = new System.Windows.Forms.Label();
			this.ShowGroupBox = new System.Windows.Forms.GroupBox();
			this.OptionsTimerCheckBox = new System.Windows.Forms.CheckBox();
			this.LockedCheckBox = new System.Windows.Forms.CheckBox();
			this.NowRadioButton = new System.Windows.Forms.RadioButton();
			this.InMinutesLabel = new System.Windows.Forms.Label();
			this.OptionsButtonCheckBox = new System.Windows.Forms.CheckBox();
			this.InMinutesUpDown = new System.Windows.Forms.NumericUpDown();
			this.RepeatCheckBox = new System.Windows.Forms.CheckBox();
			this.WhenTime = new System.Windows.Forms.DateTimePicker();
			this.AdminDescriptionLabel = new System.Windows.Forms.Label();
			this.TimerDescriptionLabel = new System.Windows.Forms.Label();
			this.OptionsTabControl.SuspendLayout();
			this.TimerTabPage.SuspendLayout();
			this.AdministratorTabPage.SuspendLayout();
			this.NotificationTabPage.SuspendLayout();
			this.ShowGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InMinutesUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// AdminHeaderLabel
			// 
			this.AdminHeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.AdminHeaderLabel.BackColor = System.Drawing.SystemColors.Control;
			this.AdminHeaderLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AdminHeaderLabel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.AdminHeaderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AdminHeaderLabel.Location = new System.Drawing.Point(9, 8);
			this.AdminHeaderLabel.Name = "AdminHeaderLabel";
			this.AdminHeaderLabel.Size = new System.Drawing.Size(298, 33);
			this.AdminHeaderLabel.TabIndex = 27;
			this.AdminHeaderLabel.Text = "Determine level of user interaction and control";
			// 
			// OptionsAdministratorCheckBox
			// 
			this.OptionsAdministratorCheckBox.Checked = true;
			this.OptionsAdministratorCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.OptionsAdministratorCheckBox.Location = new System.Drawing.Point(8, 64);
			this.OptionsAdministratorCheckBox.Name = "OptionsAdministratorCheckBox";
			this.OptionsAdministratorCheckBox.Size = new System.Drawing.Size(184, 24);
			this.OptionsAdministratorCheckBox.TabIndex = 3;
			this.OptionsAdministratorCheckBox.Text = "Options -> Administrator tab";
			// 
			// OptionsTabControl
			// 
			this.OptionsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.OptionsTabControl.Controls.Add(this.TimerTabPage);
			this.OptionsTabControl.Controls.Add(this.AdministratorTabPage);
			this.OptionsTabControl.Controls.Add(this.NotificationTabPage);
			this.OptionsTabControl.HotTrack = true;
			this.OptionsTabControl.Location = new System.Drawing.Point(8, 8);
			this.OptionsTabControl.Name = "OptionsTabControl";
			this.OptionsTabControl.SelectedIndex = 0;
			this.OptionsTabControl.Size = new System.Drawing.Size(324, 262);
			this.OptionsTabControl.TabIndex = 24;
			// 
			// AtRadioButton
			// 
			this.AtRadioButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.AtRadioButton.BackColor = System.Drawing.Color.Transparent;
			this.AtRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AtRadioButton.Location = new System.Drawing.Point(16, 112);
			this.AtRadioButton.Name = "AtRadioButton";
			this.AtRadioButton.Size = new System.Drawing.Size(40, 20);
			this.AtRadioButton.TabIndex = 12;
			this.AtRadioButton.Text = "at";
			this.AtRadioButton.CheckedChanged += new System.EventHandler(this.AtRadioButtonCheckedChanged);
			// 
			// OptionsNotificationCheckBox
			// 
			this.OptionsNotificationCheckBox.Checked = true;
			this.OptionsNotificationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.OptionsNotificationCheckBox.Location = new System.Drawing.Point(8, 88);
			this.OptionsNotificationCheckBox.Name = "OptionsNotificationCheckBox";
			this.OptionsNotificationCheckBox.Size = new System.Drawing.Size(160, 24);
			this.OptionsNotificationCheckBox.TabIndex = 4;
			this.OptionsNotificationCheckBox.Text = "Options -> Notification tab";
			// 
			// NotificationHeaderLabel
			// 
			this.NotificationHeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.NotificationHeaderLabel.BackColor = System.Drawing.SystemColors.Control;
			this.NotificationHeaderLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NotificationHeaderLabel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.NotificationHeaderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.NotificationHeaderLabel.Location = new System.Drawing.Point(9, 8);
			this.NotificationHeaderLabel.Name = "NotificationHeaderLabel";
			this.NotificationHeaderLabel.Size = new System.Drawing.Size(298, 33);
			this.NotificationHeaderLabel.TabIndex = 29;
			this.NotificationHeaderLabel.Text = "Control how the notification area and window are used.";
			// 
			// NotificationDescriptionLabel
			// 
			this.NotificationDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.NotificationDescriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.NotificationDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NotificationDescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.NotificationDescriptionLabel.Location = new System.Drawing.Point(17, 40);
			this.NotificationDescriptionLabel.Name = "NotificationDescriptionLabel";
			this.NotificationDescriptionLabel.Size = new System.Drawing.Size(288, 35);
			this.NotificationDescriptionLabel.TabIndex = 30;
			this.NotificationDescriptionLabel.Text = "Both the notification area (normally bottom right on task bar) and a notificatio" +
			"n window can be used.";
			// 
			// NotificationWindowCheckBox
			// 
			this.NotificationWindowCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.NotificationWindowCheckBox.Location = new System.Drawing.Point(16, 104);
			this.NotificationWindowCheckBox.Name = "NotificationWindowCheckBox";
			this.NotificationWindowCheckBox.Size = new System.Drawing.Size(290, 24);
			this.NotificationWindowCheckBox.TabIndex = 0;
			this.NotificationWindowCheckBox.Text = "Show notification window before shutdown";
			// 
			// TimerTabPage
			// 
			this.TimerTabPage.Controls.Add(this.TimerDescriptionLabel);
			this.TimerTabPage.Controls.Add(this.NowRadioButton);
			this.TimerTabPage.Controls.Add(this.AtRadioButton);
			this.TimerTabPage.Controls.Add(this.WhenTime);
			this.TimerTabPage.Controls.Add(this.InRadioButton);
			this.TimerTabPage.Controls.Add(this.RepeatCheckBox);
			this.TimerTabPage.Controls.Add(this.InMinutesUpDown);
			this.TimerTabPage.Controls.Add(this.InMinutesLabel);
			this.TimerTabPage.Controls.Add(this.TimerHeaderLabel);
			this.TimerTabPage.Location = new System.Drawing.Point(4, 21);
			this.TimerTabPage.Name = "TimerTabPage";
			this.TimerTabPage.Size = new System.Drawing.Size(316, 237);
			this.TimerTabPage.TabIndex = 0;
			this.TimerTabPage.Text = "Timer";
			// 
			// InRadioButton
			// 
			this.InRadioButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.InRadioButton.BackColor = System.Drawing.Color.Transparent;
			this.InRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.InRadioButton.Location = new System.Drawing.Point(16, 136);
			this.InRadioButton.Name = "InRadioButton";
			this.InRadioButton.Size = new System.Drawing.Size(40, 19);
			this.InRadioButton.TabIndex = 15;
			this.InRadioButton.Text = "in";
			this.InRadioButton.CheckedChanged += new System.EventHandler(this.InRadioButtonCheckedChanged);
			// 
			// AdministratorTabPage
			// 
			this.AdministratorTabPage.Controls.Add(this.AdminDescriptionLabel);
			this.AdministratorTabPage.Controls.Add(this.AdminHeaderLabel);
			this.AdministratorTabPage.Controls.Add(this.ShowGroupBox);
			this.AdministratorTabPage.Controls.Add(this.LockedCheckBox);
			this.AdministratorTabPage.Location = new System.Drawing.Point(4, 21);
			this.AdministratorTabPage.Name = "AdministratorTabPage";
			this.AdministratorTabPage.Size = new System.Drawing.Size(316, 237);
			this.AdministratorTabPage.TabIndex = 1;
			this.AdministratorTabPage.Text = "Administrator";
			// 
			// OKFormButton
			// 
			this.OKFormButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.OKFormButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKFormButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKFormButton.Font = new System.Drawing.Font("Tahoma", 11F);
			this.OKFormButton.Location = new System.Drawing.Point(276, 290);
			this.OKFormButton.Name = "OKFormButton";
			this.OKFormButton.Size = new System.Drawing.Size(56, 23);
			this.OKFormButton.TabIndex = 17;
			this.OKFormButton.Text = "&OK";
			this.OKFormButton.Click += new System.EventHandler(this.OKFormButtonClick);
			// 
			// NotificationTabPage
			// 
			this.NotificationTabPage.Controls.Add(this.NotificationDescriptionLabel);
			this.NotificationTabPage.Controls.Add(this.NotificationHeaderLabel);
			this.NotificationTabPage.Controls.Add(this.NotificationWindowCheckBox);
			this.NotificationTabPage.Location = new System.Drawing.Point(4, 21);
			this.NotificationTabPage.Name = "NotificationTabPage";
			this.NotificationTabPage.Size = new System.Drawing.Size(316, 237);
			this.NotificationTabPage.TabIndex = 2;
			this.NotificationTabPage.Text = "Notification";
			// 
			// SaveOptionsButton
			// 
			this.SaveOptionsButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.SaveOptionsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SaveOptionsButton.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.SaveOptionsButton.Location = new System.Drawing.Point(8, 290);
			this.SaveOptionsButton.Name = "SaveOptionsButton";
			this.SaveOptionsButton.Size = new System.Drawing.Size(128, 23);
			this.SaveOptionsButton.TabIndex = 25;
			this.SaveOptionsButton.Text = "&Save these settings";
			this.SaveOptionsButton.Click += new System.EventHandler(this.SaveOptionsButtonClick);
			// 
			// TimerHeaderLabel
			// 
			this.TimerHeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.TimerHeaderLabel.BackColor = System.Drawing.SystemColors.Control;
			this.TimerHeaderLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TimerHeaderLabel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.TimerHeaderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TimerHeaderLabel.Location = new System.Drawing.Point(8, 7);
			this.TimerHeaderLabel.Name = "TimerHeaderLabel";
			this.TimerHeaderLabel.Size = new System.Drawing.Size(298, 33);
			this.TimerHeaderLabel.TabIndex = 25;
			this.TimerHeaderLabel.Text = "Perform your shutdown action immediately, at a certain time or after a certain de" +
			"lay.";
			// 
			// ShowGroupBox
			// 
			this.ShowGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ShowGroupBox.Controls.Add(this.OptionsAdministratorCheckBox);
			this.ShowGroupBox.Controls.Add(this.OptionsTimerCheckBox);
			this.ShowGroupBox.Controls.Add(this.OptionsButtonCheckBox);
			this.ShowGroupBox.Controls.Add(this.OptionsNotificationCheckBox);
			this.ShowGroupBox.Location = new System.Drawing.Point(8, 128);
			this.ShowGroupBox.Name = "ShowGroupBox";
			this.ShowGroupBox.Size = new System.Drawing.Size(296, 109);
			this.ShowGroupBox.TabIndex = 5;
			this.ShowGroupBox.TabStop = false;
			this.ShowGroupBox.Text = "Show";
			// 
			// OptionsTimerCheckBox
			// 
			this.OptionsTimerCheckBox.Checked = true;
			this.OptionsTimerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.OptionsTimerCheckBox.Location = new System.Drawing.Point(8, 40);
			this.OptionsTimerCheckBox.Name = "OptionsTimerCheckBox";
			this.OptionsTimerCheckBox.Size = new System.Drawing.Size(136, 24);
			this.OptionsTimerCheckBox.TabIndex = 2;
			this.OptionsTimerCheckBox.Text = "Options -> Timer tab";
			// 
			// LockedCheckBox
			// 
			this.LockedCheckBox.Location = new System.Drawing.Point(16, 104);
			this.LockedCheckBox.Name = "LockedCheckBox";
			this.LockedCheckBox.Size = new System.Drawing.Size(112, 24);
			this.LockedCheckBox.TabIndex = 0;
			this.LockedCheckBox.Text = "Shutdown locked";
			// 
			// NowRadioButton
			// 
			this.NowRadioButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.NowRadioButton.BackColor = System.Drawing.Color.Transparent;
			this.NowRadioButton.Checked = true;
			this.NowRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NowRadioButton.Location = new System.Drawing.Point(16, 88);
			this.NowRadioButton.Name = "NowRadioButton";
			this.NowRadioButton.Size = new System.Drawing.Size(192, 18);
			this.NowRadioButton.TabIndex = 13;
			this.NowRadioButton.TabStop = true;
			this.NowRadioButton.Text = "now  (ie. cancel delay)";
			this.NowRadioButton.CheckedChanged += new System.EventHandler(this.NowRadioButtonCheckedChanged);
			// 
			// InMinutesLabel
			// 
			this.InMinutesLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.InMinutesLabel.BackColor = System.Drawing.Color.Transparent;
			this.InMinutesLabel.Location = new System.Drawing.Point(160, 136);
			this.InMinutesLabel.Name = "InMinutesLabel";
			this.InMinutesLabel.Size = new System.Drawing.Size(48, 13);
			this.InMinutesLabel.TabIndex = 22;
			this.InMinutesLabel.Text = "minutes";
			// 
			// OptionsButtonCheckBox
			// 
			this.OptionsButtonCheckBox.Checked = true;
			this.OptionsButtonCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.OptionsButtonCheckBox.Location = new System.Drawing.Point(8, 16);
			this.OptionsButtonCheckBox.Name = "OptionsButtonCheckBox";
			this.OptionsButtonCheckBox.TabIndex = 1;
			this.OptionsButtonCheckBox.Text = "Options button";
			this.OptionsButtonCheckBox.CheckedChanged += new System.EventHandler(this.OptionsButtonCheckBoxCheckedChanged);
			// 
			// InMinutesUpDown
			// 
			this.InMinutesUpDown.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.InMinutesUpDown.Location = new System.Drawing.Point(56, 136);
			this.InMinutesUpDown.Maximum = new decimal(new int[] {
			120,
			0,
			0,
			0});
			this.InMinutesUpDown.Name = "InMinutesUpDown";
			this.InMinutesUpDown.Size = new System.Drawing.Size(104, 20);
			this.InMinutesUpDown.TabIndex = 23;
			this.InMinutesUpDown.ValueChanged += new System.EventHandler(this.InMinutesUpDownValueChanged);
			// 
			// RepeatCheckBox
			// 
			this.RepeatCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.RepeatCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.RepeatCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RepeatCheckBox.Location = new System.Drawing.Point(216, 112);
			this.RepeatCheckBox.Name = "RepeatCheckBox";
			this.RepeatCheckBox.Size = new System.Drawing.Size(120, 48);
			this.RepeatCheckBox.TabIndex = 20;
			this.RepeatCheckBox.Text = "Repeat timer operation upon resume";
			this.RepeatCheckBox.CheckedChanged += new System.EventHandler(this.RepeatCheckBoxCheckedChanged);
			// 
			// WhenTime
			// 
			this.WhenTime.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.WhenTime.CustomFormat = "hh:mm:ss";
			this.WhenTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.WhenTime.Location = new System.Drawing.Point(56, 112);
			this.WhenTime.MinDate = new System.DateTime(2005, 4, 22, 0, 0, 0, 0);
			this.WhenTime.Name = "WhenTime";
			this.WhenTime.ShowUpDown = true;
			this.WhenTime.Size = new System.Drawing.Size(104, 20);
			this.WhenTime.TabIndex = 14;
			this.WhenTime.Value = new System.DateTime(2005, 7, 22, 15, 15, 50, 359);
			this.WhenTime.ValueChanged += new System.EventHandler(this.WhenTimeValueChanged);
			// 
			// AdminDescriptionLabel
			// 
			this.AdminDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.AdminDescriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.AdminDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AdminDescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AdminDescriptionLabel.Location = new System.Drawing.Point(17, 40);
			this.AdminDescriptionLabel.Name = "AdminDescriptionLabel";
			this.AdminDescriptionLabel.Size = new System.Drawing.Size(288, 48);
			this.AdminDescriptionLabel.TabIndex = 28;
			this.AdminDescriptionLabel.Text = "You can prevent shutdown operations being cancelled and also hide / show any of t" +
			"he tabs in this Options window or prevent access to this window completely.";
			// 
			// TimerDescriptionLabel
			// 
			this.TimerDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.TimerDescriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.TimerDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TimerDescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TimerDescriptionLabel.Location = new System.Drawing.Point(16, 40);
			this.TimerDescriptionLabel.Name = "TimerDescriptionLabel";
			this.TimerDescriptionLabel.Size = new System.Drawing.Size(288, 42);
			this.TimerDescriptionLabel.TabIndex = 26;
			this.TimerDescriptionLabel.Text = "If you select a delayed shutdown (check \"at\" or \"in\"), you can also request tha" +
			"t the same timed operation be performed when the machine starts up again.";
			// 
			// OptionsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(342, 320);
			this.Controls.Add(this.SaveOptionsButton);
			this.Controls.Add(this.OptionsTabControl);
			this.Controls.Add(this.OKFormButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Options for NorviRex";
			this.OptionsTabControl.ResumeLayout(false);
			this.TimerTabPage.ResumeLayout(false);
			this.AdministratorTabPage.ResumeLayout(false);
			this.NotificationTabPage.ResumeLayout(false);
			this.ShowGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.InMinutesUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Hides rather than closes, so the form's state stays available to the caller.
		/// </summary>
		void OKFormButtonClick(object sender, EventArgs e)
		{
			Hide();
		}
		void WhenTimeValueChanged(object sender, EventArgs e)
		{
			// If the check state changes, AtRadioButtonCheckedChanged calls back into this method.
			// On that second entry "at" is already checked, so no further event fires.
			AtRadioButton.Checked = true;
			TimerDescription = "at " + WhenTime.Value.ToShortTimeString();
			RepeatCheckBoxCheckedChanged(null, null);
		}
		
		void RepeatCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Strips the suffix, then re-adds it if Repeat is checked: "in 5 mins (repeat)"
			// becomes "in 5 mins", then gets the suffix back.
			TimerDescription = TimerDescription.Replace(RepeatDescription, string.Empty);
			
			if (RepeatCheckBox.Checked)
			{
				TimerDescription += RepeatDescription;
			}
		}
		void InMinutesUpDownValueChanged(object sender, EventArgs e)
		{
			InRadioButton.Checked = true;
			// For example, a spinner value of 5 gives "in 5 mins".
			TimerDescription = "in " + InMinutesUpDown.Value.ToString() + " mins";
			RepeatCheckBoxCheckedChanged(null, null);
		}
		void NowRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			if (NowRadioButton.Checked)
			{
				TimerDescription = "now";
				// Unchecking Repeat fires its handler, which finds no suffix in "now" to strip.
				RepeatCheckBox.Checked = false;
			}
			// Runs on both check and uncheck, so Repeat is enabled whenever "at" or "in" is
			// selected.
			RepeatCheckBox.Enabled = !NowRadioButton.Checked;
		}
		void AtRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			if (AtRadioButton.Checked)
			{
				WhenTimeValueChanged(null, null);
				WhenTime.Focus();
			}
		}
		void InRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			if (InRadioButton.Checked)
			{
				InMinutesUpDownValueChanged(null, null);
				InMinutesUpDown.Focus();
			}
		}
		void SaveOptionsButtonClick(object sender, EventArgs e)
		{
			// The three radio buttons share the Timer tab and are mutually exclusive, so at most
			// one assignment applies.
			if (this.NowRadioButton.Checked) Config.TimerMode = "now";
			if (this.AtRadioButton.Checked) Config.TimerMode = "at";
			if (this.InRadioButton.Checked) Config.TimerMode = "in";
			Config.Locked = this.LockedCheckBox.Checked;
			Config.MainOptionsButton = this.OptionsButtonCheckBox.Checked;
			Config.OptionsAdministratorTab = this.OptionsAdministratorCheckBox.Checked;
			Config.OptionsNotificationTab = this.OptionsNotificationCheckBox.Checked;
			Config.OptionsTimerTab = this.OptionsTimerCheckBox.Checked;
		}
		void OptionsButtonCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			// Each tab checkbox is both checked and enabled to match the Options button, so
			// unchecking it unchecks and locks all three.
			this.OptionsTimerCheckBox.Checked = (this.OptionsTimerCheckBox.Enabled = this.OptionsButtonCheckBox.Checked);
			this.OptionsAdministratorCheckBox.Checked = (this.OptionsAdministratorCheckBox.Enabled = this.OptionsButtonCheckBox.Checked);
			this.OptionsNotificationCheckBox.Checked = (this.OptionsNotificationCheckBox.Enabled = this.OptionsButtonCheckBox.Checked);
		}
	}
}
