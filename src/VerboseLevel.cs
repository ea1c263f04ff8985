namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// Summary description for VerboseLevel.
	/// </summary>
	public enum VerboseLevel
	{
		/// <summary>
		/// Ordered ascending, so levels can be compared numerically.
		/// </summary>
		VeryLow = 0,
		Low = 1,
		Medium = 2,
		High = 3,
		VeryHigh = 4,
	}
}
