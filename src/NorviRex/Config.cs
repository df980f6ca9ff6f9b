/*
 * Reads and writes the program's settings as named values under one per-user registry sub key,
 * through static properties that each wrap a private typed helper. Every helper opens the sub key
 * with CreateSubKey, so the key is created on first access, and the using statement closes it
 * again before the helper returns. Booleans are stored as DWORD 1 or 0, numbers as DWORD or as
 * text, and string settings are lowercased. A missing value falls back to a per-property default,
 * so reading a setting that was never written yields that default.
 */
using System;
using System.Windows.Forms;

namespace NorviRex
{
	/// <summary>
	/// Application settings kept in the registry.
	/// </summary>
	public struct Config
	{
		/// <summary>
		/// Milliseconds. The notification form uses this as its move timer interval, which is 10
		/// seconds when no valid delay is stored.
		/// </summary>
		private const int DefaultNotifyFormMoveDelay = 10000;

		/// <summary>
		/// Registry.CurrentUser sub key path for applications settings
		/// </summary>
		public static string ApplicationSubKey
		{
			get
			{
				// Built from the assembly's company and product names, giving
				// Software\<CompanyName>\<ProductName> relative to the root key each helper works
				// on.
				return @"Software\" + Application.CompanyName + @"\" + Application.ProductName;
			}
		}
		public static Microsoft.Win32.RegistryKey HKLM
		{
			get
			{
				return Microsoft.Win32.Registry.LocalMachine;
			}
		}
		public static Microsoft.Win32.RegistryKey HKCU
		{
			get
			{
				return Microsoft.Win32.Registry.CurrentUser;
			}
		}
		/// <summary>
		/// Returns 0 both when the value is absent and when the sub key can't be opened.
		/// Convert.ToInt32 accepts any stored value it can convert, such as a DWORD or numeric
		/// text.
		/// </summary>
		private static int GetDWORD(Microsoft.Win32.RegistryKey FromRegistryKey, string ValueName)
		{
			using(Microsoft.Win32.RegistryKey MyRegKey = FromRegistryKey.CreateSubKey(ApplicationSubKey))
				if(MyRegKey!=null)
					return Convert.ToInt32( MyRegKey.GetValue( ValueName, 0) );
				else
					return 0;
		}
		/// <summary>
		/// Works like the two-argument form, but the caller's default replaces 0 in both fallback
		/// cases.
		/// </summary>
		private static int GetDWORD(Microsoft.Win32.RegistryKey FromRegistryKey, string ValueName, int DefaultValue)
		{
			using(Microsoft.Win32.RegistryKey MyRegKey = FromRegistryKey.CreateSubKey(ApplicationSubKey))
				if(MyRegKey!=null)
					return Convert.ToInt32( MyRegKey.GetValue( ValueName, DefaultValue) );
				else
					return DefaultValue;
		}
		/// <summary>
		/// Writes ValueData as a DWORD under the current user's application sub key. Nothing is
		/// written if the key can't be opened.
		/// </summary>
		private static void SetDWORD(Microsoft.Win32.RegistryKey FromRegistryKey, string ValueName, int ValueData)
		{
			using(Microsoft.Win32.RegistryKey MyRegKey =
				Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ApplicationSubKey))
				if(MyRegKey!=null)
					MyRegKey.SetValue(ValueName, ValueData );
		}
		/// <summary>
		/// Returns the stored value's text, or an empty string when the value or the sub key is
		/// missing, so callers can call ToLower on the result without a null check.
		/// </summary>
		private static string GetString(Microsoft.Win32.RegistryKey FromRegistryKey, string ValueName)
		{
			using(Microsoft.Win32.RegistryKey MyRegKey = FromRegistryKey.CreateSubKey(ApplicationSubKey))
				if(MyRegKey!=null)
					if(MyRegKey.GetValue( ValueName )!=null)
						return MyRegKey.GetValue( ValueName ).ToString();
					else
						return string.Empty;
				else
					return string.Empty;
		}
		/// <summary>
		/// Works like the two-argument form, but returns DefaultValue instead of an empty string.
		/// An empty string that is actually stored is returned as is and not replaced.
		/// </summary>
		private static string GetString(Microsoft.Win32.RegistryKey FromRegistryKey, string ValueName, string DefaultValue)
		{
			using(Microsoft.Win32.RegistryKey MyRegKey = FromRegistryKey.CreateSubKey(ApplicationSubKey))
				if(MyRegKey!=null)
					if( MyRegKey.GetValue( ValueName ) != null )
						return MyRegKey.GetValue( ValueName ).ToString();
					else
						return DefaultValue;
				else
					return DefaultValue;
		}
		private static void SetString(Microsoft.Win32.RegistryKey FromRegistryKey, string ValueName, string ValueData)
		{
			using(Microsoft.Win32.RegistryKey MyRegKey =
				Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ApplicationSubKey))
				if(MyRegKey != null)
					MyRegKey.SetValue(ValueName, ValueData);
		}

		/// <summary>
		/// Config.StartupAction
		/// </summary>
		public static string StartupAction
		{
			set
			{
				// Lowercased on write and again on read, so a value written as "Shutdown" reads
				// back as "shutdown".
				SetString(HKCU, "StartupAction", value.ToLower());
			}
			get
			{
				return GetString(HKCU, "StartupAction").ToLower();
			}
		}
        
		/// <summary>
		/// Config.Locked
		/// </summary>
		public static bool Locked
		{
			set
			{
				SetDWORD(HKCU, "Locked", value == true ? 1 : 0 );
			}
			get
			{
				// Any nonzero DWORD reads as true, and a missing value reads as false.
				return GetDWORD(HKCU, "Locked", 0 ) == 0 ? false : true;
			}
		}

		/// <summary>
		/// Config.MainOptionsButton is by default true
		/// </summary>
		public static bool MainOptionsButton
		{
			set
			{
				SetDWORD(HKCU, "MainOptionsButton", value == true ? 1 : 0 );
			}
			get
			{
				// The default is 1, so this setting and the three tab settings below read true
				// until they are set to false.
				return GetDWORD(HKCU, "MainOptionsButton", 1 ) == 0 ? false : true;
			}
		}
        
		/// <summary>
		/// Config.OptionsAdministratorTab
		/// </summary>
		public static bool OptionsAdministratorTab
		{
			set
			{
				SetDWORD(HKCU, "OptionsAdministratorTab", value == true ? 1 : 0 );
			}
			get
			{
				return GetDWORD(HKCU, "OptionsAdministratorTab", 1 ) == 0 ? false : true;
			}
		}

		/// <summary>
		/// Config.OptionsTimerTab
		/// </summary>
		public static bool OptionsTimerTab
		{
			set
			{
				SetDWORD(HKCU, "OptionsTimerTab", value == true ? 1 : 0 );
			}
			get
			{
				return GetDWORD(HKCU, "OptionsTimerTab", 1 ) == 0 ? false : true;
			}
		}
        
		/// <summary>
		/// Config.OptionsNotificationTab
		/// </summary>
		public static bool OptionsNotificationTab
		{
			set
			{
				SetDWORD(HKCU, "OptionsNotificationTab", value == true ? 1 : 0 );
			}
			get
			{
				return GetDWORD(HKCU, "OptionsNotificationTab", 1 ) == 0 ? false : true;
			}
		}

		/// <summary>
		/// Config.NotifyFormMoveDelay
		/// </summary>
		public static int NotifyFormMoveDelay
		{
			set
			{
				// Stored as text rather than as a DWORD, and parsed back on read.
				SetString(HKCU, "NotifyFormMoveDelay", value.ToString() );
			}
			get
			{
				try
				{
					// A missing value yields the default's text, which parses to 10000. Stored
					// text that isn't a number raises FormatException and falls to the catch.
					return Convert.ToInt32(GetString(HKCU, "NotifyFormMoveDelay", DefaultNotifyFormMoveDelay.ToString()));
				}
				catch(System.FormatException)
				{
					return DefaultNotifyFormMoveDelay;
				}
			}
		}
        
		/// <summary>
		/// Config.NotifyFormOpacity
		/// </summary>
		public static double NotifyFormOpacity
		{
			set
			{
				SetString(HKCU, "NotifyFormOpacity", value.ToString() );
			}
			get
			{
				string NotifyFormOpacityString = GetString(HKCU, "NotifyFormOpacity");
				if( NotifyFormOpacityString == string.Empty )
					return 0.75;
				return Convert.ToDouble( NotifyFormOpacityString );
			}
		}

		/// <summary>
		/// Config.TimerMode
		/// </summary>
		public static string TimerMode
		{
			set
			{
				// Only "at" and "in" are kept, matched case-insensitively. Any other value, for
				// example "later", is stored as "now".
				switch( value.ToLower() )
				{
					case "at":
						SetString(HKCU, "TimerMode", "at");
						break;
					case "in":
						SetString(HKCU, "TimerMode", "in");
						break;
					default:
						SetString(HKCU, "TimerMode", "now");
						break;
				}
			}
			get
			{
				// Returns an empty string, not "now", when no mode has been stored.
				return GetString(HKCU, "TimerMode").ToLower();
			}
		}
	}
}
