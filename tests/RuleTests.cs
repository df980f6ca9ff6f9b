/*
 * Checks the rules the jobs depend on: power capability checks, Config's defaults and conversions,
 * and how Shutdown schedules, replaces and repeats timers. It also checks the countdown formats,
 * how OptionsForm reads saved timer values, and the handling of locked and unknown settings.
 * Several tests call Shutdown or private handlers directly, so that each reaches one branch at a
 * time.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace NorviRex.Tests
{
	/// <summary>
	/// The rules and branches the jobs rest on.
	/// </summary>
	public class RuleTests : TestBase
	{
		[Fact]
		public void RefusedPowerCheckDisablesItsButtonsAndSkipsItsAction()
		{
			// Refuse makes the named power checks fail; a refused hibernate disables only its own
			// button and label.
			Refuse("hibernate");
			MainForm Main = Start();
			Assert.False(Part(Main, "HibernateButton").Enabled || Part(Main, "HibernateLabel").Enabled);
			Assert.True(Part(Main, "RestartButton").Enabled && Part(Main, "TurnOffButton").Enabled && Part(Main, "StandbyButton").Enabled);

			Refuse("hibernate,shutdown,suspend");
			// With every check refused, each action is skipped even when called straight on
			// Shutdown.
			foreach (Shutdown.ShutdownAction Action in Enum.GetValues(typeof(Shutdown.ShutdownAction)))
				Shutdown.DoShutdown(Action, false);
			Pump(500);
			Assert.Empty(PowerRecords());
		}

		[Fact]
		public void ConfigDefaultsForMissingValues()
		{
			// With nothing stored, reads fall back to these defaults.
			Assert.False(Config.Locked);
			Assert.True(Config.MainOptionsButton && Config.OptionsAdministratorTab && Config.OptionsTimerTab && Config.OptionsNotificationTab);
			Assert.Equal(10000, Config.NotifyFormMoveDelay);
			Assert.Equal(0.75, Config.NotifyFormOpacity);
			Assert.Equal(string.Empty, Config.TimerMode);
			Assert.Equal(string.Empty, Config.StartupAction);
		}

		[Fact]
		public void ConfigConvertsWhatItStoresAndReads()
		{
			// A key opened afresh for each look: under Mono an open key misses what is written after
			// another key of the same path was closed.
			Func<RegistryKey> Key = () => Config.HKCU.CreateSubKey(Config.ApplicationSubKey);
			// TimerMode is stored in lower case, and anything other than at or in becomes now.
			Config.TimerMode = "AT";
			Assert.Equal("at", Key().GetValue("TimerMode"));
			Config.TimerMode = "In";
			Assert.Equal("in", Key().GetValue("TimerMode"));
			Config.TimerMode = "later";
			Assert.Equal("now", Key().GetValue("TimerMode"));

			Config.StartupAction = "Stand-By";
			Assert.Equal("stand-by", Key().GetValue("StartupAction"));
			Key().SetValue("StartupAction", "HIBERNATE");
			Assert.Equal("hibernate", Config.StartupAction);

			// Any nonzero Locked counts as true, and an unparsable delay falls back to 10000.
			Key().SetValue("Locked", 7);
			Assert.True(Config.Locked);
			Key().SetValue("NotifyFormMoveDelay", "soon");
			Assert.Equal(10000, Config.NotifyFormMoveDelay);
			Config.NotifyFormOpacity = 0.5;
			Assert.Equal(0.5, Config.NotifyFormOpacity);
		}

		[Fact]
		public void PassedTimeOfDayMovesToTomorrow()
		{
			DateTime Passed = DateTime.Now.AddHours(-1);

			// A time of day already past today is moved to the same time tomorrow.
			Shutdown.DoShutdown(Shutdown.ShutdownAction.Hibernate, Passed, false);

			Assert.Equal(DateTime.Today.AddDays(1).Add(new TimeSpan(Passed.Hour, Passed.Minute, Passed.Second)), Shutdown.ShutdownAtDateTime);
		}

		[Fact]
		public void RepeatStaysAndActsAgainAtTheSameInterval()
		{
			MainForm Main = Start();
			Options(Main).InMilliseconds = 300;
			Options(Main).RepeatCheckBox.Checked = true;

			Click(Main, "StandbyButton");

			// With repeat, the action recurs at the same interval and the window stays open.
			Assert.True(WaitFor(() => PowerRecords().Length >= 2));
			Assert.True(PowerRecords().All(Record => Record == "standby"));
			Assert.False(Main.IsDisposed);
		}

		[Fact]
		public void TimeOfDayFiringActsExitsAndReschedulesForTomorrow()
		{
			Form Open = new Form();
			Open.Show();

			// True as the last argument makes firing act, exit the program while closing open
			// forms, and schedule the same time a day later.
			Shutdown.DoShutdown(Shutdown.ShutdownAction.Hibernate, DateTime.Now.AddMilliseconds(300), true);

			Assert.True(WaitForExit());
			Assert.True(Open.IsDisposed);
			Assert.Contains("hibernate", PowerRecords());
			Assert.True(WaitFor(() => Shutdown.ShutdownAtDateTime > DateTime.Now.AddHours(23)));
		}

		[Fact]
		public void ANewTimedCallStopsThePendingTimerAndOnlyItActs()
		{
			Shutdown.DoShutdown(Shutdown.ShutdownAction.Hibernate, 300, false);
			Shutdown.DoShutdown(Shutdown.ShutdownAction.Restart, DateTime.Now.AddMilliseconds(300), false);
			Shutdown.DoShutdown(Shutdown.ShutdownAction.Standby, 3000, false);

			// Each call replaces the pending timer, so the two 300 ms timers never fire within the
			// first second and only the 3000 ms stand-by does.
			Pump(1000);
			Assert.Empty(PowerRecords());
			Assert.True(WaitFor(() => PowerRecords().Length > 0));
			Assert.Equal(new[] { "standby" }, PowerRecords());
		}

		[Fact]
		public void StatusCountsDownInHoursMinutesOrSeconds()
		{
			MainForm Main = Start();
			// 7200000 ms is two hours, which keeps the real timer pending while ShutdownAtDateTime
			// is set by hand.
			Options(Main).InMilliseconds = 7200000;
			Click(Main, "TurnOffButton");
			NotifyIcon Icon = Field<NotifyIcon>(Main, "ShutdownNotifyIcon");

			foreach (Tuple<double, string> Remaining in new[] {
				Tuple.Create(65.5 * 60, "Shutdown in 1:05"),
				Tuple.Create(12.5 * 60, "Shutdown in 12 mins"),
				Tuple.Create(90.5, "Shutdown in 90 secs") })
			{
				Shutdown.ShutdownAtDateTime = DateTime.Now.AddSeconds(Remaining.Item1);
				Call(Main, typeof(MainForm), "StatusTimerTick", null, EventArgs.Empty);
				Assert.Equal(Remaining.Item2, Status(Main));
				Assert.Equal(Remaining.Item2, Icon.Text);
			}

			Options(Main).NowRadioButton.Checked = true;
			Call(Main, typeof(MainForm), "StatusTimerTick", null, EventArgs.Empty);
			Assert.Equal("Timer inactive", Status(Main));
			Assert.False(Field<Timer>(Main, "StatusTimer").Enabled);
		}

		[Fact]
		public void OptionsReadSavedTimerValuesWithTimerModeWinning()
		{
			RegistryKey Key = Config.HKCU.CreateSubKey(Config.ApplicationSubKey);
			Key.SetValue("AtTime", "10:30");
			Key.SetValue("Repeat", "True");
			Key.SetValue("TimerMode", "in");

			OptionsForm Dialog = new OptionsForm();

			// TimerMode wins over the saved AtTime, and InMinutes left at 0 is described as "in 0
			// mins (repeat)".
			Assert.True(Dialog.InRadioButton.Checked);
			Assert.Equal(new TimeSpan(10, 30, 0), Dialog.WhenTime.Value.TimeOfDay);
			Assert.True(Dialog.RepeatCheckBox.Checked);
			Assert.Equal("in 0 mins (repeat)", Dialog.TimerDescription);
		}

		[Fact]
		public void OptionsFallBackToNowOnUnknownNamesAndUnparsableTimes()
		{
			OptionsForm Dialog = new OptionsForm();
			// TimerOption is private. An AtTime value selects the at mode, an unrelated name
			// selects Now, and so does an AtTime that is not a time.
			Call(Dialog, typeof(OptionsForm), "TimerOption", "AtTime", "10:30");
			Assert.True(Dialog.AtRadioButton.Checked);
			Call(Dialog, typeof(OptionsForm), "TimerOption", "Locked", "1");
			Assert.True(Dialog.NowRadioButton.Checked);

			Call(Dialog, typeof(OptionsForm), "TimerOption", "TimerMode", "AT");
			Assert.True(Dialog.AtRadioButton.Checked);
			Call(Dialog, typeof(OptionsForm), "TimerOption", "AtTime", "soon");
			Assert.True(Dialog.NowRadioButton.Checked);
		}

		[Fact]
		public void InMillisecondsIsMinutesTimesSixtyThousand()
		{
			OptionsForm Dialog = new OptionsForm();
			Field<NumericUpDown>(Dialog, "InMinutesUpDown").Value = 2;
			Assert.Equal(120000, Dialog.InMilliseconds);
		}

		[Fact]
		public void UnknownStartupActionWritesAnErrorEntryAndDoesNothing()
		{
			Config.StartupAction = "sleep";

			MainForm Main = Start();

			// The Error entry type has the value 1.
			Assert.Contains("EntryType: 1", EventLogText());
			Assert.Contains("'StartupAction' registry value 'sleep' not recognized", EventLogText());
			// The window stays shown and no action follows.
			Assert.True(Main.Visible);
			Pump(300);
			Assert.Empty(PowerRecords());
		}

		[Fact]
		public void LockedTrayIconHasNoMenuAndIgnoresDoubleClick()
		{
			Config.Locked = true;
			MainForm Main = Start();
			Options(Main).InMilliseconds = 60000;
			Click(Main, "StandbyButton");
			NotifyIcon Icon = Field<NotifyIcon>(Main, "ShutdownNotifyIcon");

			Call(Main, typeof(MainForm), "ShutdownNotifyIconDoubleClick", Icon, EventArgs.Empty);

			// When locked, the icon has no menu and the double-click does not restore the window.
			Assert.Null(Icon.ContextMenu);
			Assert.False(Main.Visible);
		}
	}
}
