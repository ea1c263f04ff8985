using System.Collections.Generic;
using System.Diagnostics;

namespace Minerex.Financial.Core.Logging.Tests
{
	/// <summary>
	/// The logging implementation provider that the tests' app.config names: it keeps every
	/// record written to it.
	/// </summary>
	public class RecordingTraceListener : TraceListener
	{
		public static readonly List<string> Records = new List<string>();

		public override void Write(string message)
		{
			lock (Records)
			{
				Records.Add(message);
			}
		}

		public override void WriteLine(string message)
		{
			Write(message);
		}
	}
}
