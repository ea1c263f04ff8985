/*
 * Holds the single provider string of the logging implementation configuration section.
 * SecuritySectionHandler fills it by running XmlSerializer over the section's XML, which requires
 * the parameterless constructor and the public setter. Two instances are equal only when their
 * runtime types match exactly and their provider strings are equal.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.Financial.Core.Logging.Configuration
{
	/// <summary>
	/// The root name must equal the section's element name, or deserializing section.OuterXml
	/// fails.
	/// </summary>
	[XmlRoot("Minerex.Financial.Core.LoggingImplementation")]				
	public class LoggingImplementationConfig : ILoggingImplementationConfig
	{
		#region Constructors
		public LoggingImplementationConfig()
		{
		}

		public LoggingImplementationConfig(string loggingImplementationProvider)
		{
			this._loggingImplementationProvider = loggingImplementationProvider;
		}
		#endregion

		#region ILoggingImplementationConfig Members

		public virtual string LoggingImplementationProvider
		{
			get
			{
				return _loggingImplementationProvider;
			}
			set
			{
				_loggingImplementationProvider = value;
			}
		}
		#endregion

		#region Object Overrides
		public override bool Equals(object obj)
		{
			// Because this compares exact runtime types, a subclass instance never equals a base
			// instance, even with the same provider.
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}

			LoggingImplementationConfig that = (LoggingImplementationConfig)obj;

			return( that.LoggingImplementationProvider == this.LoggingImplementationProvider);
		}

		public override int GetHashCode()
		{
			// string.Concat turns a null provider into an empty string, so hashing a null provider
			// does not throw.
			return (string.Concat(new object[] { this.LoggingImplementationProvider }).GetHashCode());
		}

		#endregion

		private string _loggingImplementationProvider;
	}
}
