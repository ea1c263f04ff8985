namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// Summary description for Category.
	/// </summary>
	/// <summary>
	/// These categories are predefined.
	/// Their string values must match up with the DB (log2_category).
	/// </summary>
	public enum Category
	{
		/// <summary>
		/// Values are distinct powers of two, so categories can be combined or tested as bit flags.
		/// </summary>
		TraceHigh = 1,
		TraceLow = 2,
		Info = 4,
		Warning = 8,
		Security = 16,
		Error = 32,
		FatalError = 64,
		Audit = 128,
		RemoteCall = 256,
		RemoteReturn = 512,
	}
}
