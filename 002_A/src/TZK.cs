using System;

using ZALRELIN.Device;

namespace A
{
	/// <summary>
	/// Pairs an event id with a name. The long WC seen through CNH is not supported and throws.
	/// </summary>
	internal class TZK : ZNH, CNH
	{
		private int _eventId;

		private string _name;

		#region ctor
		public TZK(int eventId, string name)
		{
			_eventId = eventId;

			_name = name;
		}
		#endregion

		public string GC {
			get {
				return _name;
			}
		}

		public int WC {
			get {
				return _eventId;
			}
		}

		long CNH.WC {
			get {
				throw new NotSupportedException();
			}
		}
	}
}
