namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// The logging context of a thread; it declares no members, so a do-nothing context such as
	/// DummyLogContext can stand in for it.
	/// </summary>
	public interface ILogContext
	{
	}
}
