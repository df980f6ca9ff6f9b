/*
 * Carries out a power action, either at once or from a timer: shut down, restart, hibernate or
 * standby. The immediate overloads ask powrprof whether the action is allowed, then run the
 * shutdown command or call SetSuspendState, and may exit the application. The timed overloads
 * store the action, the exit flag and the target time in static fields, then replace any earlier
 * timer with a new System.Timers.Timer. The elapsed handlers perform the action and then schedule
 * it again.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Timers;

namespace NorviRex
{
	/// <summary>
	/// Shutdown class using powrprof, kernel32 and advapi32 dll APIs.
	/// calls shutdown, Suspend, Hibernate.
	/// </summary>
	public struct Shutdown
	{

		#region Shutdown Actions
		public enum ShutdownAction : int
		{
			Shutdown = 0x00,
			Hibernate = 0x01,
			Restart = 0x02,
			Standby = 0x03
		}
		#endregion

		#region Shutdown Declaration dll imports
		/// <summary>
		/// Each of these queries returns true when the current system permits that power action.
		/// </summary>
		[ DllImport("powrprof.dll") ]
		public static extern bool IsPwrHibernateAllowed();
		[ DllImport("powrprof.dll") ]
		public static extern bool IsPwrShutdownAllowed();
		[ DllImport("powrprof.dll") ]
		public static extern bool IsPwrSuspendAllowed();
		/// <summary>
		/// A hibernate argument of true hibernates the machine; false enters standby.
		/// </summary>
		[ DllImport("powrprof.dll") ]
		public static extern bool SetSuspendState(bool hibernate, bool forceCritical, bool disableWakeEvent);

		[ DllImport("kernel32.dll") ]
		public static extern bool SetSystemPowerState(bool fSuspend, bool fForce);

		[ DllImport("advapi32.dll") ]
		public static extern bool InitiateSystemShutdown(
			[MarshalAs(UnmanagedType.LPStr)] string lpMachinename,
			[MarshalAs(UnmanagedType.LPStr)] string lpMessage,
			int dwTimeout, bool bForceAppsClosed, bool bRebootAfterShutdown);
		#endregion


		/// <summary>
		/// Shutdown.DoShutdown(ShutdownAction ShutdownHow, bool ExitAfterShutdown)
		/// </summary>
		/// <param name="ShutdownHow"></param>
		/// <param name="ExitAfterShutdown"></param>
		public static void DoShutdown(ShutdownAction ShutdownHow, bool ExitAfterShutdown)
		{
			// An action that isn't allowed, or a value outside the four cases, does nothing here,
			// but the exit below still runs when requested.
			switch(ShutdownHow)
			{
				case ShutdownAction.Shutdown:
					// Runs the Windows shutdown command with -s and a zero-second timeout; the
					// restart case uses -r instead.
					if(IsPwrShutdownAllowed())
						Process.Start( "shutdown", "-s -t 00" );
					break;
				case ShutdownAction.Hibernate:
					if(IsPwrHibernateAllowed())
						SetSuspendState(true, false, false);
					break;
				case ShutdownAction.Restart:
					if(IsPwrShutdownAllowed())
						Process.Start( "shutdown", "-r -t 00" );
					break;
				case ShutdownAction.Standby:
					if(IsPwrSuspendAllowed())
						SetSuspendState(false, false, false);
					break;
			}
			if(ExitAfterShutdown)
				Application.Exit();
		}

		/// <summary>
		/// DoShutdown(ShutdownAction ShutdownHow) overloaded
		/// </summary>
		/// <param name="ShutdownHow"></param>
		public static void DoShutdown(ShutdownAction ShutdownHow)
		{
			// By default the application exits after the action.
			DoShutdown(ShutdownHow, true);
		}


		#region Timed Shutdown
		/// <summary>
		/// Both timed overloads share these statics and one timer: a new call stops the pending
		/// timer, so only the latest call's action fires.
		/// </summary>
		public static DateTime ShutdownAtDateTime;
		public static System.Timers.Timer ShutdownTimer;
		private static double ShutdownTimedMilliseconds;
		private static ShutdownAction ShutdownTimedHow;
		private static bool ShutdownTimedExitAfterShutdown;

		public static void DoShutdown(ShutdownAction ShutdownHow, DateTime AtDateTime, bool ExitAfterShutdown)
		{
			double Milliseconds;
			// A time already past keeps only its time of day and moves to tomorrow. For example,
			// at 09:30 with a target of 08:00 today, the target becomes 08:00 tomorrow and
			// Milliseconds is 22.5 hours, or 81,000,000.
			if(AtDateTime < DateTime.Now)
				AtDateTime = new DateTime(DateTime.Now.AddDays(1).Year, DateTime.Now.AddDays(1).Month, DateTime.Now.AddDays(1).Day, AtDateTime.Hour, AtDateTime.Minute, AtDateTime.Second);
			Milliseconds = (AtDateTime - DateTime.Now).TotalMilliseconds;

			ShutdownAtDateTime = AtDateTime;
			ShutdownTimedHow = ShutdownHow;
			ShutdownTimedExitAfterShutdown = ExitAfterShutdown;
			if(ShutdownTimer != null)
				ShutdownTimer.Dispose();
			// A System.Timers.Timer repeats by default, so the elapsed handlers dispose it on the
			// first elapse.
			ShutdownTimer = new System.Timers.Timer(Milliseconds);
			ShutdownTimer.Elapsed += new ElapsedEventHandler(ShutdownAtTimerEvent);
			ShutdownTimer.Enabled = true;
		}

		public static void DoShutdown(ShutdownAction ShutdownHow, double MillisecondsInterval, bool ExitAfterShutdown)
		{
			// The interval is kept so the handler can re-arm with the same length.
			// ShutdownAtDateTime only records when this run is due.
			ShutdownTimedMilliseconds = MillisecondsInterval;
			ShutdownAtDateTime = DateTime.Now.AddMilliseconds(MillisecondsInterval);

			ShutdownTimedHow = ShutdownHow;
			ShutdownTimedExitAfterShutdown = ExitAfterShutdown;
			if(ShutdownTimer != null)
				ShutdownTimer.Dispose();
			ShutdownTimer = new System.Timers.Timer(MillisecondsInterval);
			ShutdownTimer.Elapsed += new ElapsedEventHandler(ShutdownInTimerEvent);
			ShutdownTimer.Enabled = true;
		}

		/// <summary>
		/// Runs on a thread-pool thread, not the UI thread. After the action it re-arms with the
		/// stored target time. That time has normally just passed, so the date overload moves it to
		/// the same time on the next day, and the re-armed run does not exit the application.
		/// </summary>
		public static void ShutdownAtTimerEvent(object sender, ElapsedEventArgs e)
		{
			ShutdownTimer.Dispose();
			DoShutdown(ShutdownTimedHow,ShutdownTimedExitAfterShutdown);
			ShutdownTimer.Dispose();
			DoShutdown(ShutdownTimedHow, ShutdownAtDateTime, false);
		}

		/// <summary>
		/// Repeats the action every ShutdownTimedMilliseconds. After acting it starts a new timer
		/// of the same length with the exit flag false, which also clears the stored flag for later
		/// runs; for example, a 3,600,000 ms interval fires again an hour later.
		/// </summary>
		public static void ShutdownInTimerEvent(object sender, ElapsedEventArgs e)
		{
			ShutdownTimer.Dispose();
			DoShutdown(ShutdownTimedHow, ShutdownTimedExitAfterShutdown);
			DoShutdown(ShutdownTimedHow, ShutdownTimedMilliseconds, false);
		}
		#endregion
	}
}
