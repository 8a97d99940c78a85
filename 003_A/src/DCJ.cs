#define TRACE

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;

namespace A
{ 
    /// <summary>
    /// Registers itself as the JNC service and a creator callback for KNC in the device's service
    /// container.
    /// </summary>
    public class YBJ : System.IDisposable, A.JNC
    { 
        private A.UF device; 
        private A.BCJ wipeService; 
        public YBJ(A.LMH host)
        { 
            this.device = A.DeviceCaster.Cast(host); 
            ((System.ComponentModel.Design.IServiceContainer)host.AC).AddService(System.Type.GetTypeFromHandle(A.HostServiceType.Handle()), this); 
            ((System.ComponentModel.Design.IServiceContainer)host.AC).AddService(System.Type.GetTypeFromHandle(A.WipeServiceType.Handle()), new System.ComponentModel.Design.ServiceCreatorCallback(this.CreateService)); 
        } 
        /// <summary>
        /// The finalizer does not remove the registered services. Only Dispose() does.
        /// </summary>
        ~YBJ()
        { 
            this.Dispose(false); 
        } 
        /// <summary>
        /// Services are removed from the current device's container before the rest of disposal
        /// runs.
        /// </summary>
        public void Dispose()
        { 
            ((System.ComponentModel.Design.IServiceContainer)this.device.AC).RemoveService(System.Type.GetTypeFromHandle(A.HostServiceType.Handle())); 
            ((System.ComponentModel.Design.IServiceContainer)this.device.AC).RemoveService(System.Type.GetTypeFromHandle(A.WipeServiceType.Handle())); 
            this.Dispose(true); 
            System.GC.SuppressFinalize(this); 
        } 
        protected virtual void Dispose(bool disposing)
        { 
        } 
        /// <summary>
        /// Unknown service types yield null.
        /// </summary>
        private object CreateService(System.ComponentModel.Design.IServiceContainer container, System.Type serviceType)
        { 
            if (serviceType == System.Type.GetTypeFromHandle(A.WipeServiceType.Handle()))
            { 
                return this.BB; 
            } 
            if (serviceType == System.Type.GetTypeFromHandle(A.SecondaryWipeServiceType.Handle()))
            { 
                return this.CB; 
            } 
            return null; 
        } 
        public A.LMH I
        { 
            get
            { 
                return this.device; 
            } 
            set
            { 
                // Registration runs again only when a different device is assigned.
                if (value != this.device)
                { 
                    ((System.ComponentModel.Design.IServiceContainer)this.device.AC).RemoveService(System.Type.GetTypeFromHandle(A.HostServiceType.Handle())); 
                    ((System.ComponentModel.Design.IServiceContainer)this.device.AC).RemoveService(System.Type.GetTypeFromHandle(A.WipeServiceType.Handle())); 
                    this.device = A.DeviceCaster.Cast(value); 
                    ((System.ComponentModel.Design.IServiceContainer)this.device.AC).AddService(System.Type.GetTypeFromHandle(A.HostServiceType.Handle()), this); 
                    ((System.ComponentModel.Design.IServiceContainer)this.device.AC).AddService(System.Type.GetTypeFromHandle(A.WipeServiceType.Handle()), new System.ComponentModel.Design.ServiceCreatorCallback(this.CreateService)); 
                } 
            } 
        } 
        public A.HIH Z
        { 
            get
            { 
                return this.device.NC; 
            } 
        } 
        public A.RYD AB
        { 
            get
            { 
                return this.device.AC; 
            } 
        } 
        /// <summary>
        /// Created on first use and then reused for the life of this object.
        /// </summary>
        public A.KNC BB
        { 
            get
            { 
                if (this.wipeService == null)
                    this.wipeService = new A.BCJ(this.device); 
                return this.wipeService; 
            } 
        } 
        public A.LNC CB
        { 
            get
            { 
                return null; 
            } 
        } 
    } 
    public partial class BCJ : A.KNC
    { 
        private A.UF device; 
        internal BCJ(A.UF device)
        { 
            this.device = device; 
        } 
        /// <summary>
        /// The operation is returned whether or not FB reports that it started.
        /// </summary>
        public A.MMK I(ZALRELIN.Device.WipeLevel level, ZALRELIN.Device.WipeCategory categories, A.BKK callback, A.ONC stepChanged, object state)
        { 
            A.BCJ.WipeOperation operation = new A.BCJ.WipeOperation(this.device, categories, callback, stepChanged, state); 
            bool started = operation.FB(false); 
            return operation; 
        } 
        private class WipeOperation : A.RLK
        { 
            private A.UF device; 
            private ZALRELIN.Device.WipeCategory categories; 
            private A.BKK callback; 
            private A.ONC stepChanged; 
            private object state; 
            private bool cancelled; 
            private ZALRELIN.Device.WipeStep currentStep; 
            public WipeOperation(A.UF device, ZALRELIN.Device.WipeCategory categories, A.BKK callback, A.ONC stepChanged, object state) : base(callback, state)
            { 
                this.device = device; 
                this.categories = categories; 
                this.callback = callback; 
                this.stepChanged = stepChanged; 
                this.state = state; 
            } 
            public override void AB()
            { 
                this.cancelled = true; 
            } 
            /// <summary>
            /// Each category runs only while every earlier step has succeeded, so the first failure
            /// skips all later categories. Cancellation skips the work of a category, but 100%
            /// progress is still reported for it.
            /// </summary>
            private bool RunWipe()
            { 
                bool succeeded = true; 
                if ((this.categories & ZALRELIN.Device.WipeCategory.Application) == ZALRELIN.Device.WipeCategory.Application)
                { 
                    if (succeeded)
                    { 
                        if (!this.cancelled)
                        { 
                            this.OnStepChanged(ZALRELIN.Device.WipeStep.Applications); 
                            A.MMK refreshResult = ((A.QJK)this.device.LB.AP).KB(null, A.DefaultState.Value); 
                            succeeded = refreshResult.FE(); 
                            if (succeeded)
                            { 
                                List<A.UJH> applications = new List<A.UJH>(); 
                                int index = 0; 
                                // Entries with ZC set are left out and never removed.
                                while (index < ((System.Collections.ICollection)this.device.LB.AP).Count)
                                { 
                                    if (this.device.LB.AP[index].ZC)
                                    { 
                                        index++; 
                                        continue; 
                                    } 
                                    applications.Add(this.device.LB.AP[index]); 
                                    index++; 
                                } 
                                string output = string.Empty; 
                                for (int position = 0; position < applications.Count; position++)
                                { 
                                    // Failures of one application are swallowed so the rest still
                                    // get removed. A failed entry reports no progress for its
                                    // position.
                                    try
                                    { 
                                        A.ShellCommand.Run(this, applications[position].HC, this.device.NC.GU, out output); 
                                        ((A.XVD)applications[position]).WT(); 
                                        bool removed = ((A.YJK)applications[position]).LB((A.DKK)null, A.DefaultState.Value).FE(); 
                                        // Progress reaches 100 only on the last application, e.g.
                                        // 3 apps report 33, 66, 100.
                                        this.LC((position + 1) * 100 / applications.Count); 
                                    } 
                                    catch
                                    { 
                                    } 
                                } 
                            } 
                        } 
                        this.LC(100); 
                    } 
                } 
                if ((this.categories & ZALRELIN.Device.WipeCategory.Account) == ZALRELIN.Device.WipeCategory.Account)
                { 
                    if (succeeded)
                    { 
                        if (!this.cancelled)
                        { 
                            this.OnStepChanged(ZALRELIN.Device.WipeStep.Accounts); 
                            A.MMK accountsResult = A.ComponentCaster.Cast(this.device.PB).AB(null, A.DefaultState.Value); 
                            succeeded = accountsResult.FE(); 
                            if (succeeded)
                            { 
                                this.LC(50); 
                                A.MMK moreAccountsResult = A.ComponentCaster.Cast(this.device.QB).AB(null, A.DefaultState.Value); 
                                succeeded = moreAccountsResult.FE(); 
                            } 
                        } 
                        this.LC(100); 
                    } 
                } 
                if ((this.categories & ZALRELIN.Device.WipeCategory.User) == ZALRELIN.Device.WipeCategory.User)
                { 
                    if (succeeded)
                    { 
                        if (!this.cancelled)
                        { 
                            this.OnStepChanged(ZALRELIN.Device.WipeStep.Users); 
                            A.MMK usersResult = A.ComponentCaster.Cast(this.device.OB).AB(null, A.DefaultState.Value); 
                            succeeded = usersResult.FE(); 
                        } 
                        this.LC(100); 
                    } 
                } 
                // The reset step runs only when both Privacy and DeviceSetting are requested.
                if ((this.categories & (ZALRELIN.Device.WipeCategory.Privacy | ZALRELIN.Device.WipeCategory.DeviceSetting)) == (ZALRELIN.Device.WipeCategory.Privacy | ZALRELIN.Device.WipeCategory.DeviceSetting))
                { 
                    if (succeeded)
                    { 
                        if (!this.cancelled)
                        { 
                            this.OnStepChanged(ZALRELIN.Device.WipeStep.Restore); 
                            if (succeeded)
                            { 
                                A.BCJ.WipeOperation.ResetMonitor monitor = new ResetMonitor(); 
                                int progress = 0; 
                                int seconds = 1; 
                                float startShare = 5f; 
                                A.MMK startResult = this.device.YB.GZ(null, A.DefaultState.Value); 
                                succeeded = startResult.FE(); 
                                monitor.completed = false; 
                                monitor.ready = false; 
                                monitor.aborted = false; 
                                bool stopped = false; 
                                int idleCount = 0; 
                                A.MMK syncResult = A.EmptyOperation.Value; 
                                string messageName = A.StringTable.Get(1); 
                                this.device.Hub.FB.I(messageName, monitor.OnMessage); 
                                // Phase one waits for the ready message, or stops on an abort, on
                                // cancellation, or when AC.BD turns false.
                                while (!monitor.ready && (this.device.AC.BD && !monitor.aborted))
                                { 
                                    if (this.cancelled)
                                    { 
                                        A.MMK cancelResult = this.device.YB.HZ(null, A.DefaultState.Value); 
                                        succeeded = cancelResult.FE(); 
                                        stopped = true; 
                                        break; 
                                    } 
                                    if (monitor.ready)
                                    { 
                                        break; 
                                    } 
                                    System.Threading.Thread.Sleep(1000); 
                                    seconds++; 
                                    // Progress rises by 1 every 10 seconds but is only reported
                                    // below startShare, so at most 4 is shown before the jump to
                                    // 5.
                                    if ((seconds % 10) == 0)
                                    { 
                                        progress++; 
                                        if (progress < startShare)
                                        { 
                                            this.LC(progress); 
                                        } 
                                    } 
                                } 
                                this.LC((int)startShare); 
                                // Phase two polls until five idle polls come in a row, or until
                                // completion, a stop, an abort, or AC.BD turning false.
                                while (idleCount < 5 && (this.device.AC.BD && (!monitor.completed && (!stopped && !monitor.aborted))))
                                { 
                                    try
                                    { 
                                        A.MMK cancelRequest; 
                                        if (this.cancelled)
                                        { 
                                            cancelRequest = this.device.YB.HZ(null, A.DefaultState.Value); 
                                            succeeded = cancelRequest.FE(); 
                                            stopped = true; 
                                            break; 
                                        } 
                                        syncResult = this.device.YB.KB(null, A.DefaultState.Value); 
                                        bool synced = syncResult.FE(); 
                                        // Any non-idle sync state resets the count, so only
                                        // consecutive idle polls end the loop.
                                        idleCount = this.device.YB.SyncState != A.RJK.Idle ? 0 : idleCount + 1; 
                                        this.device.YB.HZ(); 
                                        long total = this.device.YB.YO.I + this.device.YB.XO.I + this.device.YB.VC.I; 
                                        long remaining = this.device.YB.YO.Z + this.device.YB.XO.Z + this.device.YB.VC.Z; 
                                        // The completed share is scaled into the 95 points left
                                        // after startShare. For example, total 200 and remaining
                                        // 50 give 75%, 75 × 0.95 = 71.25, cut to 71, which is
                                        // reported as 76.
                                        int share = total > 0 ? (int)(System.Math.Ceiling((double)((total - remaining) * 100f / total)) * ((100f - startShare) / 100f)) : 0; 
                                        this.LC(share + (int)startShare); 
                                    } 
                                    catch
                                    { 
                                        // A failing poll counts as idle, so repeated failures also
                                        // end the loop after five polls.
                                        idleCount++; 
                                    } 
                                    finally
                                    { 
                                        // This sleep also runs when cancellation breaks out of the
                                        // try, so the 5 seconds apply then too.
                                        System.Threading.Thread.Sleep(5000); 
                                    } 
                                } 
                                // When the device reports an abort, the step still counts as
                                // success.
                                succeeded = !monitor.aborted ? succeeded : true; 
                            } 
                        } 
                        this.LC(100); 
                    } 
                } 
                if ((this.categories & ZALRELIN.Device.WipeCategory.Setting) == ZALRELIN.Device.WipeCategory.Setting)
                { 
                    if (succeeded)
                    { 
                        if (!this.cancelled)
                        { 
                            try
                            { 
                                this.OnStepChanged(ZALRELIN.Device.WipeStep.Settings); 
                                bool firstReset = A.ComponentCaster.Cast(this.device.NB).AB(null, A.DefaultState.Value).FE(); 
                                this.LC(20); 
                                bool secondReset = this.device.ZB.AB(null, A.DefaultState.Value).FE(); 
                                this.LC(40); 
                                A.ComponentCaster.Cast(this.device.TB).AB(null, A.DefaultState.Value).FE(); 
                                this.LC(60); 
                                bool fourthReset = A.ComponentCaster.Cast(this.device.SB).AB(null, A.DefaultState.Value).FE(); 
                                this.LC(80); 
                                string output; 
                                // Shell command failures are logged and do not stop the storage
                                // clearing that follows.
                                try
                                { 
                                    output = string.Empty; 
                                    bool firstCommand = A.ShellCommand.Run(this, A.StringTable.Get(58), this.device.NC.GU, out output); 
                                    bool secondCommand = A.ShellCommand.Run(this, A.StringTable.Get(121), this.device.NC.GU, out output); 
                                    bool thirdCommand = A.ShellCommand.Run(this, A.StringTable.Get(182), this.device.NC.GU, out output); 
                                } 
                                catch (System.Exception error)
                                { 
                                    System.Diagnostics.Trace.WriteLine(A.StringTable.Get(243)); 
                                    System.Diagnostics.Trace.WriteLine(error); 
                                }
                                A.MMK storageResult = this.device.PC(null, A.DefaultState.Value); 
                                succeeded = storageResult.FE(); 
                            } 
                            catch (System.Exception failure)
                            { 
                                System.Diagnostics.Trace.WriteLine(A.StringTable.Get(280)); 
                                System.Diagnostics.Trace.WriteLine(failure); 
                            } 
                        } 
                        // This step ends at 99 rather than 100.
                        this.LC(99); 
                    } 
                } 
                if ((this.categories & ZALRELIN.Device.WipeCategory.SecondaryStorage) == ZALRELIN.Device.WipeCategory.SecondaryStorage)
                { 
                    // Secondary storage ignores cancellation and raises no step change.
                    if (succeeded)
                    { 
                        A.MMK secondaryResult = this.device.PC(null, A.DefaultState.Value); 
                        succeeded = secondaryResult.FE(); 
                    } 
                } 
                return succeeded; 
            } 
            /// <summary>
            /// currentStep is only updated while a handler is attached, so the previous step in the
            /// next event reflects only notified steps.
            /// </summary>
            private void OnStepChanged(ZALRELIN.Device.WipeStep step)
            { 
                if (this.stepChanged != null)
                { 
                    A.PNC args = new A.PNC(this.currentStep, step); 
                    this.stepChanged(this, args); 
                    this.currentStep = step; 
                } 
            } 
            /// <summary>
            /// The result goes to UF only when the wipe returns. An exception yields false without
            /// calling UF.
            /// </summary>
            protected override bool I(object argument)
            { 
                try
                { 
                    bool succeeded = this.RunWipe(); 
                    base.UF(succeeded); 
                    return succeeded; 
                } 
                catch
                { 
                    return false; 
                } 
            } 
            private sealed class ResetMonitor
            { 
                internal bool ready;
                internal bool completed;
                internal bool aborted;
                public ResetMonitor() : base()
                { 
                } 
                /// <summary>
                /// Only the first marker found in a message is applied, checked in the order ready,
                /// completed, aborted. The flags are only ever set, never cleared.
                /// </summary>
                internal void OnMessage(object sender, System.Xml.XmlElement message)
                { 
                    if (message.InnerText.Contains(A.StringTable.Get(464)))
                    { 
                        this.ready = true; 
                    } 
                    else if (message.InnerText.Contains(A.StringTable.Get(487)))
                    { 
                        this.completed = true; 
                    } 
                    else if (message.InnerText.Contains(A.StringTable.Get(508)))
                    { 
                        this.aborted = true; 
                    } 
                } 
            } 
        } 
    } 
    internal static class ShellCommand
    { 
        /// <summary>
        /// Returns true only when the lowercased output contains the success marker, whatever AC.I
        /// returned. Three other markers throw instead, and those exceptions reach the caller.
        /// </summary>
        public static bool Run(A.WMK operation, string argument, string serial, out string output)
        { 
            bool succeeded = false; 
            output = null; 
            try
            { 
                string command = A.StringTable.Get(317); 
                command = A.StringJoiner.Join(command, argument); 
                succeeded = A.AC.I(operation, command, serial, ref output); 
            } 
            catch
            { 
            } 
            // Output stays null when AC.I throws, and the result is then false.
            if (output != null)
            { 
                // Markers are matched against lowercased output, so they must be lowercase to
                // match.
                output = output.ToLower(); 
                if (output.Contains(A.StringTable.Get(348)))
                    throw new A.MB(); 
                if (output.Contains(A.StringTable.Get(387)))
                    throw new A.EB(); 
                if (output.Contains(A.StringTable.Get(416)))
                    throw new A.KB(); 
                if (output.Contains(A.StringTable.Get(449)))
                    return true; 
            } 
            return false; 
        } 
    } 
    internal class StringTable
    { 
        internal static readonly byte[] data;
        static StringTable()
        { 
            if (A.StringTable.data == null)
            { 
                string resourceName = "U0VBbmRyb2lkRGV2aWNlJA=="; 
                byte[] nameBytes = System.Convert.FromBase64String(resourceName); 
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length); 
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName); 
                A.StringTable.data = A.ResourceDecoder.Decode(97L, stream); 
            } 
        } 
        public StringTable()
        { 
        } 
        /// <summary>
        /// The argument is a byte offset into the table, not a string index. A length prefix comes
        /// first. If the top bit is clear, one byte gives 0–127. 10 in the top bits means 14 bits
        /// over two bytes, and 11 means 30 bits over four bytes. For example, 0x81 0x02 gives (0x01
        /// &lt;&lt; 8) | 0x02 = 258, and the text starts two bytes later.
        /// </summary>
        internal static string Get(int offset)
        { 
            int length = 0; 
            if ((A.StringTable.data[offset] & 128) == 0)
            { 
                length = A.StringTable.data[offset]; 
                offset = offset + 1; 
            } 
            else if ((A.StringTable.data[offset] & 64) == 0)
            { 
                length = (A.StringTable.data[offset] & ~128) << 8; 
                length |= A.StringTable.data[offset + 1]; 
                offset = offset + 2; 
            } 
            else
            { 
                length = (A.StringTable.data[offset] & ~192) << 24; 
                length |= A.StringTable.data[offset + 1] << 16; 
                length |= A.StringTable.data[offset + 2] << 8; 
                length |= A.StringTable.data[offset + 3]; 
                offset = offset + 4; 
            } 
            if (length < 1)
                return string.Empty; 
            // The length counts bytes of UTF-16 text, so 258 bytes decode to 129 characters.
            string text = System.Text.Encoding.Unicode.GetString(A.StringTable.data, offset, length); 
            // Interning makes repeated lookups of the same offset share one string instance.
            return string.Intern(text); 
        } 
    } 
    internal class ResourceDecoder
    { 
        private static readonly object syncRoot = new object();
        private static readonly int decryptCapacity;
        private static readonly int inflateCapacity;
        private static readonly System.IO.MemoryStream decryptBuffer;
        private static readonly System.IO.MemoryStream inflateBuffer;
        /// <summary>
        /// Shared static buffers are reused by every decode, so callers go through the locked
        /// Decode overload; the seed argument is not read here.
        /// </summary>
        static ResourceDecoder()
        { 
            // These sentinels tell DecodeCore to size the buffers from the input length.
            A.ResourceDecoder.decryptCapacity = System.Int32.MaxValue; 
            A.ResourceDecoder.inflateCapacity = System.Int32.MinValue; 
            A.ResourceDecoder.decryptBuffer = new System.IO.MemoryStream(0); 
            A.ResourceDecoder.inflateBuffer = new System.IO.MemoryStream(0); 
        } 
        public ResourceDecoder()
        { 
        } 
        /// <summary>
        /// Returns the 8 token bytes in the order they appear in the assembly name, e.g.
        /// "0123456789abcdef" gives 01 23 45 67 89 AB CD EF. An unsigned assembly gives
        /// EmptyKey.Value, and any parse error gives null.
        /// </summary>
        private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly)
        { 
            try
            { 
                string fullName = assembly.FullName; 
                int index = fullName.IndexOf("PublicKeyToken="); 
                if (index < 0)
                    index = fullName.IndexOf("publickeytoken="); 
                if (index < 0)
                    return A.EmptyKey.Value; 
                // 15 is the length of "PublicKeyToken=", so index now points at the first hex
                // digit.
                index = index + 15; 
                // An unsigned assembly shows "PublicKeyToken=null" here.
                if (fullName[index] == 'n' || fullName[index] == 'N')
                    return A.EmptyKey.Value; 
                string tokenText = fullName.Substring(index, 16); 
                long token = long.Parse(tokenText, System.Globalization.NumberStyles.HexNumber); 
                byte[] tokenBytes = BitConverter.GetBytes(token); 
                // BitConverter writes the low byte first on little-endian machines, so reversing
                // restores the text order.
                System.Array.Reverse(tokenBytes); 
                return tokenBytes; 
            } 
            catch
            { 
            } 
            return null; 
        } 
        internal static byte[] Decode(System.IO.Stream input)
        { 
            byte[] result; 
            bool lockTaken = false; 
            try
            { 
                System.Threading.Monitor.Enter(A.ResourceDecoder.syncRoot, ref lockTaken); 
                result = A.ResourceDecoder.DecodeCore(97L, input); 
            }
            finally
            { 
                if (lockTaken)
                    System.Threading.Monitor.Exit(A.ResourceDecoder.syncRoot); 
            } 
            return result; 
        } 
        internal static byte[] Decode(long seed, System.IO.Stream input)
        { 
            try
            { 
                return A.ResourceDecoder.Decode(input); 
            } 
            catch (System.Security.HostProtectionException)
            { 
                return A.ResourceDecoder.DecodeCore(97L, input); 
            } 
        } 
        /// <summary>
        /// The first byte is stored complemented and holds the flags: bit 2 means DES-encrypted and
        /// bit 8 means deflated. Bytes 1 to 3 are skipped, so the header is always 4 bytes.
        /// </summary>
        internal static byte[] DecodeCore(long seed, System.IO.Stream input)
        { 
            System.IO.Stream source = input; 
            System.IO.MemoryStream output = A.EmptyStream.Value; 
            ushort flags = (ushort)input.ReadByte(); 
            flags = (ushort)~flags; 
            int headerIndex; 
            for (headerIndex = 1; headerIndex < 4; headerIndex++)
            { 
                int skipped = input.ReadByte(); 
            } 
            System.Security.Cryptography.DESCryptoServiceProvider des; 
            byte[] iv; 
            byte[] key; 
            bool keyIsEmpty; 
            byte keyByte; 
            System.Security.Cryptography.ICryptoTransform decryptor; 
            int blockSize; 
            byte[] outputBlock; 
            byte[] inputBlock; 
            int position; 
            int written; 
            byte[] finalBlock; 
            System.IO.Compression.DeflateStream inflater; 
            int chunkSize; 
            int chunkRead; 
            byte[] chunk; 
            byte[] raw; 
            if ((flags & 2) != 0)
            { 
                des = new System.Security.Cryptography.DESCryptoServiceProvider(); 
                // An encrypted payload continues with an 8-byte IV and then an 8-byte key, read in
                // that order.
                iv = A.ByteArray.Create(8); 
                int ivRead = input.Read(iv, 0, 8); 
                des.IV = iv; 
                key = A.ByteArray.Create(8); 
                int keyRead = input.Read(key, 0, 8); 
                keyIsEmpty = true; 
                byte[] keyBytes = key; 
                int keyIndex = 0; 
                while (keyIndex < (int)A.ArrayLength.Of(keyBytes))
                { 
                    keyByte = keyBytes[keyIndex]; 
                    if (keyByte != 0)
                    { 
                        keyIsEmpty = false; 
                        break; 
                    } 
                    keyIndex++; 
                } 
                // An all-zero stored key means the assembly's public key token is used as the DES
                // key instead.
                if (keyIsEmpty)
                    key = A.ResourceDecoder.GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly()); 
                des.Key = key; 
                if (A.ResourceDecoder.decryptBuffer == null)
                { 
                    if (A.ResourceDecoder.decryptCapacity == System.Int32.MaxValue)
                    { 
                        A.ResourceDecoder.decryptBuffer.Capacity = (int)input.Length; 
                    } 
                    else
                    { 
                        A.ResourceDecoder.decryptBuffer.Capacity = A.ResourceDecoder.decryptCapacity; 
                    } 
                } 
                // The buffer is rewound rather than recreated, so each decode overwrites it from
                // the start.
                A.ResourceDecoder.decryptBuffer.Position = 0L; 
                decryptor = des.CreateDecryptor(); 
                blockSize = decryptor.InputBlockSize; 
                int outputBlockSize = decryptor.OutputBlockSize; 
                outputBlock = A.ByteArray.Create(decryptor.OutputBlockSize); 
                inputBlock = A.ByteArray.Create(decryptor.InputBlockSize); 
                position = (int)input.Position; 
                // Only full blocks are decrypted while more than one block remains, so the last
                // block always goes through TransformFinalBlock, which removes the padding. For
                // example, a 44-byte stream starts at position 20 (4 header + 8 IV + 8 key),
                // decrypts blocks at 20 and 28, and ends with the final 8 bytes at 36.
                while (position + blockSize < input.Length)
                { 
                    int blockRead = input.Read(inputBlock, 0, blockSize); 
                    written = decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0); 
                    A.ResourceDecoder.decryptBuffer.Write(outputBlock, 0, written); 
                    position = position + blockSize; 
                } 
                int lastRead = input.Read(inputBlock, 0, (int)(input.Length - position)); 
                finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position)); 
                A.ResourceDecoder.decryptBuffer.Write(finalBlock, 0, (int)A.ArrayLength.Of(finalBlock)); 
                // Inflation reads from the decrypted bytes, so decryption must come before
                // decompression.
                source = A.ResourceDecoder.decryptBuffer; 
                source.Position = 0L; 
                output = A.ResourceDecoder.decryptBuffer; 
            } 
            if ((flags & 8) != 0)
            { 
                try
                { 
                    if (A.ResourceDecoder.inflateBuffer == null)
                    { 
                        if (A.ResourceDecoder.inflateCapacity == System.Int32.MinValue)
                        { 
                            // With the sentinel capacity, twice the compressed length is reserved
                            // as a first guess at the inflated size.
                            A.ResourceDecoder.inflateBuffer.Capacity = (int)source.Length * 2; 
                        } 
                        else
                        { 
                            A.ResourceDecoder.inflateBuffer.Capacity = A.ResourceDecoder.inflateCapacity; 
                        } 
                    } 
                    A.ResourceDecoder.inflateBuffer.Position = 0L; 
                    inflater = new System.IO.Compression.DeflateStream(source, System.IO.Compression.CompressionMode.Decompress); 
                    chunkSize = 1000; 
                    chunk = A.ByteArray.Create(chunkSize); 
                    // Reading stops at the first read that returns fewer than chunkSize bytes.
                    do
                    { 
                        chunkRead = inflater.Read(chunk, 0, chunkSize); 
                        if (chunkRead > 0)
                        { 
                            A.ResourceDecoder.inflateBuffer.Write(chunk, 0, chunkRead); 
                        } 
                    } while (chunkRead >= chunkSize);
                    output = A.ResourceDecoder.inflateBuffer; 
                } 
                catch (System.Exception)
                { 
                } 
            } 
            if (output != null)
                return output.ToArray(); 
            // With neither flag set, the rest of the input after the 4-byte header is returned as
            // it is.
            raw = A.ByteArray.Create((int)unchecked(input.Length - input.Position)); 
            int rawRead = input.Read(raw, 0, (int)A.ArrayLength.Of(raw)); 
            return raw; 
        } 
    } 
    internal sealed class DeviceCaster
    { 
        internal static UF Cast(object value)
        { 
            return (UF)value; 
        } 
    } 
    internal sealed class HostServiceType
    { 
        internal static System.RuntimeTypeHandle Handle()
        { 
            return typeof(JNC).TypeHandle; 
        } 
    } 
    internal sealed class WipeServiceType
    { 
        internal static System.RuntimeTypeHandle Handle()
        { 
            return typeof(KNC).TypeHandle; 
        } 
    } 
    internal sealed class SecondaryWipeServiceType
    { 
        internal static System.RuntimeTypeHandle Handle()
        { 
            return typeof(LNC).TypeHandle; 
        } 
    } 
    internal sealed class ComponentCaster
    { 
        internal static YMH Cast(object value)
        { 
            return (YMH)value; 
        } 
    } 
    internal sealed class StringJoiner
    { 
        internal static string Join(string first, string second)
        { 
            return first + second; 
        } 
    } 
    internal sealed class ByteArray
    { 
        internal static byte[] Create(int length)
        { 
            return new byte[length]; 
        } 
    } 
    internal sealed class ArrayLength
    { 
        internal static System.UInt32 Of(byte[] array)
        { 
            return (System.UInt32)array.Length; 
        } 
    } 
    internal sealed class DefaultState
    { 
        internal static object Value;
    } 
    internal sealed class EmptyOperation
    { 
        internal static MMK Value;
    } 
    internal sealed class EmptyStream
    { 
        internal static System.IO.MemoryStream Value;
    } 
    internal sealed class EmptyKey
    { 
        internal static byte[] Value;
    } 
} 
