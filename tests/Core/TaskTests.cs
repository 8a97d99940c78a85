using System;
using System.Collections.Generic;
using System.Threading;
using A;
using Xunit;

namespace Tests.Core
{
    /// <summary>The task framework (RLK, GNK) as 002_A's sync bases and 003_A's wipe use it.</summary>
    public class TaskTests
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

        /// <summary>A device list on 002_A's KXK: its load adds the names given, or fails.</summary>
        private sealed class Contacts : KXK<Entry, IEntry>
        {
            public readonly ManualResetEvent Gate = new ManualResetEvent(true);
            public string[] Names = { "a", "b" };
            public bool Fails;

            protected override bool CP(RLK operation, object state)
            {
                this.Gate.WaitOne();
                foreach (string name in this.Names)
                {
                    Entry entry = new Entry(name);
                    this.ListAdd(entry);
                    entry.YQ();
                }
                return !this.Fails;
            }
        }

        /// <summary>An account list on 002_A's IXK.</summary>
        private sealed class Accounts : IXK<string>
        {
            protected override bool CP(RLK operation, object state)
            {
                this.Add("account");
                return true;
            }
        }

        /// <summary>A save on 002_A's LXK: it saves nothing and says so.</summary>
        private sealed class Saves : LXK<Entry, IEntry>
        {
            public bool Saved = true;

            protected override bool BP(RLK operation, object state)
            {
                return this.Saved;
            }

            protected override bool CP(RLK operation, object state)
            {
                return true;
            }
        }

        /// <summary>A task overriding the work and the cancel, as 003_A's WipeOperation does.</summary>
        private sealed class Wipe : RLK
        {
            public readonly ManualResetEvent Started = new ManualResetEvent(false);
            private volatile bool cancelled;

            public Wipe(BKK callback, object state) : base(callback, state)
            {
            }

            public override void AB()
            {
                this.cancelled = true;
            }

            protected override bool I(object argument)
            {
                this.Started.Set();
                while (!this.cancelled)
                {
                    Thread.Sleep(5);
                }
                this.UF(false);
                return false;
            }
        }

        [Theory]
        [InlineData("success", "Success")]
        [InlineData("failure", "Failed")]
        [InlineData("cancel", "Stopped")]
        [InlineData("finished by the work", "Success")]
        [InlineData("throws", "Error")]
        public void TheCallbackRunsOnceWithHowTheTaskEnded(string path, string how)
        {
            AKK expected = (AKK)Enum.Parse(typeof(AKK), how);
            List<CKK> ends = new List<CKK>();
            object state = new object();
            DLK work = (task, argument) =>
            {
                switch (path)
                {
                    case "failure": return false;
                    case "cancel": task.AB(); return false;
                    case "finished by the work": ((TLK)task).UF(true); return true;
                    case "throws": throw new InvalidOperationException("no device");
                    default: return true;
                }
            };
            RLK operation = new RLK(work, null, (sender, e) => ends.Add(e), state);

            Assert.True(operation.FB());
            bool succeeded = operation.FE();

            CKK end = Assert.Single(ends);
            Assert.Equal(expected, end.IB);
            Assert.Same(state, end.UserState);
            Assert.Equal(expected == AKK.Success, succeeded);
            Assert.Equal(expected == AKK.Error, ((ONK)end).JB != 0);
        }

        [Fact]
        public void FEWaitsForTheWorkerAndItsCallback()
        {
            Contacts contacts = new Contacts();
            contacts.Gate.Reset();
            RJK seen = RJK.None;

            MMK load = contacts.KB((sender, e) => seen = contacts.SyncState, null);

            Assert.False(load.FE(100));
            Assert.Equal(RJK.I, contacts.SyncState);
            contacts.Gate.Set();
            Assert.True(load.FE());
            Assert.Equal(RJK.B, seen);
            Assert.Equal(2, ((ICollection<IEntry>)contacts).Count);
        }

        [Fact]
        public void AFailedLoadMarksTheListFailed()
        {
            Contacts contacts = new Contacts { Fails = true };

            Assert.False(contacts.KB(null, null).FE());
            Assert.Equal((RJK)4, contacts.SyncState);
        }

        [Fact]
        public void AWorkThatOverridesTheCancelEndsWhenAsked()
        {
            List<AKK> ends = new List<AKK>();
            Wipe wipe = new Wipe((sender, e) => ends.Add(e.IB), null);

            Assert.True(wipe.FB(false));
            Assert.True(wipe.Started.WaitOne(5000));
            wipe.AB();

            Assert.False(wipe.FE(5000));
            Assert.Equal(AKK.Failed, Assert.Single(ends));
        }

        [Fact]
        public void AGroupFinishesAfterAllItsTasks()
        {
            Contacts contacts = new Contacts();
            contacts.Gate.Reset();
            Accounts accounts = new Accounts();
            List<string> heard = new List<string>();
            GNK group = new GNK((sender, e) => heard.Add("group " + (contacts.SyncState == RJK.B && accounts.SyncState == RJK.B)),
                (sender, e) => heard.Add("callback " + (e.IB == AKK.Success)), null, null);
            group.UF(accounts.GZ(null, WinphoneBackupDevice.GBL.I));
            group.UF(contacts.GZ(null, WinphoneBackupDevice.GBL.I));

            Assert.True(((RLK)group).FB());
            Assert.False(group.FE(100));
            Assert.Empty(heard);
            contacts.Gate.Set();

            Assert.True(group.FE());
            Assert.Equal(new[] { "group True", "callback True" }, heard);
            Assert.Single(accounts);
            Assert.Equal(1, accounts.SyncVersion);
        }

        [Fact]
        public void AGroupWithAFailedTaskFailsAfterRunningTheRest()
        {
            Contacts failing = new Contacts { Fails = true };
            Accounts accounts = new Accounts();
            GNK group = new GNK(null, null, null, null);
            group.UF(failing.GZ(null, null));
            group.UF(accounts.GZ(null, null));

            group.FB();

            Assert.False(group.FE());
            Assert.Single(accounts);
        }

        [Fact]
        public void AFinishedResultCallsBackAtOnce()
        {
            List<AKK> ends = new List<AKK>();

            MMK done = new GMK(false, new BKK((sender, e) => ends.Add(e.IB)), null);

            Assert.Equal(AKK.Failed, Assert.Single(ends));
            Assert.False(done.FE());
            Assert.False(new RLK().FE());
        }

        [Fact]
        public void ASaveReportsEveryItemWithWhatWasDoneToIt()
        {
            Saves saves = new Saves();
            Entry kept = new Entry("kept");
            saves.ListAdd(kept);
            kept.YQ();
            Entry changed = new Entry("changed");
            saves.ListAdd(changed);
            changed.YQ();
            changed.XT();
            saves.Add(new Entry("added"));
            List<FKK> kinds = new List<FKK>();
            DKK items = (sender, e) => kinds.Add(e.Kind);

            Assert.True(saves.LB(null, items, null).FE());
            Assert.Equal(new List<FKK> { FKK.F, FKK.K, FKK.I }, kinds);

            saves.Saved = false;
            List<AKK> results = new List<AKK>();
            saves.LB(null, (DKK)((sender, e) => results.Add(e.IB)), null).FE();
            Assert.Equal(new List<AKK> { AKK.C, AKK.C, AKK.C }, results);
        }
    }
}
