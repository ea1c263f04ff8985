/*
 * Keeps one logging context per thread in a thread-static field and builds record lines from it.
 * The constructor fixes the output listener and the verbose level once. StartLogging replaces the
 * thread's context, Add fills it through Set, and every Log call goes through Write, which asks
 * PersistenceCheck before it builds a line. A thread without a context gets one with a new Guid on
 * first use through Current, so logging before StartLogging still works. The LogContext property
 * hands over the same object, while EncodeLogLinkInfo and DecodeLogLinkInfo copy a context as
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Text;

using Minerex.Financial.Core.Logging.Configuration;
using Minerex.Financial.Core.Logging.Properties;

namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// The default ILogContextHelper implementation, which LogContextHelperFactory loads when
	/// appSettings names no other. Records go to the TraceListener that the
	/// &lt;Minerex.Financial.Core.LoggingImplementation&gt; section names, or to
	/// System.Diagnostics.Trace when there is no section.
	/// </summary>
	public class LogContextHelperApi : ILogContextHelper
	{
		#region Data
		private const string VerboseLevelConfigKey = "TDLSVerboseLevel";

		// Each thread has its own current context.
		[ThreadStatic]
		private static LogContextItem _context;

		/// <summary>
		/// Stays null when there is no configuration section, and Write then uses
		/// System.Diagnostics.Trace instead. One instance serves every thread, which is why Write
		/// locks on it.
		/// </summary>
		private readonly TraceListener _provider;
		/// <summary>
		/// Medium unless appSettings overrides it. At Medium, Warning, Info and the always-kept
		/// categories are written, but the trace and remote-call categories are not.
		/// </summary>
		private readonly VerboseLevel _verboseLevel = VerboseLevel.Medium;
		#endregion

		#region Constructors
		public LogContextHelperApi()
		{
			ILoggingImplementationConfig config = LoggingImplementationConfigManager.Configuration;
			if (config != null)
			{
				try
				{
					// Passing true to Type.GetType makes an unresolvable name throw. That failure,
					// a failing constructor, or a type that is not a TraceListener all reach the
					// catch below.
					_provider = (TraceListener)Activator.CreateInstance(Type.GetType(config.LoggingImplementationProvider, true));
				}
				catch (Exception e)
				{
					throw new ConfigurationErrorsException(Resources.ExceptionCreatingLoggingImplementationProvider, e);
				}
			}

			// A missing or empty value keeps the default. Any other value goes to Enum.Parse,
			// which throws for text it cannot parse, so construction fails.
			string verboseLevel = ConfigurationSettings.AppSettings[VerboseLevelConfigKey];
			if ((verboseLevel != null) && (verboseLevel.Length != 0))
			{
				_verboseLevel = (VerboseLevel)Enum.Parse(typeof(VerboseLevel), verboseLevel);
			}
		}
		#endregion

		#region ILogContextHelper Members

		public ILogContext LogContext
		{
			get
			{
				return _context;
			}
			set
			{
				// Null passes the cast and clears the thread's context; any other ILogContext must
				// be a LogContextItem or the cast throws.
				_context = (LogContextItem)value;
			}
		}

		public void StartLogging(IDictionary properties, string appName, string appVersion)
		{
			// The new context replaces whatever the thread had, so properties from an earlier
			// session do not carry over.
			_context = new LogContextItem(Guid.NewGuid());
			if (properties != null)
			{
				foreach (DictionaryEntry entry in properties)
				{
					Set(entry.Key, entry.Value);
				}
			}
			// These are set after the dictionary entries, so they win if the dictionary also holds
			// ApplicationName or ApplicationVersion.
			Set(CoreProperty.ApplicationName, appName);
			Set(CoreProperty.ApplicationVersion, appVersion);
		}

		public void EndLogging()
		{
			_context = null;
		}

		/// <summary>
		/// Every Add overload goes through Set. Example: Add(CoreProperty.ElapsedTime, 1.5) stores
		/// ElapsedTime=1.5 even when the current culture uses comma decimals.
		/// </summary>
		public void Add(Enum property, string propertyValue)
		{
			Set(property, propertyValue);
		}

		public void Add(Enum property, double propertyValue)
		{
			Set(property, propertyValue);
		}

		public void Add(Enum property, int propertyValue)
		{
			Set(property, propertyValue);
		}

		public void Add(Enum property, Enum propertyValue)
		{
			Set(property, propertyValue);
		}

		public void Add(string property, string propertyValue)
		{
			Set(property, propertyValue);
		}

		public void Add(string property, double propertyValue)
		{
			Set(property, propertyValue);
		}

		public void Add(string property, int propertyValue)
		{
			Set(property, propertyValue);
		}

		public void Add(string property, Enum propertyValue)
		{
			Set(property, propertyValue);
		}

		public ILogContext Log(Enum eventCode, Category category)
		{
			return Write(eventCode, category, null);
		}

		public ILogContext Log(Enum eventCode, Category category, Exception exception)
		{
			return Write(eventCode, category, exception);
		}

		public ILogContext Log(Enum eventCode, Category category, string propertyValue)
		{
			return Write(eventCode, category, propertyValue);
		}

		public VerboseLevel GetVerboseLevel()
		{
			return _verboseLevel;
		}

		public bool PersistenceCheck(Enum eventCode, Category category)
		{
			VerboseLevel required;
			// Only the category decides; eventCode plays no part. Example: at level Low, Warning
			// needs Low and passes, but Info needs Medium and fails, because the comparison uses
			// the underlying enum values.
			switch (category)
			{
				case Category.Warning:
					required = VerboseLevel.Low;
					break;
				case Category.Info:
					required = VerboseLevel.Medium;
					break;
				case Category.TraceLow:
				case Category.RemoteCall:
				case Category.RemoteReturn:
					required = VerboseLevel.High;
					break;
				case Category.TraceHigh:
					required = VerboseLevel.VeryHigh;
					break;
				default:
					// Security, Error, FatalError and Audit are always kept.
					required = VerboseLevel.VeryLow;
					break;
			}
			return GetVerboseLevel() >= required;
		}

		/// <summary>
		/// The message Guid and each property as name=value, separated by ';'; names and values
		/// are escaped, so neither separator can occur in them.
		/// </summary>
		public string EncodeLogLinkInfo()
		{
			LogContextItem context = Current;
			// This reads Current, so encoding on a thread with no context creates one first.
			// Example: a Guid g with Message=a;b gives
			// "g;ApplicationName=App;ApplicationVersion=1.0;Message=a%3Bb".
			StringBuilder linkInfo = new StringBuilder(context.MsgId.ToString());
			foreach (KeyValuePair<string, string> property in context.Properties)
			{
				linkInfo.Append(';').Append(Uri.EscapeDataString(property.Key)).Append('=').Append(Uri.EscapeDataString(property.Value));
			}
			return linkInfo.ToString();
		}

		public void DecodeLogLinkInfo(string linkInfo)
		{
			// The first part must parse as a Guid or Guid.Parse throws. Escaping leaves each later
			// part with exactly one '='. The decoded context replaces the thread's context rather
			// than merging into it.
			string[] parts = linkInfo.Split(';');
			LogContextItem context = new LogContextItem(Guid.Parse(parts[0]));
			for (int i = 1; i < parts.Length; i++)
			{
				string[] property = parts[i].Split('=');
				context.Properties[Uri.UnescapeDataString(property[0])] = Uri.UnescapeDataString(property[1]);
			}
			_context = context;
		}

		public Guid GetMsgId()
		{
			return Current.MsgId;
		}

		public string GetMsgIdForDisplay()
		{
			return GetMsgId().ToString();
		}

		public void ConditionalClearContext()
		{
			// Only a context without a UserID is cleared, so a context bound to a user survives. A
			// missing context stays null.
			if ((_context == null) || !_context.Properties.ContainsKey(CoreProperty.UserID.ToString()))
			{
				_context = null;
			}
		}

		public void ConditionalClearContext(string userID, string sessionID)
		{
			string contextUserID;
			// A different UserID throws and leaves the context in place. A matching UserID, no
			// UserID or no context all end with the context cleared; the comparison is ordinal and
			// case-sensitive.
			if ((_context != null) && _context.Properties.TryGetValue(CoreProperty.UserID.ToString(), out contextUserID) && (contextUserID != userID))
			{
				throw new InvalidOperationException(string.Format("The logging context of user {0} was not cleared for user {1} (session {2}).", contextUserID, userID, sessionID));
			}
			_context = null;
		}

		#endregion

		#region Private Members

		/// <summary>
		/// The thread's context, created when the thread has none.
		/// </summary>
		private static LogContextItem Current
		{
			get
			{
				// Because of this lazy creation, Set, GetMsgId and Write never see null.
				if (_context == null)
				{
					_context = new LogContextItem(Guid.NewGuid());
				}
				return _context;
			}
		}

		/// <summary>
		/// Sets a property by name: enums by their names, numbers as invariant-culture text.
		/// </summary>
		private static void Set(object property, object propertyValue)
		{
			Current.Properties[Convert.ToString(property, CultureInfo.InvariantCulture)] = Convert.ToString(propertyValue, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Writes one record line when PersistenceCheck lets it through: UTC time, message Guid,
		/// category, event, the context's properties and the text.
		/// </summary>
		private ILogContext Write(Enum eventCode, Category category, object text)
		{
			LogContextItem context = Current;
			if (PersistenceCheck(eventCode, category))
			{
				StringBuilder record = new StringBuilder();
				// The "o" format with the invariant culture gives the same timestamp text in every
				// culture.
				record.AppendFormat(CultureInfo.InvariantCulture, "{0:o} {1} {2} {3}", DateTime.UtcNow, context.MsgId, category, eventCode);
				foreach (KeyValuePair<string, string> property in context.Properties)
				{
					record.Append(' ').Append(property.Key).Append('=').Append(property.Value);
				}
				// Append(object) uses ToString, so an Exception adds its type and message, and its
				// stack trace when it has one. Null text leaves only a trailing space.
				record.Append(' ').Append(text);

				if (_provider == null)
				{
					Trace.WriteLine(record.ToString());
					Trace.Flush();
				}
				else
				{
					// Holding the lock keeps each record's WriteLine and Flush together when
					// threads share the listener.
					lock (_provider)
					{
						_provider.WriteLine(record.ToString());
						_provider.Flush();
					}
				}
			}
			// The context is returned even when the record was filtered out.
			return context;
		}
		#endregion
	}
}
