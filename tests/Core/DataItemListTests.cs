using System.Collections.Generic;
using A;
using ZALRELIN.Device;
using Xunit;

namespace Tests.Core
{
    /// <summary>The change tracking of DataItemList and VVD.</summary>
    public class DataItemListTests
    {
        private sealed class Record : WVD
        {
            public string Name;
        }

        internal interface IEntry
        {
        }

        private sealed class Entry : VVD<Record>, IEntry
        {
            public Entry(string name)
            {
                this.AQ.Name = name;
            }
        }

        private sealed class Entries : DataItemList<Entry, IEntry>
        {
            public readonly List<string> Heard = new List<string>();

            protected override void RJ(DWD e)
            {
                base.RJ(e);
                string kind = e.I == ZVD.ListInsert ? "insert" : e.I == ZVD.ListRemove ? "remove" : e.I == ZVD.ListClear ? "clear" : "load";
                this.Heard.Add(kind + " " + (e.Item == null ? "-" : ((Entry)e.Item).AQ.Name));
            }

            protected override void FL(BWD e)
            {
                base.FL(e);
                this.Heard.Add("history " + e.HZ);
            }
        }

        private static Entries Load(params string[] names)
        {
            Entries list = new Entries();
            list.ListClear();
            foreach (string name in names)
            {
                Entry entry = new Entry(name);
                list.ListAdd(entry);
                entry.YQ();
            }
            return list;
        }

        private static string Names(IEnumerable<IEntry> entries)
        {
            List<string> names = new List<string>();
            foreach (IEntry entry in entries)
            {
                YVD state = ((Entry)entry).BU;
                string text = state == YVD.Unchanged ? "unchanged" : state == YVD.Added ? "added" : state == YVD.Modified ? "modified" : state == YVD.Deleted ? "deleted" : "other";
                names.Add(((Entry)entry).AQ.Name + ":" + text);
            }
            return string.Join(" ", names);
        }

        [Fact]
        public void TheListTracksItsChangesUntilTheyAreAccepted()
        {
            Entries list = Load("a", "b", "c");
            Entry b = (Entry)list[1];
            b.AQ.Name = "b2";
            b.XT();
            list.Remove(list[0]);
            list.Add(new Entry("d"));
            Entry e = new Entry("e");
            list.Add(e);
            list.Remove(e);

            Assert.Equal("b2:modified c:unchanged d:added", Names(list));
            Assert.Equal("b2:modified d:added a:deleted", Names(list.GetChanges()));

            list.AcceptChanges();

            Assert.Equal("b2:unchanged c:unchanged d:unchanged", Names(list));
            Assert.Empty(list.GetChanges());
        }

        [Fact]
        public void RejectChangesBringsBackTheAcceptedItems()
        {
            Entries list = Load("a", "b", "c");
            Entry b = (Entry)list[1];
            b.AQ.Name = "b2";
            b.XT();
            Entry c = (Entry)list[2];
            c.WT();
            list.RemoveAt(0);
            list.Add(new Entry("d"));

            list.RejectChanges();

            Assert.Equal("a:unchanged b:unchanged c:unchanged", Names(list));
            Assert.Empty(list.GetChanges());

            list.Clear();
            Assert.Empty(list);
            list.RejectChanges();
            Assert.Equal("a:unchanged b:unchanged c:unchanged", Names(list));
        }

        [Fact]
        public void TheHistoryIndexMovesOnEachChange()
        {
            Entries list = Load("a");
            list.Heard.Clear();
            int start = list.HZ;
            Entry b = new Entry("b");

            list.Add(b);
            list.ListSort(Comparer<Entry>.Create((x, y) => string.CompareOrdinal(y.AQ.Name, x.AQ.Name)));
            list.Remove(b);
            int reload = ((TVD)list).GZ();
            list.Clear();

            Assert.Equal(start + 5, list.HZ);
            Assert.Equal(start + 4, reload);
            Assert.Equal(new[]
            {
                "insert b", "history " + (start + 1),
                "history " + (start + 2),
                "remove b", "history " + (start + 3),
                "history " + (start + 4),
                "clear -", "history " + (start + 5),
            }, list.Heard);
        }
    }
}
