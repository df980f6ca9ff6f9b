/*
 * Writes messages to the Windows event log using the product name as source, and provides an
 * otherwise empty exception window titled with that name.
 */
using System;
using System.Windows.Forms;

namespace NorviRex
{
	public struct Exceptions
	{
		public void WriteEventLogEntry(string message, System.Diagnostics.EventLogEntryType type)
		{
			System.Diagnostics.EventLog MyEventLog = new System.Diagnostics.EventLog();
			try
			{
				// The source must be set before WriteEntry is called. The finally block releases
				// the log even when writing throws.
				MyEventLog.Source = Application.ProductName;
				MyEventLog.WriteEntry(message, type);
			}
			finally
			{
				MyEventLog.Close();
				MyEventLog.Dispose();
			}
		}
	}
	public class ExceptionForm : System.Windows.Forms.Form
	{
		public ExceptionForm()
		{
			InitializeComponent();
			this.Text = "Exception in " + Application.ProductName;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(302, 286);
			this.Name = "Exceptions";
			this.Text = "Exception";
		}
		#endregion

	}
}
