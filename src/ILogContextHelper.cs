using System;
using System.Collections;

namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// Summary description for ILogContextHelper.
	/// </summary>
	public interface ILogContextHelper
	{
		/// <summary>
		/// The static wrapper forwards every call here unchanged when a provider exists, so
		/// implementations must tolerate calls from multiple threads.
		/// </summary>
		ILogContext LogContext {get; set;}

		void StartLogging(IDictionary properties, string appName, string appVersion);

		void EndLogging();

		void Add(System.Enum property, string propertyValue);
		void Add(System.Enum property, double propertyValue);
		void Add(System.Enum property, int propertyValue);
		void Add(System.Enum property, System.Enum propertyValue);
		void Add(string property, string propertyValue);
		void Add(string property, double propertyValue);
		void Add(string property, int propertyValue);
		void Add(string property, System.Enum propertyValue);

		#region 3 methods for logging

		/// <summary>
		/// Each Log overload returns the context so calls can be chained; the wrapper returns a
		/// do-nothing context when no provider is loaded.
		/// </summary>
		ILogContext Log(Enum eventCode, Category category);
		ILogContext Log(Enum eventCode, Category category, Exception exception);
		ILogContext Log(Enum eventCode, Category category, string propertyValue);

		#endregion

		/// <summary>
		/// The wrapper reports VeryLow when no provider is loaded.
		/// </summary>
		VerboseLevel GetVerboseLevel();

		/// Checks global setting for persistence before invoking persistence action.
		/// Ensures low-impact on system performance.
		bool PersistenceCheck(Enum eventCode, Category category);

		/// Create the LoginLinkInfo from the LogServer based on the Message Guid.
		string EncodeLogLinkInfo();

		/// Retrieves the message guid from the log link info passed in. 
		/// Uses Message guid to call Log Service interface to get the rest of the values for the ILogContext to return.
		void DecodeLogLinkInfo(string linkInfo);


		/// Retrieves the MsgId from the current ILogContext
		Guid GetMsgId();

		/// Retrieves the MsgId from the current ILogContext
		string GetMsgIdForDisplay();

		#region Conditional ClearContext methods

		/// <summary>
		/// clear the logging context only if no context exists.
		/// </summary>
		void ConditionalClearContext();
		
		/// <summary>
		/// clear the logging context only if given user id matches or if no context exists.
		/// </summary>
		/// <param name="userID">The user id - if currently used, the clear won't happen.
		/// Normally an enum value is passed in for the user id matching; however,
		/// a string is also accepted to allow callers to not find the user id 
		/// during exception processing - which means the request is not over.</param>
		/// <param name="sessionID">The session id - only used for display in the exception.</param>
		void ConditionalClearContext(string userID, string sessionID);

		#endregion
	}
}
