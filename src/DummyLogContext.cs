using System;
using Minerex.Financial.Core.Logging;

namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	///	This class provides a interface implementation which does nothing.
	///	Intended for use in the stripped-out environment where logging context capability
	///	is absent.
	/// </summary> 
	public class DummyLogContext : ILogContext, IDisposable
	{
		/// <summary>
		/// Null-object implementation: every member does nothing, so callers may hold and dispose
		/// it freely.
		/// </summary>
		public DummyLogContext()
		{
	
		}

		#region IDisposable Members		

		public void Dispose()
		{	
					
		}

		#endregion
	}
}
