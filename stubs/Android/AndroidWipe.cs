// Part of the Android phone's stand-in (see AndroidPhone.cs): the wipe service its plug-in would
// register on the phone's connection (KNC, which 009_A's HHJ finds there), erasing the phone's
// files through its file system. Each stage the erase (YSI) starts is a category; each tells the
// step it comes to (ONC) and erases its part of the phone: the preparation (Privacy) only checks
// that the phone is connected; the apps (App: the user apps and their data), the media (Media:
// the music), the photos (Photo: DCIM and Pictures), then the storage (Setting, which YSI ends
// with, and WipeData: all the phone's files but the system's: its records and the rest). Shell
// commands (AB) go to the phone through the device bus.
using System.IO;
using A;
using Devices;
using ZALRELIN.Device;

namespace Android
{
	internal sealed class AndroidWipe : KNC
	{
		private static readonly Stage[] Stages =
		{
			new Stage(WipeCategory.Privacy, WipeStep.None),
			new Stage(WipeCategory.App, WipeStep.App, AndroidPhone.UserApps, AndroidPhone.AppData),
			new Stage(WipeCategory.Media, WipeStep.Media, "Music"),
			new Stage(WipeCategory.Photo, WipeStep.Photo, "DCIM", "Pictures"),
			new Stage(WipeCategory.Setting, WipeStep.Setting, string.Empty),
			new Stage(WipeCategory.WipeData, WipeStep.WipeData, string.Empty),
		};

		private readonly AndroidPhone phone;

		public AndroidWipe(AndroidPhone phone)
		{
			this.phone = phone;
		}

		public MMK I(WipeLevel level, WipeCategory categories, BKK callback, ONC stepChanged, object state)
		{
			RLK task = new RLK((self, unused) => this.Erase(self, categories, stepChanged), null, callback, state);
			task.FB();
			return task;
		}

		/// <summary>The kinds of the finer list that a stage erases: the apps, the photos, the storage.</summary>
		public MMK Z(WipeLevel level, WipeSomeCategory categories, BKK callback, ONC stepChanged, object state)
		{
			WipeCategory stages = WipeCategory.None;
			stages |= (categories & WipeSomeCategory.App) != 0 ? WipeCategory.App : WipeCategory.None;
			stages |= (categories & WipeSomeCategory.Photo) != 0 ? WipeCategory.Photo : WipeCategory.None;
			stages |= (categories & WipeSomeCategory.WipeData) != 0 ? WipeCategory.WipeData : WipeCategory.None;
			return this.I(level, stages, callback, stepChanged, state);
		}

		public bool AB(string command)
		{
			string output;
			return DeviceBus.Shell(this.phone.SerialNumber, command, out output);
		}

		private bool Erase(RLK task, WipeCategory categories, ONC stepChanged)
		{
			WipeStep step = WipeStep.None;
			foreach (Stage stage in Stages)
			{
				if ((categories & stage.Category) == 0 || task.QB || !this.phone.AC.BD)
				{
					continue;
				}
				if (stage.Step != WipeStep.None && stepChanged != null)
				{
					stepChanged(this, new PNC(step, stage.Step));
					step = stage.Step;
				}
				for (int i = 0; i < stage.Keys.Length; i++)
				{
					this.Erase(stage.Keys[i]);
					task.LC((i + 1) * 100 / stage.Keys.Length);
				}
			}
			return this.phone.AC.BD && !task.QB;
		}

		/// <summary>Erases the files of a folder of the phone, and of its folders; the phone's root keeps the system's.</summary>
		private void Erase(string key)
		{
			if (this.phone.FileSystem.FileExists(key))
			{
				this.phone.FileSystem.DeleteFile(key);
			}
			if (!Directory.Exists(Path.Combine(this.phone.Phone.WC, key)))
			{
				return;
			}
			foreach (IFileSystemEntry entry in this.phone.FileSystem.GetEntryInfos(key))
			{
				if (!entry.IsDirectory)
				{
					this.phone.FileSystem.DeleteFile(entry.Path);
				}
				else if (key.Length > 0 || entry.Path != "system")
				{
					this.Erase(entry.Path);
				}
			}
		}

		private sealed class Stage
		{
			public readonly WipeCategory Category;
			public readonly WipeStep Step;
			public readonly string[] Keys;

			public Stage(WipeCategory category, WipeStep step, params string[] keys)
			{
				this.Category = category;
				this.Step = step;
				this.Keys = keys;
			}
		}
	}
}
