namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// Summary description for ILogContextHelperFactory.
	/// </summary>
	public interface ILogContextHelperFactory
	{
		/// <summary>
		/// Implementations return the provider behind LogContextHelper; the returned object is used
		/// for the lifetime of the AppDomain.
		/// </summary>
		ILogContextHelper CreateLogContextHelper();
	}
}
