using System.Configuration;

namespace Minerex.Financial.Core.Logging.Configuration
{
	/// <summary>
	///		Used to retrieve the Logging implementing configuration
	/// </summary>
	public sealed class LoggingImplementationConfigManager
	{
		private LoggingImplementationConfigManager()
		{
		}

		#region Private Member Variables
		private const string CONFIGURATION_SECTION_NAME = "Minerex.Financial.Core.LoggingImplementation";

		#endregion

		#region Public Methods
		public static string ConfigurationSectionName
		{
			get{return(CONFIGURATION_SECTION_NAME);}
		}
		
		/// <summary>
		///		retrieves the Logging implementing configuration, loading it using 
		///		Configuration Manager if not already loaded
		/// </summary>
		public static ILoggingImplementationConfig Configuration
		{
			get
			{
				// The section is read lazily on first access; if it is absent, GetSection yields
				// null and every access retries the lookup.
				if (null == _config)
					LoggingImplementationConfigManager.Refresh();

				return(_config);
			}
			// Assigning a value bypasses the configuration file, for example to inject settings;
			// Refresh overwrites it.
			set
			{
				_config = value;
			}
		}

		/// <summary>
		///		reloads the Logging implementing configuration
		/// </summary>
		public static void Refresh()
		{
			_config = (ILoggingImplementationConfig)ConfigurationManager.GetSection(LoggingImplementationConfigManager.CONFIGURATION_SECTION_NAME);
		}
		#endregion

		private static ILoggingImplementationConfig _config = null;
	}
}
