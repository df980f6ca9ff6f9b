using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NorviRex;
using Xunit;

// Mono hands calls from other threads to the thread that first used Windows Forms, so the tests
// run one after another on one thread, as the program's windows do.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace NorviRex.Tests
{
	/// <summary>
	/// Starts each test from a clean state: no saved settings, an empty event log folder
	/// (Mono's local event log) and an empty record of the power stand-ins.
	/// </summary>
	public abstract class TestBase : IDisposable
	{
		static readonly string Folder = Path.Combine(Path.GetTempPath(), "norvirex-tests");
		static readonly string EventLogFolder = Path.Combine(Folder, "eventlog");
		static readonly string PowerLog = Path.Combine(Folder, "power.log");
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		protected TestBase()
		{
			if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + EventLogFolder);
			Environment.SetEnvironmentVariable("POWER_LOG", PowerLog);
			Environment.SetEnvironmentVariable("POWRPROF_REFUSE", null);
			Config.HKCU.DeleteSubKeyTree(Config.ApplicationSubKey, false);
		}

		public void Dispose()
		{
			if (Shutdown.ShutdownTimer != null) Shutdown.ShutdownTimer.Dispose();
			// Application.Exit holds this lock while it closes the forms, so a timer's exit ends first.
			lock (Application.OpenForms)
				foreach (Form Open in Application.OpenForms.Cast<Form>().ToArray()) Open.Dispose();
		}

		protected static MainForm Start()
		{
			MainForm Main = new MainForm();
			Main.Show();
			Pump(50);
			return Main;
		}

		protected static T Field<T>(object Owner, string Name)
		{
			return (T)Owner.GetType().GetField(Name, Members).GetValue(Owner);
		}

		protected static object Call(object Owner, Type Declaring, string Name, params object[] Args)
		{
			return Declaring.GetMethod(Name, Members).Invoke(Owner, Args);
		}

		protected static OptionsForm Options(MainForm Main) { return Field<OptionsForm>(Main, "OptionsDialog"); }
		protected static Control Part(Form Owner, string Name) { return Owner.Controls.Find(Name, true)[0]; }
		protected static void Click(Form Owner, string Name) { ((Button)Part(Owner, Name)).PerformClick(); }
		protected static string Status(MainForm Main) { return Part(Main, "StatusLabel").Text; }

		protected static void Pump(int Milliseconds)
		{
			DateTime Until = DateTime.Now.AddMilliseconds(Milliseconds);
			do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < Until);
		}

		protected static bool WaitFor(Func<bool> Condition)
		{
			DateTime Until = DateTime.Now.AddSeconds(10);
			while (!Condition() && DateTime.Now < Until) Pump(20);
			return Condition();
		}

		/// <summary>
		/// Waits for a timer's Application.Exit to close every form. Under Mono it closes them on
		/// the timer's thread, so this thread sleeps meanwhile instead of handling their messages.
		/// </summary>
		protected static bool WaitForExit()
		{
			DateTime Until = DateTime.Now.AddSeconds(10);
			while (Application.OpenForms.Count > 0 && DateTime.Now < Until) Thread.Sleep(20);
			lock (Application.OpenForms) return Application.OpenForms.Count == 0;
		}

		protected static string EventLogText()
		{
			if (!Directory.Exists(EventLogFolder)) return string.Empty;
			return string.Join("\n", Directory.GetFiles(EventLogFolder, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
		}

		protected static string[] PowerRecords()
		{
			return File.Exists(PowerLog) ? File.ReadAllLines(PowerLog) : new string[0];
		}

		protected static void Refuse(string Checks) { Environment.SetEnvironmentVariable("POWRPROF_REFUSE", Checks); }

		protected static string Requester { get { return Environment.MachineName + " by " + Environment.UserName; } }
	}
}
