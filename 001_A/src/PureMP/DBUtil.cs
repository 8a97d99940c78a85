namespace PureMP
{
    using System;

    /// <summary>The player database's numbers: its times (seconds since 1904, as the Mac counts), ids and file names.</summary>
    internal static class DBUtil
    {
        private static readonly DateTime macEpoch = new DateTime(1904, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly Random random = new Random();

        public static DateTime ToDateTime(long macTime)
        {
            return macEpoch.AddSeconds(macTime);
        }

        public static DateTime ToLocalDateTime(long macTime)
        {
            return macEpoch.AddSeconds(macTime).ToLocalTime();
        }

        public static long ToMacTime(DateTime time)
        {
            return (long)(time.ToUniversalTime() - macEpoch).TotalSeconds;
        }

        /// <summary>A new id for a track or playlist: a random positive number.</summary>
        public static long NewPersistentId()
        {
            byte[] bytes = new byte[8];
            lock (random)
            {
                random.NextBytes(bytes);
            }
            return BitConverter.ToInt64(bytes, 0) & long.MaxValue;
        }

        /// <summary>One of count folders for media files: F00, F01...</summary>
        public static string RandomFolderName(int count)
        {
            lock (random)
            {
                return string.Format("F{0:00}", random.Next(Math.Max(1, count)));
            }
        }

        /// <summary>A media file's name: four letters.</summary>
        public static string RandomFileName()
        {
            char[] letters = new char[4];
            lock (random)
            {
                for (int i = 0; i < letters.Length; i++)
                {
                    letters[i] = (char)random.Next('A', 'Z' + 1);
                }
            }
            return new string(letters);
        }
    }

    /// <summary>The changes a device notes (ChangeLog.Add): what was done, with its values.</summary>
    internal class ChangeEntry
    {
        private readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        public string Name { get; private set; }

        public string Action { get; private set; }

        public void Set(string name, string action)
        {
            this.Name = name;
            this.Action = action;
        }

        public void Add(string key, object value)
        {
            this.values[key] = value;
        }

        public object this[string key]
        {
            get
            {
                object value;
                return this.values.TryGetValue(key, out value) ? value : null;
            }
        }
    }

    internal class ChangeLog
    {
        private readonly System.Collections.Generic.List<ChangeEntry> entries = new System.Collections.Generic.List<ChangeEntry>();

        /// <summary>Notes a change and gives its index.</summary>
        public int Add(ChangeEntry entry)
        {
            lock (this.entries)
            {
                this.entries.Add(entry);
                return this.entries.Count - 1;
            }
        }

        public int Count
        {
            get { return this.entries.Count; }
        }
    }

    /// <summary>
    /// Copies a stream to another in blocks, reporting the share copied to the context and stopping
    /// when it is cancelled; by default it then completes the context.
    /// </summary>
    internal class StreamCopier
    {
        private readonly System.IO.Stream source;
        private readonly System.IO.Stream target;
        private readonly IOperationContext context;
        private readonly int blockSize;
        private readonly bool complete;

        public StreamCopier(System.IO.Stream source, System.IO.Stream target, IOperationContext context, object state, int blockSize)
            : this(source, target, context, state, blockSize, true)
        {
        }

        public StreamCopier(System.IO.Stream source, System.IO.Stream target, IOperationContext context, object state, int blockSize, bool complete)
        {
            this.source = source;
            this.target = target;
            this.context = context;
            this.blockSize = blockSize;
            this.complete = complete;
        }

        /// <summary>Copies; true when the whole stream was copied.</summary>
        public bool Run()
        {
            byte[] buffer = new byte[this.blockSize];
            long length = this.source.CanSeek ? this.source.Length : 0L;
            long copied = 0L;
            bool done = true;
            int read;
            while ((read = this.source.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (this.context.IsCancelled)
                {
                    done = false;
                    this.context.Status = A.AKK.Stopped;
                    break;
                }
                this.target.Write(buffer, 0, read);
                copied += read;
                if (length > 0L)
                {
                    this.context.ReportProgress((int)(copied * 100L / length));
                }
            }
            if (this.complete)
            {
                if (done)
                {
                    this.context.Status = A.AKK.Success;
                }
                this.context.Complete();
            }
            return done;
        }
    }
}
