using System;
using System.Configuration;

namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// This class is an internal class to TDLS.
	/// It gets the LogContextHelper Implementation 
	/// for TDLS.  It is extensible, in that other 
	/// Minerex Businesses can create their own 
	/// implementation of LogContextHelper and hook
        /// up and configure a Factory class implementing ILogContextHelperFactory
	/// that returns their class as the Implementation.
	/// </summary>
	public class LogContextHelperFactory : ILogContextHelperFactory
	{
		#region Data
		private const string DefaultLogContextHelperImplementationTypeReference       = "Minerex.Financial.Core.Logging.LogContextHelperApi, Minerex.Financial.Core.Logging.LoggingInterface";
		private const string LogContextHelperImplementationConfigKey   = "TDLSLogContextHelperImplementation";
		#endregion

		#region ILogContextHelperFactory Members

		public ILogContextHelper CreateLogContextHelper()
		{
			ILogContextHelper helperApi = null;

			// Get from the Web Config File... if not specifed, then get the default.
			string implementationType = ConfigurationSettings.AppSettings[LogContextHelperImplementationConfigKey];
			// A missing or empty appSettings entry both fall back to the built-in default type
			// reference, so configuration can only override the default, never disable it.
			if ((implementationType == null) || (implementationType.Length == 0))
			{
				// no Configuartion entry
				implementationType = DefaultLogContextHelperImplementationTypeReference;
			}

			// First get the type 
			Type helperApiType = Type.GetType(implementationType, false);
				
			// Type.GetType was asked not to throw, so an unresolvable name is reported here with
			// the configured string in the message.
			if (helperApiType == null)
			{
				throw new ConfigurationException(string.Format("Error loading LogContextHelper Implementation Type: {0}.", implementationType ));
			}
				
			// The type must have a public parameterless constructor; a type that does not
			// implement ILogContextHelper fails at this cast with InvalidCastException.
			helperApi = (ILogContextHelper) Activator.CreateInstance(helperApiType);

			return helperApi;
		}

		#endregion
	}
}
