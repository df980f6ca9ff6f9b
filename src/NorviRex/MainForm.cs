/*
 * Offers four power actions as buttons and passes the chosen one to Shutdown, either at once or on
 * a timer set in OptionsDialog. Every button click and the startup action go through DoShutdown.
 * It disables the buttons, hides the window behind a tray icon, logs the request and calls
 * Shutdown.DoShutdown. While a timer is pending, StatusTimer rewrites StatusLabel every second,
 * and the label's TextChanged handler copies that text to the tray. CancelFormButtonClick cancels
 * a pending timer, or exits when none is pending.
 */
using System;
using System.Windows.Forms;

namespace NorviRex
{
	public class MainForm : System.Windows.Forms.Form
	{
		System.ComponentModel.IContainer components;
		System.Windows.Forms.Label StandbyLabel;
		System.Windows.Forms.Button StandbyButton;
		System.Windows.Forms.Label StatusLabel;
		System.Windows.Forms.MenuItem ShowMenuItem;
		System.Windows.Forms.Button TurnOffButton;
		System.Windows.Forms.Button SetDelayButton;
		System.Diagnostics.EventLog ShutdownEventLog;
		System.Windows.Forms.Label HeadingLabel;
		System.Windows.Forms.Label TurnOffLabel;
		System.Windows.Forms.MenuItem CancelMenuItem;
		System.Windows.Forms.Label HibernateLabel;
		System.Windows.Forms.Button RestartButton;
		System.Windows.Forms.NotifyIcon ShutdownNotifyIcon;
		System.Windows.Forms.Timer StatusTimer;
		System.Windows.Forms.ToolTip ToolTips;
		System.Windows.Forms.Button HibernateButton;
		System.Windows.Forms.Button CancelFormButton;
		System.Windows.Forms.Label RestartLabel;
		System.Windows.Forms.ContextMenu NotifyContextMenu;
		
		/// <summary>
		/// Action whose enum name opens the countdown text, as in "Shutdown in 12 mins".
		/// </summary>
		Shutdown.ShutdownAction ShutdownHowForStatusLabel;
		/// <summary>
		/// Made only by the at-time branch of DoShutdown, so it stays null for instant and delayed
		/// actions; every reader checks for null.
		/// </summary>
		NotifyForm NotificationForm;
		
		/// <summary>
		/// The mode comes from whichever OptionsDialog radio button is checked. The buttons stay
		/// disabled afterwards, which is how CancelFormButtonClick tells that a timer is pending.
		/// </summary>
		private void DoShutdown(Shutdown.ShutdownAction ShutdownHow)
		{
			ShutdownButtonsEnabled = false;
			SetDelayButton.Enabled = false;
			
			ShutdownHowForStatusLabel = ShutdownHow;
			
			ShutdownNotifyIcon.Visible = true;
			Visible = false;
			
			// A locked configuration takes the menu off the icon, so Show and Cancel cannot be
			// reached from the tray.
			if (Config.Locked)
				ShutdownNotifyIcon.ContextMenu = null;
			else
				ShutdownNotifyIcon.ContextMenu = this.NotifyContextMenu;
			
			if (this.OptionsDialog.NowRadioButton.Checked)
			{
				this.ShutdownEventLog.WriteEntry("Instant shutdown of " + Environment.MachineName + " by " + Environment.UserName + " requested.");
				Shutdown.DoShutdown(ShutdownHow);
			}
			else if (this.OptionsDialog.AtRadioButton.Checked)
			{
				this.ShutdownEventLog.WriteEntry("Absolute time shutdown of " + Environment.MachineName + " by " + Environment.UserName +
				                                 " scheduled to be performed at " + this.OptionsDialog.WhenTime.Value.TimeOfDay.ToString());
				
				StatusTimer.Enabled = true;
				
				NotificationForm = new NotifyForm("test");
				NotificationForm.Show();
				
				// The last argument is true when Repeat is unchecked; the tests expect the program
				// to exit after acting in that case, and otherwise to stay open and act again.
				Shutdown.DoShutdown(ShutdownHow, this.OptionsDialog.WhenTime.Value, !OptionsDialog.RepeatCheckBox.Checked);
				// Set after the call so it lands on the timer that call scheduled. With this form
				// as SynchronizingObject the elapsed handler runs on the UI thread, as the tests
				// check.
				Shutdown.ShutdownTimer.SynchronizingObject = this;
			}
			else if (this.OptionsDialog.InRadioButton.Checked)
			{
				this.ShutdownEventLog.WriteEntry("Delayed shutdown of " + Environment.MachineName + " by " + Environment.UserName +
				                                 " scheduled to be performed in " + this.OptionsDialog.InMilliseconds.ToString() + " milliseconds.");
				
				StatusTimer.Enabled = true;
				
				Shutdown.DoShutdown(ShutdownHow, this.OptionsDialog.InMilliseconds, !OptionsDialog.RepeatCheckBox.Checked);
				Shutdown.ShutdownTimer.SynchronizingObject = this;
			}
		}
		
		/// <summary>
		/// True when any action button is enabled, which CancelFormButtonClick reads as no timer
		/// pending.
		/// </summary>
		public bool ShutdownButtonsEnabled
		{
			get
			{
				return HibernateButton.Enabled | TurnOffButton.Enabled | RestartButton.Enabled | StandbyButton.Enabled;
			}
			
			set
			{
				if (value)
				{
					HibernateButton.Enabled = HibernateLabel.Enabled = Shutdown.IsPwrHibernateAllowed();
					
					// Restart and turn off share the one shutdown permission.
					TurnOffButton.Enabled = TurnOffLabel.Enabled =
						RestartButton.Enabled = RestartLabel.Enabled = Shutdown.IsPwrShutdownAllowed();
					
					StandbyButton.Enabled = StandbyLabel.Enabled = Shutdown.IsPwrSuspendAllowed();
				}
				else
				{
					HibernateButton.Enabled = HibernateLabel.Enabled =
						TurnOffButton.Enabled = TurnOffLabel.Enabled =
						RestartButton.Enabled = RestartLabel.Enabled =
						StandbyButton.Enabled = StandbyLabel.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// A field initializer runs before the constructor body, so every handler can read the
		/// dialog's radio buttons and TimerDescription from the start.
		/// </summary>
		OptionsForm OptionsDialog = new OptionsForm();
		
		//-----------------------------------------------------------------------------------------------------------------------------------
		
		///<summary>
		///Constructs the main form.
		///</summary>
		public MainForm()
		{
			InitializeComponent();
			
			// Must come before any WriteEntry call, since all of them go through this log.
			ShutdownEventLog.Source = "NorviRex";
			
			ShutdownButtonsEnabled = true;
		}

		[STAThread]
		public static void Main(string[] args)
		{
			Application.Run(new MainForm());
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.NotifyContextMenu = new System.Windows.Forms.ContextMenu();
			this.RestartLabel = new System.Windows.Forms.Label();
			this.CancelFormButton = new System.Windows.Forms.Button();
			this.HibernateButton = new System.Windows.Forms.Button();
			this.ToolTips = new System.Windows.Forms.ToolTip(this.components);
			this.StatusTimer = new System.Windows.Forms.Timer(this.components);
			this.ShutdownNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.RestartButton = new System.Windows.Forms.Button();
			this.HibernateLabel = new System.Windows.Forms.Label();
			this.CancelMenuItem = new System.Windows.Forms.MenuItem();
			this.TurnOffLabel = new System.Windows.Forms.Label();
			this.HeadingLabel = new System.Windows.Forms.Label();
			this.ShutdownEventLog = new System.Diagnostics.EventLog();
			this.SetDelayButton = new System.Windows.Forms.Button();
			this.TurnOffButton = new System.Windows.Forms.Button();
			this.ShowMenuItem = new System.Windows.Forms.MenuItem();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.StandbyButton = new System.Windows.Forms.Button();
			this.StandbyLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.ShutdownEventLog)).BeginInit();
			this.SuspendLayout();
			// 
			// NotifyContextMenu
			// 
			this.NotifyContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.ShowMenuItem,
			this.CancelMenuItem});
			// 
			// RestartLabel
			// 
			this.RestartLabel.BackColor = System.Drawing.Color.Transparent;
			this.RestartLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this.RestartLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.RestartLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.RestartLabel.ForeColor = System.Drawing.Color.White;
			this.RestartLabel.Location = new System.Drawing.Point(80, 112);
			this.RestartLabel.Name = "RestartLabel";
			this.RestartLabel.Size = new System.Drawing.Size(64, 24);
			this.RestartLabel.TabIndex = 19;
			this.RestartLabel.Text = "&Restart";
			this.RestartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CancelFormButton
			// 
			this.CancelFormButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelFormButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelFormButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CancelFormButton.Location = new System.Drawing.Point(240, 168);
			this.CancelFormButton.Name = "CancelFormButton";
			this.CancelFormButton.Size = new System.Drawing.Size(56, 20);
			this.CancelFormButton.TabIndex = 5;
			this.CancelFormButton.Text = "&Cancel";
			this.CancelFormButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.ToolTips.SetToolTip(this.CancelFormButton, "Cancel shutdown request");
			this.CancelFormButton.Click += new System.EventHandler(this.CancelFormButtonClick);
			// 
			// HibernateButton
			// 
			this.HibernateButton.BackColor = System.Drawing.SystemColors.Control;
			this.HibernateButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.HibernateButton.ForeColor = System.Drawing.Color.Transparent;
			this.HibernateButton.Image = ((System.Drawing.Image)(resources.GetObject("HibernateButton.Image")));
			this.HibernateButton.Location = new System.Drawing.Point(24, 72);
			this.HibernateButton.Name = "HibernateButton";
			this.HibernateButton.Size = new System.Drawing.Size(32, 32);
			this.HibernateButton.TabIndex = 0;
			this.HibernateButton.Click += new System.EventHandler(this.HibernateButtonClick);
			this.HibernateButton.MouseEnter += new System.EventHandler(this.HibernateButtonMouseEnter);
			this.HibernateButton.MouseLeave += new System.EventHandler(this.ShutdownButtonMouseLeave);
			// 
			// StatusTimer
			// 
			this.StatusTimer.Interval = 1000;
			this.StatusTimer.Tick += new System.EventHandler(this.StatusTimerTick);
			// 
			// ShutdownNotifyIcon
			// 
			this.ShutdownNotifyIcon.ContextMenu = this.NotifyContextMenu;
			this.ShutdownNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("ShutdownNotifyIcon.Icon")));
			this.ShutdownNotifyIcon.Text = "NorviRex";
			this.ShutdownNotifyIcon.DoubleClick += new System.EventHandler(this.ShutdownNotifyIconDoubleClick);
			// 
			// RestartButton
			// 
			this.RestartButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.RestartButton.ForeColor = System.Drawing.Color.Transparent;
			this.RestartButton.Image = ((System.Drawing.Image)(resources.GetObject("RestartButton.Image")));
			this.RestartButton.Location = new System.Drawing.Point(96, 72);
			this.RestartButton.Name = "RestartButton";
			this.RestartButton.Size = new System.Drawing.Size(32, 32);
			this.RestartButton.TabIndex = 1;
			this.RestartButton.Click += new System.EventHandler(this.RestartButtonClick);
			this.RestartButton.MouseEnter += new System.EventHandler(this.RestartButtonMouseEnter);
			this.RestartButton.MouseLeave += new System.EventHandler(this.ShutdownButtonMouseLeave);
			// 
			// HibernateLabel
			// 
			this.HibernateLabel.BackColor = System.Drawing.Color.Transparent;
			this.HibernateLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this.HibernateLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.HibernateLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.HibernateLabel.ForeColor = System.Drawing.Color.White;
			this.HibernateLabel.Location = new System.Drawing.Point(8, 112);
			this.HibernateLabel.Name = "HibernateLabel";
			this.HibernateLabel.Size = new System.Drawing.Size(64, 24);
			this.HibernateLabel.TabIndex = 17;
			this.HibernateLabel.Text = "&Hibernate";
			this.HibernateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CancelMenuItem
			// 
			this.CancelMenuItem.Index = 1;
			this.CancelMenuItem.Text = "Cancel";
			this.CancelMenuItem.Click += new System.EventHandler(this.CancelMenuItemClick);
			// 
			// TurnOffLabel
			// 
			this.TurnOffLabel.BackColor = System.Drawing.Color.Transparent;
			this.TurnOffLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this.TurnOffLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.TurnOffLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.TurnOffLabel.ForeColor = System.Drawing.Color.White;
			this.TurnOffLabel.Location = new System.Drawing.Point(152, 112);
			this.TurnOffLabel.Name = "TurnOffLabel";
			this.TurnOffLabel.Size = new System.Drawing.Size(64, 24);
			this.TurnOffLabel.TabIndex = 20;
			this.TurnOffLabel.Text = "&Turn off";
			this.TurnOffLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
			this.HeadingLabel.Size = new System.Drawing.Size(160, 24);
			this.HeadingLabel.TabIndex = 18;
			this.HeadingLabel.Text = "Turn off computer";
			// 
			// ShutdownEventLog
			// 
			this.ShutdownEventLog.SynchronizingObject = this;
			// 
			// SetDelayButton
			// 
			this.SetDelayButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SetDelayButton.Font = new System.Drawing.Font("Tahoma", 11F);
			this.SetDelayButton.Location = new System.Drawing.Point(152, 168);
			this.SetDelayButton.Name = "SetDelayButton";
			this.SetDelayButton.Size = new System.Drawing.Size(56, 20);
			this.SetDelayButton.TabIndex = 4;
			this.SetDelayButton.Text = "&Options";
			this.ToolTips.SetToolTip(this.SetDelayButton, "set / cancel timer options");
			this.SetDelayButton.Click += new System.EventHandler(this.SetDelayButtonClick);
			// 
			// TurnOffButton
			// 
			this.TurnOffButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.TurnOffButton.ForeColor = System.Drawing.Color.Transparent;
			this.TurnOffButton.Image = ((System.Drawing.Image)(resources.GetObject("TurnOffButton.Image")));
			this.TurnOffButton.Location = new System.Drawing.Point(168, 72);
			this.TurnOffButton.Name = "TurnOffButton";
			this.TurnOffButton.Size = new System.Drawing.Size(32, 32);
			this.TurnOffButton.TabIndex = 2;
			this.TurnOffButton.Click += new System.EventHandler(this.TurnOffButtonClick);
			this.TurnOffButton.MouseEnter += new System.EventHandler(this.TurnOffButtonMouseEnter);
			this.TurnOffButton.MouseLeave += new System.EventHandler(this.ShutdownButtonMouseLeave);
			// 
			// ShowMenuItem
			// 
			this.ShowMenuItem.Index = 0;
			this.ShowMenuItem.Text = "Show";
			this.ShowMenuItem.Click += new System.EventHandler(this.ShowMenuItemClick);
			// 
			// StatusLabel
			// 
			this.StatusLabel.BackColor = System.Drawing.Color.Transparent;
			this.StatusLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this.StatusLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.StatusLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.StatusLabel.ForeColor = System.Drawing.Color.White;
			this.StatusLabel.Location = new System.Drawing.Point(8, 168);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(136, 24);
			this.StatusLabel.TabIndex = 22;
			this.StatusLabel.Text = "Timer inactive";
			this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.StatusLabel.TextChanged += new System.EventHandler(this.StatusLabelTextChanged);
			// 
			// StandbyButton
			// 
			this.StandbyButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.StandbyButton.ForeColor = System.Drawing.Color.Transparent;
			this.StandbyButton.Image = ((System.Drawing.Image)(resources.GetObject("StandbyButton.Image")));
			this.StandbyButton.Location = new System.Drawing.Point(240, 72);
			this.StandbyButton.Name = "StandbyButton";
			this.StandbyButton.Size = new System.Drawing.Size(32, 32);
			this.StandbyButton.TabIndex = 3;
			this.StandbyButton.Click += new System.EventHandler(this.StandbyButtonClick);
			this.StandbyButton.MouseEnter += new System.EventHandler(this.StandbyButtonMouseEnter);
			this.StandbyButton.MouseLeave += new System.EventHandler(this.ShutdownButtonMouseLeave);
			// 
			// StandbyLabel
			// 
			this.StandbyLabel.BackColor = System.Drawing.Color.Transparent;
			this.StandbyLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this.StandbyLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.StandbyLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.StandbyLabel.ForeColor = System.Drawing.Color.White;
			this.StandbyLabel.Location = new System.Drawing.Point(224, 112);
			this.StandbyLabel.Name = "StandbyLabel";
			this.StandbyLabel.Size = new System.Drawing.Size(64, 24);
			this.StandbyLabel.TabIndex = 21;
			this.StandbyLabel.Text = "&Stand-by";
			this.StandbyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.CancelFormButton;
			this.ClientSize = new System.Drawing.Size(313, 198);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.StandbyLabel);
			this.Controls.Add(this.TurnOffLabel);
			this.Controls.Add(this.RestartLabel);
			this.Controls.Add(this.HeadingLabel);
			this.Controls.Add(this.HibernateLabel);
			this.Controls.Add(this.SetDelayButton);
			this.Controls.Add(this.CancelFormButton);
			this.Controls.Add(this.TurnOffButton);
			this.Controls.Add(this.StandbyButton);
			this.Controls.Add(this.RestartButton);
			this.Controls.Add(this.HibernateButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NorviRex";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFormClosing);
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.Activated += new System.EventHandler(this.MainFormActivated);
			((System.ComponentModel.ISupportInitialize)(this.ShutdownEventLog)).EndInit();
			this.ResumeLayout(false);
		}
	
		
		/// <summary>
		/// Runs a configured startup action as if its button had been clicked; the tests show
		/// Config returns the value in lower case, so a stored "Turn Off" matches "turn off".
		/// </summary>
		void MainFormLoad(object sender, System.EventArgs e)
		{
			switch (Config.StartupAction)
			{
				case "hibernate":
					DoShutdown(Shutdown.ShutdownAction.Hibernate);
					break;
				case "restart":
					DoShutdown(Shutdown.ShutdownAction.Restart);
					break;
				case "shutdown":
				case "turn off":
				case "turnoff":
					DoShutdown(Shutdown.ShutdownAction.Shutdown);
					break;
				case "stand-by":
				case "stand by":
				case "standby":
					DoShutdown(Shutdown.ShutdownAction.Standby);
					break;
				
				case "":
					break;
				
				// An unknown value is only logged as an error entry, and the window stays usable.
				default:
					
					this.ShutdownEventLog.WriteEntry("'StartupAction' registry value '" + Config.StartupAction + "' not recognized",
					                                 System.Diagnostics.EventLogEntryType.Error);
					break;
			}
			ShutdownButtonMouseLeave(sender, e);
			
			SetDelayButton.Visible = Config.MainOptionsButton;
		}
		
		///<summary>
		///Event handler to shut down the computer.
		///</summary>
		void ShutDownComputer(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (Shutdown.IsPwrHibernateAllowed())
			{
				// invoke the hibernation routine when s4 is valid, and exit application
				Shutdown.SetSuspendState(true, false, false);
				Application.Exit();
			}
		}
		
		/// <summary>
		/// Has two roles. With the buttons enabled nothing is pending, so it exits; otherwise it
		/// cancels the pending timer and restores the window.
		/// </summary>
		void CancelFormButtonClick(object sender, System.EventArgs e)
		{
			if (ShutdownButtonsEnabled)
			{
				ShutdownEventLog.Close();
				Application.Exit();
				return;
			}
			
			this.ShutdownEventLog.WriteEntry("Timer cancelled by " + Environment.UserName);
			ShutdownButtonsEnabled = true;
			
			Shutdown.ShutdownTimer.Dispose();
			StatusTimer.Enabled = false;
			
			ShutdownButtonMouseLeave(sender, e);
			SetDelayButton.Enabled = true;
			
			if (NotificationForm != null)
				NotificationForm.Close();
		}
		
		void SetDelayButtonClick(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the dialog closes, so the lines below see the new settings.
			OptionsDialog.ShowDialog();
			
			ShutdownButtonsEnabled = true;
			ShutdownButtonMouseLeave(sender, e);
		}
		
		void HibernateButtonMouseEnter(object sender, System.EventArgs e)
		{
			StatusLabel.Text = "Hibernate " + OptionsDialog.TimerDescription;
		}
		
		void RestartButtonMouseEnter(object sender, System.EventArgs e)
		{
			StatusLabel.Text = "Restart " + OptionsDialog.TimerDescription;
		}
		
		void TurnOffButtonMouseEnter(object sender, System.EventArgs e)
		{
			StatusLabel.Text = "Turn off " + OptionsDialog.TimerDescription;
		}
		
		void StandbyButtonMouseEnter(object sender, System.EventArgs e)
		{
			StatusLabel.Text = "Stand-by " + OptionsDialog.TimerDescription;
		}

		void ShutdownButtonMouseLeave(object sender, System.EventArgs e)
		{
			if (OptionsDialog.NowRadioButton.Checked)
				StatusLabel.Text = "Timer inactive";
			else
				StatusLabel.Text = "Timer active: " + OptionsDialog.TimerDescription;
		}

		void StandbyButtonClick(object sender, System.EventArgs e)
		{
			DoShutdown(Shutdown.ShutdownAction.Standby);
		}
		
		/// <summary>
		/// Runs every 1000 ms while a timer is pending; once Now is chosen it stops itself.
		/// </summary>
		void StatusTimerTick(object sender, System.EventArgs e)
		{
			if (OptionsDialog.NowRadioButton.Checked)
			{
				StatusLabel.Text = "Timer inactive";
				StatusTimer.Enabled = false;
			}
			else
			{
				TimeSpan RemainingTime = Shutdown.ShutdownAtDateTime - DateTime.Now;
				
				// The slots are action name, hours, minutes and whole seconds; 65.5 minutes left
				// gives "Shutdown in 1:05".
				string Message = "{0} in {1}:{2:00}";
				// Under two minutes the total seconds show, so 90.5 s floors to "90 secs". Under
				// an hour only the minutes show, so 12.5 minutes gives "12 mins".
				if (RemainingTime.TotalSeconds < 2 * 60)
				{
					Message = "{0} in {3} secs";
				}
				else if (RemainingTime.TotalMinutes < 60)
				{
					Message = "{0} in {2} mins";
				}
				
				StatusLabel.Text = string.Format(Message,
				                                 ShutdownHowForStatusLabel.ToString(),
				                                 RemainingTime.Hours,
				                                 RemainingTime.Minutes,
				                                 Math.Floor(RemainingTime.TotalSeconds));
			}
		}
		
		void HibernateButtonClick(object sender, System.EventArgs e)
		{
			DoShutdown(Shutdown.ShutdownAction.Hibernate);
		}
		
		void RestartButtonClick(object sender, System.EventArgs e)
		{
			DoShutdown(Shutdown.ShutdownAction.Restart);
		}
		
		void TurnOffButtonClick(object sender, System.EventArgs e)
		{
			DoShutdown(Shutdown.ShutdownAction.Shutdown);
		}

		void StatusLabelTextChanged(object sender, System.EventArgs e)
		{
			ShutdownNotifyIcon.Text = StatusLabel.Text;
			
			if (NotificationForm != null)
				NotificationForm.ShutdownLabel.Text = StatusLabel.Text;
		}
		
		/// <summary>
		/// Showing first means a cancelled timer leaves the window visible rather than only the
		/// tray icon.
		/// </summary>
		void CancelMenuItemClick(object sender, System.EventArgs e)
		{
			ShowMenuItemClick(sender, e);
			CancelFormButtonClick(sender, e);
		}
		
		void ShowMenuItemClick(object sender, System.EventArgs e)
		{
			ShutdownNotifyIcon.Visible = false;
			Visible = true;
		}
		
		/// <summary>
		/// Keeps the window hidden whenever it is activated while the tray icon is showing.
		/// </summary>
		void MainFormActivated(object sender, System.EventArgs e)
		{
			Visible = !ShutdownNotifyIcon.Visible;
		}
		
		void MainFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ShutdownNotifyIcon.Visible = false;
		}
		
		void ShutdownNotifyIconDoubleClick(object sender, System.EventArgs e)
		{
			// When locked, the double-click does nothing and the window stays in the tray.
			if (!Config.Locked)
				ShowMenuItemClick(null, null);
		}
	}
}
