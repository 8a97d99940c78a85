using System;
using System.IO;
using A;
using ZALRELIN.Device;
using Xunit;

namespace Tests.DeviceBases
{
	/// <summary>006_A's lookup lists, joined to the Core's names: id DNH.WC, path XIH.NC.</summary>
	public class LookupListTests
	{
		private sealed class FileRecord : WVD
		{
			public object Id;
			public string Path;
		}

		private sealed class FileItem : VVD<FileRecord>, DNH, XIH
		{
			public FileItem(object id, string path)
			{
				this.AQ.Id = id;
				this.AQ.Path = path;
			}

			public object WC => this.AQ.Id;

			public string NC => this.AQ.Path;

			public string JC => Path.GetFileName(this.AQ.Path);

			public string LC => Path.GetExtension(this.AQ.Path);

			public string DD => string.Empty;

			public CJH CD => CJH.Internal;

			public MMK EC(VYJ target, BKK callback, object state) => throw new NotSupportedException();
		}

		[Fact]
		public void The_file_list_finds_an_item_by_path_ignoring_case_and_by_boxed_id()
		{
			MobileFileObjectList<FileItem, FileItem> files = new MobileFileObjectList<FileItem, FileItem>();
			files.ListAdd(new FileItem(5L, "/DCIM/a.jpg"));
			files.ListAdd(new FileItem(6L, "/DCIM/b.jpg"));

			Assert.Equal(6L, files.FindByPath("/dcim/B.JPG").WC);
			Assert.Null(files.FindByPath("/DCIM/c.jpg"));
			Assert.Equal("/DCIM/a.jpg", files.FindMatchItem(5L).NC);
			// object.Equals compares the boxed type too: an int 5 is not the long 5.
			Assert.Null(files.FindMatchItem(5));
		}
	}
}
