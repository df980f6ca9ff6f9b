/*
 * Drives MainForm the way a user would, one test per job: starting, clicking an action, choosing
 * options, cancelling and restoring from the tray. Helpers start a form, click controls by name,
 * read private fields and wait for a condition. Assertions look at the event log text, the power
 * requests recorded by name, window visibility and disposal. Timed tests keep delays to fractions
 * of a second or a few seconds, and push timers an hour out when only the waiting state matters.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace NorviRex.Tests
{
	/// <summary>
	/// One test for each job of the program, driven through MainForm as a user drives it.
	/// </summary>
	public class JobTests : TestBase
	{
		/// <summary>The thread that closed the main window: the program's loop ends only when it is the window's own.</summary>
		Thread ClosedOn;

		[Fact]
		public void StartOpensTheMainWindowWithItsActionsEnabled()
		{
			MainForm Main = Start();

			Assert.Equal("Turn off computer", Part(Main, "HeadingLabel").Text);
			// Each action has a button and a label with the same name stem, and both start
			// enabled.
			foreach (string Name in new[] { "Hibernate", "Restart", "TurnOff", "Standby" })
			{
				Assert.True(Part(Main, Name + "Button").Enabled, Name);
				Assert.True(Part(Main, Name + "Label").Enabled, Name);
			}
			Assert.True(Part(Main, "SetDelayButton").Visible);
			Assert.True(Part(Main, "CancelFormButton").Visible);
			Assert.Equal("Timer inactive", Status(Main));
		}

		/// <summary>
		/// With the default Now mode a click acts at once; each button maps to the recorded request
		/// beside it.
		/// </summary>
		[Theory]
		[InlineData("TurnOffButton", "shutdown -s -t 00")]
		[InlineData("RestartButton", "shutdown -r -t 00")]
		[InlineData("HibernateButton", "hibernate")]
		[InlineData("StandbyButton", "standby")]
		public void ActNowLogsCarriesOutAndExits(string Button, string Record)
		{
			MainForm Main = Start();

			Click(Main, Button);

			// Requester must equal the machine and user part that DoShutdown writes into this log
			// line.
			Assert.Contains("Instant shutdown of " + Requester + " requested.", EventLogText());
			Assert.True(WaitFor(() => Array.IndexOf(PowerRecords(), Record) >= 0));
			// Without repeat the program exits after acting, which disposes the window.
			Assert.True(Main.IsDisposed);
		}

		[Fact]
		public void ActAtTimeOfDayCountsDownBehindTheTrayAndActsWhenDue()
		{
			MainForm Main = Start();
			// Records which thread disposes the window, to prove the elapsed handler was
			// marshalled to the UI thread.
			Main.Disposed += delegate { ClosedOn = Thread.CurrentThread; };
			// Setting WhenTime is expected to choose the at-time mode, since the log line checked
			// below comes only from that branch.
			Options(Main).WhenTime.Value = DateTime.Now.AddSeconds(4);

			Click(Main, "TurnOffButton");

			Assert.Contains("Absolute time shutdown of " + Requester + " scheduled to be performed at ", EventLogText());
			Assert.False(Main.Visible);
			Assert.True(Field<NotifyIcon>(Main, "ShutdownNotifyIcon").Visible);
			NotifyForm Notification = Field<NotifyForm>(Main, "NotificationForm");
			Assert.True(Notification.Visible);
			Assert.True(WaitFor(() => Status(Main).StartsWith("Shutdown in ")));
			// Four seconds ahead is under two minutes, so the countdown is in whole seconds with a
			// single digit.
			Assert.Matches(@"^Shutdown in \d secs$", Status(Main));
			Assert.Equal(Status(Main), Field<NotifyIcon>(Main, "ShutdownNotifyIcon").Text);
			Assert.Empty(PowerRecords());
			// When due, exactly one request is made and both windows close.
			Assert.True(WaitFor(() => PowerRecords().Length == 1 && Main.IsDisposed && Notification.IsDisposed));
			Assert.Equal("shutdown -s -t 00", PowerRecords()[0]);
			Assert.Same(Thread.CurrentThread, ClosedOn);
		}

		[Fact]
		public void ActAfterDelayLogsTheDelayAndActsWhenDue()
		{
			MainForm Main = Start();
			Main.Disposed += delegate { ClosedOn = Thread.CurrentThread; };
			Options(Main).InMilliseconds = 600;

			Click(Main, "HibernateButton");

			Assert.Contains("Delayed shutdown of " + Requester + " scheduled to be performed in 600 milliseconds.", EventLogText());
			Assert.False(Main.Visible);
			Assert.Empty(PowerRecords());
			Assert.True(WaitFor(() => PowerRecords().Length == 1 && Main.IsDisposed));
			Assert.Equal("hibernate", PowerRecords()[0]);
			Assert.Same(Thread.CurrentThread, ClosedOn);
		}

		[Fact]
		public void CancelStopsAPendingActionThenExits()
		{
			MainForm Main = Start();
			// An hour ahead keeps the action pending for the whole test.
			Options(Main).WhenTime.Value = DateTime.Now.AddHours(1);
			Click(Main, "StandbyButton");
			NotifyForm Notification = Field<NotifyForm>(Main, "NotificationForm");

			// The tray menu's Cancel shows the window, logs the cancellation, stops the timer and
			// re-enables the controls.
			Field<MenuItem>(Main, "CancelMenuItem").PerformClick();

			Assert.True(Main.Visible);
			Assert.Contains("Timer cancelled by " + Environment.UserName, EventLogText());
			Assert.False(Shutdown.ShutdownTimer.Enabled);
			Assert.True(Part(Main, "StandbyButton").Enabled);
			Assert.True(Part(Main, "SetDelayButton").Enabled);
			Assert.True(Notification.IsDisposed);

			// With nothing pending, the same button now exits.
			Click(Main, "CancelFormButton");
			Assert.True(Main.IsDisposed);
			Assert.Empty(PowerRecords());
		}

		[Fact]
		public void TrayIconShowsTheWindowAgain()
		{
			MainForm Main = Start();
			NotifyIcon Icon = Field<NotifyIcon>(Main, "ShutdownNotifyIcon");
			Options(Main).InMilliseconds = 60000;
			Click(Main, "RestartButton");
			Assert.Same(Field<ContextMenu>(Main, "NotifyContextMenu"), Icon.ContextMenu);

			Field<MenuItem>(Main, "ShowMenuItem").PerformClick();
			Assert.True(Main.Visible);
			Assert.False(Icon.Visible);

			// Cancel and then a fresh click put the window back in the tray, so the double-click
			// handler, called through reflection, has a hidden window to restore.
			Click(Main, "CancelFormButton");
			Click(Main, "RestartButton");
			Assert.False(Main.Visible);
			Call(Main, typeof(MainForm), "ShutdownNotifyIconDoubleClick", Icon, EventArgs.Empty);
			Assert.True(Main.Visible);
			Assert.False(Icon.Visible);
		}

		[Fact]
		public void StatusTextDescribesThePointedAction()
		{
			MainForm Main = Start();
			Control Hibernate = Part(Main, "HibernateButton");
			// Calls OnMouseEnter through reflection to raise the hover events that the buttons
			// handle.
			Call(Hibernate, typeof(Control), "OnMouseEnter", EventArgs.Empty);
			Assert.Equal("Hibernate now", Status(Main));
			Call(Hibernate, typeof(Control), "OnMouseLeave", EventArgs.Empty);
			Assert.Equal("Timer inactive", Status(Main));

			// 300000 ms is 5 minutes, which TimerDescription shows as "in 5 mins".
			Options(Main).InMilliseconds = 300000;
			Options(Main).RepeatCheckBox.Checked = true;
			Control TurnOff = Part(Main, "TurnOffButton");
			Call(TurnOff, typeof(Control), "OnMouseEnter", EventArgs.Empty);
			Assert.Equal("Turn off in 5 mins (repeat)", Status(Main));
			Call(TurnOff, typeof(Control), "OnMouseLeave", EventArgs.Empty);
			Assert.Equal("Timer active: in 5 mins (repeat)", Status(Main));
		}

		[Fact]
		public void OptionsDialogSetsTheTimerAndGivesTheWindowBack()
		{
			MainForm Main = Start();
			OptionsForm Dialog = Options(Main);
			bool Shown = false;
			// Runs while ShowDialog blocks SetDelayButtonClick. Choosing Now must clear and
			// disable Repeat, and the options button checkbox switches the three tab checkboxes
			// together.
			Dialog.Shown += delegate
			{
				Shown = true;
				Dialog.InRadioButton.Checked = true;
				Dialog.RepeatCheckBox.Checked = true;
				Dialog.NowRadioButton.Checked = true;
				Assert.False(Dialog.RepeatCheckBox.Checked);
				Assert.False(Dialog.RepeatCheckBox.Enabled);

				CheckBox OptionsButton = (CheckBox)Part(Dialog, "OptionsButtonCheckBox");
				OptionsButton.Checked = false;
				foreach (string Tab in new[] { "Timer", "Administrator", "Notification" })
				{
					CheckBox TabBox = (CheckBox)Part(Dialog, "Options" + Tab + "CheckBox");
					Assert.False(TabBox.Checked || TabBox.Enabled, Tab);
					OptionsButton.Checked = true;
					Assert.True(TabBox.Checked && TabBox.Enabled, Tab);
					OptionsButton.Checked = false;
				}
				Dialog.InMilliseconds = 60000;
				// OK closes the dialog, so SetDelayButtonClick resumes and refreshes the status.
				Click(Dialog, "OKFormButton");
			};

			Click(Main, "SetDelayButton");

			Assert.True(Shown);
			Assert.False(Dialog.Visible);
			Assert.True(Main.Enabled);
			Assert.True(Part(Main, "HibernateButton").Enabled);
			Assert.Equal("Timer active: in 1 mins", Status(Main));
		}

		[Fact]
		public void SavedSettingsComeBackOnTheNextStart()
		{
			OptionsForm Dialog = Options(Start());
			Dialog.Show();
			Dialog.InRadioButton.Checked = true;
			((CheckBox)Part(Dialog, "LockedCheckBox")).Checked = true;
			((CheckBox)Part(Dialog, "OptionsButtonCheckBox")).Checked = false;

			// Saving writes to the application key under HKCU, with booleans stored as 1 and 0.
			Click(Dialog, "SaveOptionsButton");

			RegistryKey Saved = Config.HKCU.OpenSubKey(Config.ApplicationSubKey);
			Assert.Equal("in", Saved.GetValue("TimerMode"));
			Assert.Equal(1, Saved.GetValue("Locked"));
			foreach (string Name in new[] { "MainOptionsButton", "OptionsAdministratorTab", "OptionsTimerTab", "OptionsNotificationTab" })
				Assert.Equal(0, Saved.GetValue(Name));

			// A fresh form reads the saved values back: In mode, no option tabs and no options
			// button.
			MainForm Next = Start();
			Assert.True(Options(Next).InRadioButton.Checked);
			Assert.Empty(((TabControl)Part(Options(Next), "OptionsTabControl")).TabPages);
			Assert.False(Part(Next, "SetDelayButton").Visible);
		}

		[Theory]
		[InlineData("Hibernate", "hibernate")]
		[InlineData("RESTART", "shutdown -r -t 00")]
		[InlineData("Turn Off", "shutdown -s -t 00")]
		[InlineData("Stand-By", "standby")]
		public void StartupActionIsCarriedOutWhenTheWindowLoads(string Value, string Record)
		{
			// Mixed-case values still match because Config lower-cases what it reads.
			Config.HKCU.CreateSubKey(Config.ApplicationSubKey).SetValue("StartupAction", Value);

			MainForm Main = Start();

			Assert.True(WaitFor(() => Array.IndexOf(PowerRecords(), Record) >= 0));
			Assert.True(Main.IsDisposed);
		}

		[Fact]
		public void NotificationWindowMovesToTheCornerAfterItsDelay()
		{
			// Shortens the move delay from its 10000 ms default so the move happens within the
			// test.
			Config.NotifyFormMoveDelay = 100;
			MainForm Main = Start();
			Options(Main).WhenTime.Value = DateTime.Now.AddHours(1);
			Click(Main, "StandbyButton");
			NotifyForm Notification = Field<NotifyForm>(Main, "NotificationForm");

			Assert.True(WaitFor(() => Notification.Opacity < 1 && Status(Main).StartsWith("Standby in ")));
			Assert.Equal(Status(Main), Notification.ShutdownLabel.Text);
			// After moving, the window sits in the lower-right corner of the primary screen's
			// working area at 0.75 opacity.
			Assert.Equal(Screen.PrimaryScreen.WorkingArea.Right - Notification.Width, Notification.Left);
			Assert.Equal(Screen.PrimaryScreen.WorkingArea.Bottom - Notification.Height, Notification.Top);
			Assert.Equal(0.75, Notification.Opacity);
		}

		[Fact]
		public void OtherScreensOpenAndExceptionsWriteToTheEventLog()
		{
			PasswordForm Password = new PasswordForm();
			Password.Show();
			ExceptionForm Exception = new ExceptionForm();
			Exception.Show();
			Assert.True(Password.Visible && Exception.Visible);
			Assert.Equal("Exception in NorviRex", Exception.Text);

			new Exceptions().WriteEventLogEntry("Something failed", System.Diagnostics.EventLogEntryType.Warning);

			Assert.Contains("Source: NorviRex", EventLogText());
			Assert.Contains("Something failed", EventLogText());
		}
	}
}
