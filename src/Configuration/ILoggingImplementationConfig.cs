namespace Minerex.Financial.Core.Logging.Configuration
{
	/// <summary>
	///		Interface to hold the actual logging implementation configuration.
	/// </summary>
	public interface ILoggingImplementationConfig
	{
		/// <summary>
		/// Read-only here; the concrete class adds a setter for XmlSerializer.
		/// </summary>
		string LoggingImplementationProvider{ get;}
	}
}
