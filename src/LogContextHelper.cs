/*
 * Static entry point for logging. The static constructor builds a shared dummy context and asks
 * LogContextHelperFactory for an ILogContextHelper. The factory loads the type named in the
 * TDLSLogContextHelperImplementation app setting, or a default type, and creates it by reflection.
 * Each public member forwards to that helper when it is not null. Otherwise the member does
 * nothing or returns a fixed fallback: the dummy context, VeryLow, false, String.Empty or
 * Guid.Empty.
 */
using System;
using System.Collections;

namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// This static class is the singleton LogHelper Threadsafe wrapper.
	/// It calls the respective  TDLSLogHelper implementation.
	/// </summary>
	public class LogContextHelper
	{
		#region Data

		/// <summary>
		/// Set once in the static constructor and never reassigned. Every public member checks it
		/// for null before forwarding.
		/// </summary>
		private static ILogContextHelper helperApi;
		/// <summary>
		/// Shared by all callers. It is handed out instead of null whenever no helper exists.
		/// </summary>
		private static ILogContext _dummyItem;

		#endregion

		#region constructor
		// Hide the constructor; singleton
		private LogContextHelper() {}

		/// <summary>
		/// Runs once, before any member is first used. If the factory throws, for example a
		/// ConfigurationException when the type name cannot be loaded, the runtime wraps it in
		/// TypeInitializationException, and every later access to this class throws too.
		/// </summary>
		static LogContextHelper()
		{
			_dummyItem = new DummyLogContext();
			LogContextHelperFactory factory = new LogContextHelperFactory();
			helperApi = factory.CreateLogContextHelper();
		}


		#endregion

		#region LogHelperAPI Implementation

		/// <summary>
		/// With no helper the setter is silently ignored, so a following get returns the dummy
		/// context, not the value just assigned.
		/// </summary>
		public static ILogContext LogContext
		{
			get
			{
				if (helperApi != null)
				{
					return helperApi.LogContext;
				}
				else
				{
					return _dummyItem;
				}
			}
			set
			{
				if (helperApi != null)
				{
					helperApi.LogContext = value;
				}
			}
		}

		public static void StartLogging(IDictionary properties, string appName, string appVersion)
		{
			if (helperApi != null)
			{
				helperApi.StartLogging(properties, appName, appVersion);
			}
		}

		public static void EndLogging()
		{
			if (helperApi != null)
			{
				helperApi.EndLogging();
			}
		}

		public static void Add(Enum property, string propertyValue)
		{
			if (helperApi != null)
			{
				helperApi.Add(property, propertyValue);
			}
		}

		public static void Add(Enum property, double propertyValue)
		{
			if (helperApi != null)
			{
				helperApi.Add(property, propertyValue);
			}
		}

		public static void Add(Enum property, int propertyValue)
		{
			if (helperApi != null)
			{
				helperApi.Add(property, propertyValue);
			}
		}

		public static void Add(Enum property, Enum propertyValue)
		{
			if (helperApi != null)
			{
				helperApi.Add(property, propertyValue);
			}
		}

		public static void Add(string property, string propertyValue)
		{
			if (helperApi != null)
			{
				helperApi.Add(property, propertyValue);
			}
		}

		public static void Add(string property, double propertyValue)
		{
			if (helperApi != null)
			{
				helperApi.Add(property, propertyValue);
			}
		}

		public static void Add(string property, int propertyValue)
		{
			if (helperApi != null)
			{
				helperApi.Add(property, propertyValue);
			}
		}

		public static void Add(string property, Enum propertyValue)
		{
			if (helperApi != null)
			{
				helperApi.Add(property, propertyValue);
			}
		}

		/// <summary>
		/// Each of the three Log overloads returns the helper's result. Without a helper they
		/// return the shared dummy context rather than null.
		/// </summary>
		public static ILogContext Log(Enum eventCode, Category category)
		{
			if (helperApi != null)
			{
				return helperApi.Log(eventCode, category);
			}
			else
			{
				return _dummyItem;
			}
		}

		public static ILogContext Log(Enum eventCode, Category category, Exception exception)
		{
			if (helperApi != null)
			{
				return helperApi.Log(eventCode, category, exception);
			}
			else
			{
				return _dummyItem;
			}
		}

		public static ILogContext Log(Enum eventCode, Category category, string info)
		{
			if (helperApi != null)
			{
				return helperApi.Log(eventCode, category, info);
			}
			else
			{
				return _dummyItem;
			}
		}

		/// <summary>
		/// VeryLow is the lowest level, 0, used when no helper exists.
		/// </summary>
		public static VerboseLevel GetVerboseLevel()
		{
			if (helperApi != null)
			{
				return helperApi.GetVerboseLevel();
			}
			else
			{
				return VerboseLevel.VeryLow;
			}
		}

		/// <summary>
		/// Returning false means callers that gate persistence on this check skip it entirely when
		/// no helper exists.
		/// </summary>
		public static bool PersistenceCheck(Enum eventCode, Category category)
		{
			if (helperApi != null)
			{
				return helperApi.PersistenceCheck(eventCode, category);
			}
			else
			{
				// no logging.
				return false;
			}
		}

		public static string EncodeLogLinkInfo()
		{
			if (helperApi != null)
			{
				return helperApi.EncodeLogLinkInfo();
			}
			else
			{
				return String.Empty;
			}
		}

		public static void DecodeLogLinkInfo(string linkInfo)
		{
			if (helperApi != null)
			{
				helperApi.DecodeLogLinkInfo(linkInfo);
			}
		}

		/// <summary>
		/// With no helper, both message id accessors return empty values: Guid.Empty here and
		/// String.Empty in GetMsgIdForDisplay.
		/// </summary>
		public static Guid GetMsgId()
		{
			if (helperApi != null)
			{
				return helperApi.GetMsgId();
			}
			else
			{
				return Guid.Empty;
			}
		}

		public static string GetMsgIdForDisplay()
		{
			if (helperApi != null)
			{
				return helperApi.GetMsgIdForDisplay();
			}
			else
			{
				return String.Empty;
			}
		}

		public static void ConditionalClearContext()
		{
			if (helperApi != null)
			{
				helperApi.ConditionalClearContext();
			}
		}

		/// <summary>
		/// This only forwards. Any rule about when the context is cleared lives in the helper
		/// implementation.
		/// </summary>
		public static void ConditionalClearContext(string userID, string sessionID)
		{
			if (helperApi != null)
			{
				helperApi.ConditionalClearContext(userID, sessionID);
			}
		}
		#endregion
	}
}
