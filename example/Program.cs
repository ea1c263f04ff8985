/*
 * Starts a logging session on the main thread with host, process and user properties, then logs an
 * Info record, a TraceLow record and a caught exception. It encodes the context as a string for a
 * worker thread, which logs under the same message Guid. Finally it prints that Guid and ends
 * logging.
 */
using System;
using System.Collections;
using System.Threading;

namespace Minerex.Financial.Core.Logging.Example
{
	/// <summary>
	/// Logs through LogContextHelper; App.config sends the records to a ConsoleTraceListener at
	/// verbose level Medium, so the TraceLow record is left out.
	/// </summary>
	public class Program
	{
		public static void Main()
		{
			Hashtable properties = new Hashtable();
			properties[CoreProperty.HostName] = Environment.MachineName;
			properties[CoreProperty.ProcessID] = Environment.ProcessId;
			LogContextHelper.StartLogging(properties, "Example", "1.0");
			LogContextHelper.Add(CoreProperty.UserID, "alice");

			LogContextHelper.Log(CoreEvent.ApplicationInitialization, Category.Info, "started");
			LogContextHelper.Log(CoreEvent.Message, Category.TraceLow, "left out below the verbose level");
			try
			{
				throw new InvalidOperationException("something failed");
			}
			catch (Exception e)
			{
				LogContextHelper.Log(CoreEvent.SystemFailure, Category.Error, e);
			}

			string link = LogContextHelper.EncodeLogLinkInfo();
			Thread worker = new Thread(() =>
			{
				// The worker has no context of its own. Decoding gives it the main thread's Guid
				// and properties; without this step, its first log call would create a context
				// with a new Guid.
				LogContextHelper.DecodeLogLinkInfo(link);
				LogContextHelper.Log(CoreEvent.DecodedLogLinkInfo, Category.Info, "on a second thread");
			});
			worker.Start();
			worker.Join();

			Console.WriteLine("Message id: " + LogContextHelper.GetMsgIdForDisplay());
			LogContextHelper.EndLogging();
		}
	}
}
