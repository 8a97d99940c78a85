using System.Collections.Generic;
using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The Android package manager that QSI drives in the Android mode, and that answers through its
	/// delegate (FRI, which QSI is): it keeps the package's platform (FB), what the connect window's
	/// package pages hand it (the app data, the package file and its check sum, the passwords, the
	/// options, the files, and the register, update and upgrade infos), and works on the Android
	/// phone connected (BB). The work itself (making and installing packages, the helper app's
	/// infos) is done by the helper app on the phone, which no part of the repository reaches: an
	/// action that would need it tells the delegate that it did not succeed.
	/// </summary>
	public class JRI
	{
		private readonly Dictionary<string, object> given = new Dictionary<string, object>();

		public JRI()
		{
			this.Platform = LRI.I;
		}

		/// <summary>The delegate, QSI.</summary>
		public FRI Delegate { get; set; }

		/// <summary>The platform of the package (FB in the code, which also names four methods).</summary>
		public LRI Platform { get; set; }

		/// <summary>The Android phone connected, or null.</summary>
		public LMH BB
		{
			get
			{
				foreach (LMH device in PHE.I)
				{
					if (device.NC.DR == UFE.Android)
					{
						return device;
					}
				}
				return null;
			}
		}

		/// <summary>The app data of the package.</summary>
		public void FB(NSDictionary appData)
		{
			this.Keep("appData", appData);
		}

		/// <summary>The package file and its check sum.</summary>
		public void FB(string packagePath, string checkSum)
		{
			this.Keep("packagePath", packagePath);
			this.Keep("checkSum", checkSum);
		}

		public void FB(string password)
		{
			this.Keep("password", password);
		}

		/// <summary>The names of the user apps on the Android phone (its apps that do not stay).</summary>
		public NSArray FB()
		{
			NSMutableArray names = new NSMutableArray();
			LMH device = this.BB;
			if (device != null && device.LB != null && device.LB.AP != null)
			{
				foreach (UJH app in device.LB.AP)
				{
					if (!app.ZC)
					{
						names.Add(new NSString(app.IC));
					}
				}
			}
			return names;
		}

		/// <summary>Whether the Android phone is connected.</summary>
		public bool od()
		{
			LMH device = this.BB;
			return device != null && device.AC.BD;
		}

		public void GB()
		{
			this.Fail();
		}

		/// <summary>The platform the package was made on: one other than the package's is told to the delegate.</summary>
		public void GB(LRI platform)
		{
			if (platform != this.Platform && this.Delegate != null)
			{
				this.Delegate.CB(this, platform);
			}
		}

		public void GB(NSDictionary registerInfo)
		{
			this.Keep("registerInfo", registerInfo);
		}

		/// <summary>Installs a package on the phone.</summary>
		public void GB(string packagePath, string softName, string iconUrl)
		{
			this.Keep("packagePath", packagePath);
			this.Fail();
		}

		/// <summary>The files the package takes.</summary>
		public void GB(NSArray paths)
		{
			this.Keep("files", paths);
		}

		public void HB()
		{
			this.Fail();
		}

		public void HB(NSDictionary updateInfo)
		{
			this.Keep("updateInfo", updateInfo);
		}

		public void HB(string password)
		{
			this.Keep("packagePassword", password);
		}

		public void IB()
		{
			this.Fail();
		}

		public void IB(NSDictionary appUpdateInfo)
		{
			this.Keep("appUpdateInfo", appUpdateInfo);
		}

		public void JB(NSDictionary upgrade2OSInfo)
		{
			this.Keep("upgrade2OSInfo", upgrade2OSInfo);
		}

		public void KB(NSDictionary forceUpdateInfo)
		{
			this.Keep("forceUpdateInfo", forceUpdateInfo);
		}

		public void LB(NSDictionary options)
		{
			this.Keep("options", options);
		}

		private void Keep(string name, object value)
		{
			lock (this.given)
			{
				this.given[name] = value;
			}
		}

		/// <summary>An action the helper app on the phone would do: it does not succeed.</summary>
		private void Fail()
		{
			if (this.Delegate != null)
			{
				this.Delegate.OB(this, false);
			}
		}
	}
}
