using System;

namespace A
{
	/// <summary>
	/// The wipe host of an Android phone (YSI makes one): the phone I, its info Z and connection AB.
	/// Its wipe services are those the phone's plug-in registers in the phone's service container
	/// (as 003_A's YBJ registers its own for iOS): BB the wipe (KNC), CB the second erase (LNC);
	/// null while no plug-in has registered one.
	/// </summary>
	public class HHJ : JNC
	{
		private LMH device;

		public HHJ(LMH device)
		{
			this.device = device;
		}

		public LMH I
		{
			get { return this.device; }
			set { this.device = value; }
		}

		public HIH Z
		{
			get { return this.device.NC; }
		}

		public RYD AB
		{
			get { return this.device.AC; }
		}

		public KNC BB
		{
			get { return this.Service(typeof(KNC)) as KNC; }
		}

		public LNC CB
		{
			get { return this.Service(typeof(LNC)) as LNC; }
		}

		private object Service(Type type)
		{
			IServiceProvider services = this.device.AC as IServiceProvider;
			return services == null ? null : services.GetService(type);
		}
	}
}
