/*
 * Each test starts its own context and so gets its own message Guid. RecordsOf uses that Guid to
 * pick the test's lines out of the listener's shared list, which grows for the whole run. Together
 * the tests cover property formatting, verbose-level filtering, per-thread contexts, handing a
 * context over by reference or by link string, and clearing by user.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace Minerex.Financial.Core.Logging.Tests
{
	/// <summary>
	/// Through the static facade, as an application calls it; the tests' app.config names
	/// RecordingTraceListener as the provider and sets TDLSVerboseLevel to Low.
	/// </summary>
	public class LogContextHelperTests
	{
		private static string[] RecordsOf(Guid msgId)
		{
			// Takes the same lock the listener takes when adding, so a read never overlaps a
			// write.
			lock (RecordingTraceListener.Records)
			{
				return RecordingTraceListener.Records.Where(record => record.Contains(msgId.ToString())).ToArray();
			}
		}

		/// <summary>
		/// A real thread has its own thread-static context. Join makes the action's results visible
		/// before the asserts.
		/// </summary>
		private static void RunOnAnotherThread(ThreadStart action)
		{
			Thread thread = new Thread(action);
			thread.Start();
			thread.Join();
		}

		[Fact]
		public void LogWritesTheContextToTheProvider()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// With ',' as the decimal separator, the record still shows ElapsedTime=1.5, which
			// proves Set formats with the invariant culture. The culture is restored before
			// logging.
			CultureInfo commaDecimals = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			commaDecimals.NumberFormat.NumberDecimalSeparator = ",";
			CultureInfo.CurrentCulture = commaDecimals;
			try
			{
				LogContextHelper.StartLogging(new Hashtable { { CoreProperty.HostName, "host1" } }, "App", "1.0");
				LogContextHelper.Add(CoreProperty.ElapsedTime, 1.5);
				LogContextHelper.Add("Tries", 1);
				// A second Add under the same name replaces the first, so the record holds Tries=2
				// once.
				LogContextHelper.Add("Tries", 2);
				LogContextHelper.Add(CoreProperty.ELBCategory, Category.Audit);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
			// At level Low, Warning passes PersistenceCheck and Error is always kept, so both
			// records are written.
			ILogContext context = LogContextHelper.Log(CoreEvent.Message, Category.Warning, "hello");
			LogContextHelper.Log(CoreEvent.Exception, Category.Error, new InvalidOperationException("boom"));
			Guid msgId = LogContextHelper.GetMsgId();

			Assert.Same(LogContextHelper.LogContext, context);
			Assert.Equal(msgId.ToString(), LogContextHelper.GetMsgIdForDisplay());
			string[] records = RecordsOf(msgId);
			Assert.Equal(2, records.Length);
			Assert.Matches(" " + msgId + " Warning Message .* hello$", records[0]);
			foreach (string property in new string[] { "HostName=host1", "ApplicationName=App", "ApplicationVersion=1.0", "ElapsedTime=1.5", "Tries=2", "ELBCategory=Audit" })
			{
				Assert.Contains(" " + property + " ", records[0]);
			}
			Assert.Contains(" Error Exception ", records[1]);
			Assert.Contains("System.InvalidOperationException: boom", records[1]);
		}

		[Fact]
		public void OnlyWhatTheVerboseLevelAllowsIsWritten()
		{
			LogContextHelper.StartLogging(null, "App", "1.0");
			// Info needs Medium and is dropped at Low, while Error is kept, leaving a single
			// record.
			LogContextHelper.Log(CoreEvent.Message, Category.Info, "left out");
			LogContextHelper.Log(CoreEvent.SystemFailure, Category.Error, "kept");

			Assert.Equal(VerboseLevel.Low, LogContextHelper.GetVerboseLevel());
			Assert.False(LogContextHelper.PersistenceCheck(CoreEvent.Message, Category.Info));
			Assert.EndsWith(" kept", Assert.Single(RecordsOf(LogContextHelper.GetMsgId())));
		}

		[Fact]
		public void ContextStaysOnItsThreadUntilHandedOnOrEnded()
		{
			LogContextHelper.StartLogging(null, "App", "1.0");
			ILogContext context = LogContextHelper.LogContext;
			Guid msgId = LogContextHelper.GetMsgId();
			Guid own = Guid.Empty, handed = Guid.Empty;

			RunOnAnotherThread(() =>
			{
				// This thread starts without a context, so GetMsgId creates one with a new Guid.
				// Assigning the captured context then shares the main thread's object.
				own = LogContextHelper.GetMsgId();
				LogContextHelper.LogContext = context;
				handed = LogContextHelper.GetMsgId();
			});
			LogContextHelper.EndLogging();

			Assert.NotEqual(msgId, own);
			Assert.Equal(msgId, handed);
			Assert.Null(LogContextHelper.LogContext);
			// After EndLogging, GetMsgId creates a fresh context, so the Guid differs.
			Assert.NotEqual(msgId, LogContextHelper.GetMsgId());
		}

		[Fact]
		public void LinkCarriesTheContextToAnotherThread()
		{
			LogContextHelper.StartLogging(null, "App", "1.0");
			// The value holds ';', '=' and a literal "%20" to show that escaping round-trips them
			// exactly. The record shows the value unescaped.
			LogContextHelper.Add(CoreProperty.Message, "a;b=c%20 d");
			string link = LogContextHelper.EncodeLogLinkInfo();
			Guid msgId = LogContextHelper.GetMsgId();
			LogContextHelper.EndLogging();
			Guid decoded = Guid.Empty;

			RunOnAnotherThread(() =>
			{
				LogContextHelper.DecodeLogLinkInfo(link);
				decoded = LogContextHelper.GetMsgId();
				// Audit is kept at every verbose level, so the decoded context's record is
				// written.
				LogContextHelper.Log(CoreEvent.DecodedLogLinkInfo, Category.Audit, "decoded");
			});

			Assert.Equal(msgId, decoded);
			Assert.Contains(" ApplicationName=App ApplicationVersion=1.0 Message=a;b=c%20 d decoded", Assert.Single(RecordsOf(msgId)));
		}

		[Fact]
		public void ContextIsClearedOnlyForItsOwnUser()
		{
			LogContextHelper.StartLogging(null, "App", "1.0");
			LogContextHelper.Add(CoreProperty.UserID, "alice");
			ILogContext context = LogContextHelper.LogContext;

			// The context has a UserID, so the no-argument overload leaves it in place.
			LogContextHelper.ConditionalClearContext();
			Assert.Same(context, LogContextHelper.LogContext);

			// "bob" differs from the stored "alice", so the call throws and the context stays.
			InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => LogContextHelper.ConditionalClearContext("bob", "session42"));
			Assert.Contains("alice", e.Message);
			Assert.Contains("bob", e.Message);
			Assert.Contains("session42", e.Message);
			Assert.Same(context, LogContextHelper.LogContext);

			LogContextHelper.ConditionalClearContext("alice", "session1");
			Assert.Null(LogContextHelper.LogContext);

			// A new context has no UserID, so the no-argument overload clears it.
			LogContextHelper.StartLogging(null, "App", "1.0");
			LogContextHelper.ConditionalClearContext();
			Assert.Null(LogContextHelper.LogContext);
		}
	}
}
