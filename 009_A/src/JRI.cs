using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The Android package manager that QSI drives in the Android mode, and that answers through its
	/// delegate (FRI, which QSI is): it keeps the package's platform (FB in the code), what the
	/// connect window's package pages hand it (the app data, the package file and its check sum, the
	/// passwords, the options, the files, and the register, update and upgrade infos), and sends the
	/// Android phone connected (BB) what its helper app works with: a package to install
	/// (GB(path, name, icon), and GB() the package file once its check sum holds), the update infos
	/// (HB()), the app data and the files (IB()). A package is installed as an app of the phone's
	/// app list (LB.AP); the rest is put in the phone's folder for what a computer sends it
	/// (data/local/tmp) through its file system (MC), an info as its key=value lines. Each action
	/// runs on a worker thread and tells the delegate its progress (MB) and whether it succeeded
	/// (OB), an install also the phone's user apps then (EB). Without an Android phone connected an
	/// action does not succeed.
	/// </summary>
	public class JRI
	{
		private const string PushFolder = "data/local/tmp";

		private static readonly string[] Infos = { "registerInfo", "updateInfo", "appUpdateInfo", "upgrade2OSInfo", "forceUpdateInfo" };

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

		/// <summary>The package file and its check sum (MD5, in hex).</summary>
		public void FB(string packagePath, string checkSum)
		{
			this.Keep("packageFile", packagePath);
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

		/// <summary>Installs the package file on the phone, if it has the check sum given (when one is).</summary>
		public void GB()
		{
			string path = this.Given("packageFile") as string;
			string checkSum = this.Given("checkSum") as string;
			this.Run(device => (string.IsNullOrEmpty(checkSum) || string.Equals(CheckSum(path), checkSum, StringComparison.OrdinalIgnoreCase)) && this.Install(device, path));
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
			this.Run(device => this.Install(device, packagePath));
		}

		/// <summary>The files the package takes.</summary>
		public void GB(NSArray paths)
		{
			this.Keep("files", paths);
		}

		/// <summary>Sends the phone the infos given: register, update, app update, upgrade and forced update.</summary>
		public void HB()
		{
			this.Run(device => this.Send(device, Infos, null));
		}

		public void HB(NSDictionary updateInfo)
		{
			this.Keep("updateInfo", updateInfo);
		}

		public void HB(string password)
		{
			this.Keep("packagePassword", password);
		}

		/// <summary>Sends the phone the app data and the files.</summary>
		public void IB()
		{
			this.Run(device => this.Send(device, new[] { "appData" }, this.Given("files") as NSArray));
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

		private object Given(string name)
		{
			lock (this.given)
			{
				object value;
				return this.given.TryGetValue(name, out value) ? value : null;
			}
		}

		/// <summary>Runs an action on the phone connected, then tells the delegate whether it succeeded.</summary>
		private void Run(Func<LMH, bool> action)
		{
			LMH device = this.BB;
			if (device == null || !device.AC.BD)
			{
				this.Fail();
				return;
			}
			ThreadPool.QueueUserWorkItem(unused =>
			{
				bool done;
				try
				{
					done = action(device);
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
				{
					done = false;
				}
				if (this.Delegate != null)
				{
					this.Delegate.OB(this, done);
				}
			});
		}

		/// <summary>
		/// Installs a package file as the phone's app of its name, telling the copy's progress (to its
		/// end, when the copy ended before its progress was heard).
		/// </summary>
		private bool Install(LMH device, string path)
		{
			int percent = 0;
			MMK task = device.LB.AP.JB(Path.GetFileName(path)).WB(new LYJ(path), ZJH.None, AKH.Normal, null, VVI.I);
			((NMK)task).ZE += new ProgressChangedEventHandler((sender, e) => this.Progress(percent = e.ProgressPercentage, 100));
			if (!task.FE())
			{
				return false;
			}
			if (percent < 100)
			{
				this.Progress(100, 100);
			}
			if (this.Delegate != null)
			{
				this.Delegate.EB(this, this.FB());
			}
			return true;
		}

		/// <summary>Puts the infos given of those named, then the files, on the phone, telling each one put.</summary>
		private bool Send(LMH device, string[] infos, NSArray files)
		{
			List<NSDictionary> dictionaries = new List<NSDictionary>();
			List<string> names = new List<string>();
			foreach (string name in infos)
			{
				NSDictionary info = this.Given(name) as NSDictionary;
				if (info != null)
				{
					dictionaries.Add(info);
					names.Add(name);
				}
			}
			NSString[] paths = NSArray.FromArray<NSString>(files) ?? new NSString[0];
			int total = names.Count + paths.Length;
			for (int i = 0; i < names.Count; i++)
			{
				using (StreamWriter writer = new StreamWriter(device.MC.DB(PushFolder + "/" + names[i], PUK.Write, FileOptions.None)))
				{
					foreach (NSObject key in dictionaries[i].Keys)
					{
						writer.WriteLine(key + "=" + dictionaries[i].ObjectForKey(key));
					}
				}
				this.Progress(i + 1, total);
			}
			for (int i = 0; i < paths.Length; i++)
			{
				using (Stream source = File.OpenRead((string)paths[i]))
				using (Stream target = device.MC.DB(PushFolder + "/" + Path.GetFileName((string)paths[i]), PUK.Write, FileOptions.None))
				{
					source.CopyTo(target);
				}
				this.Progress(names.Count + i + 1, total);
			}
			return true;
		}

		private static string CheckSum(string path)
		{
			using (MD5 md5 = MD5.Create())
			using (Stream file = File.OpenRead(path))
			{
				return BitConverter.ToString(md5.ComputeHash(file)).Replace("-", string.Empty);
			}
		}

		private void Progress(long value, long total)
		{
			if (this.Delegate != null)
			{
				this.Delegate.MB(this, value, total);
			}
		}

		/// <summary>An action with no Android phone connected: it does not succeed.</summary>
		private void Fail()
		{
			if (this.Delegate != null)
			{
				this.Delegate.OB(this, false);
			}
		}
	}
}
