using System;
using System.Collections.Generic;

namespace Minerex.Financial.Core.Logging
{
	/// <summary>
	/// The logging context that LogContextHelperApi keeps for each thread: the message Guid and
	/// the named property values.
	/// </summary>
	public class LogContextItem : ILogContext
	{
		#region Constructors
		public LogContextItem(Guid msgId)
		{
			this._msgId = msgId;
		}
		#endregion

		#region Public Members

		public Guid MsgId
		{
			get{return(_msgId);}
		}

		/// <summary>
		/// Property values by name; setting a name again replaces its value.
		/// </summary>
		public IDictionary<string, string> Properties
		{
			get{return(_properties);}
		}
		#endregion

		private readonly Guid _msgId;
		private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
	}
}
