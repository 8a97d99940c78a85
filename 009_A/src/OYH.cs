using System;
using System.ComponentModel;
using System.IO;

namespace A
{
	/// <summary>
	/// Packs a file for a phone's data set (AUI.PackageOrUnpackFile): the work makes OutFile, the
	/// input in the format the data set takes (IJH.HB). Without an input file the work first copies
	/// the phone's file out (XIH.EC) into the temp folder. An input that already has the format's
	/// extension is OutFile as it is. The program holds no converter between the phones' formats,
	/// so any other input ends the work with an error; AUI then sends the file as it is.
	/// </summary>
	public class OYH : RLK
	{
		private readonly XIH manager;
		private readonly string input;
		private readonly IJH target;

		public OYH(XIH manager, string input, IJH target) : base(null, null)
		{
			this.manager = manager;
			this.input = input;
			this.target = target;
		}

		public string OutFile
		{
			get;
			private set;
		}

		protected override bool I(object argument)
		{
			string file = this.input;
			if (string.IsNullOrEmpty(file))
			{
				file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(this.manager.NC ?? string.Empty));
				MMK unpack = this.manager.EC(new TYJ(file), null, null);
				if (unpack == null)
				{
					return false;
				}
				((NMK)unpack).ProgressChanged += new ProgressChangedEventHandler(this.OnUnpackProgress);
				if (!unpack.FE())
				{
					return false;
				}
			}
			string extension = this.target == null || this.target.HB == null ? null : this.target.HB.FormatExt;
			if (string.IsNullOrEmpty(extension) || string.Equals(Path.GetExtension(file).TrimStart('.'), extension.TrimStart('.'), StringComparison.OrdinalIgnoreCase))
			{
				this.OutFile = file;
				this.LC(100);
				return true;
			}
			throw new NotSupportedException(string.Format("no converter from {0} to {1}", Path.GetExtension(file), extension));
		}

		private void OnUnpackProgress(object sender, ProgressChangedEventArgs e)
		{
			this.LC(e.ProgressPercentage);
		}
	}
}
