/*
 * Parses binary message records into a GZK holder, exposes phone device details through JZK, and
 * declares the plain property bag that JZK inherits. FZK.Parse first lets the base parser consume the
 * record header. It then reads the timestamp and state bytes at fixed offsets from the record
 * start, and walks length-type-payload blocks until the declared size this.RecordSize is reached. JZK fills
 * its names in the constructor and again on refresh: KB builds a task around Refresh through GZ
 * and starts it, and Refresh updates the fields before raising ER.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Drawing;

using ZALRELIN.Device.WinPhone;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A {
    internal class FZK<T0> : ZALRELIN.WindowsPhone.SyncServices.RecordParser<T0>
         where T0 : class {
        /// <summary>
        /// Created once per parser; every Parse call writes into this same holder, and Record hands it
        /// out.
        /// </summary>
        GZK item;
        public FZK(string name)
            : base(name) {
            this.item = new GZK();
        }

        /// <summary>
        /// Returns the offset just past the blocks it consumed; on a short buffer or any exception
        /// it returns the offset reached so far instead of throwing.
        /// </summary>
        public override int Parse(byte[] buffer, int offset) {
            try {
                offset = base.Parse(buffer, offset);
                // A record with no declared body (this.RecordSize zero or less) keeps only what the base
                // parsed.
                if (this.RecordSize > 0) {
                    if (offset + 16 > buffer.Length) {
                        return offset;
                    }
                    // Bytes counted so far against this.RecordSize, starting at 7; each block below adds
                    // its 3-byte header (2-byte length, 1-byte type) plus its payload.
                    int parsedLength = 7;
                    int recordStart = offset;
                    // Milliseconds since 1970, read 16 bytes into the record. It is applied only
                    // when positive and not above the base's MaxTimestamp; otherwise the epoch itself
                    // is kept. For example 86400000 gives 2 January 1970 before conversion.
                    long timestamp = BitConverter.ToInt64(buffer, recordStart + 16);
                    DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
                    if (this.MaxTimestamp >= timestamp && timestamp > 0)
                        time = time.AddMilliseconds(timestamp);
                    // The DateTime has Unspecified kind, so ToLocalTime treats it as UTC and
                    // shifts it to the machine's time zone.
                    this.item.I.Time = time.ToLocalTime();

                    short blockLength = 0;
                    // Byte 4 of the record selects the receive state: listed and unknown codes
                    // both give Recv_Successed. Only codes 96, 112 and 120 consult byte 11, where
                    // 1 means success and 127 failure; any other byte 11 leaves the state as it
                    // was.
                    switch (buffer[recordStart + 4]) {
                        case 0:
                        case 16:
                        case 24:
                        case 32:
                        case 48:
                        case 56:
                        case 224:
                        case 248:
                            this.item.I.SendState = WOH.Recv_Successed;
                            break;
                        case 96:
                        case 112:
                        case 120:
                            if (buffer[recordStart + 11] == 1)
                                this.item.I.SendState = WOH.Recv_Successed;
                            else if (buffer[recordStart + 11] == 127)//0x7F error
                                this.item.I.SendState = WOH.Recv_Failed;
                            break;
                        default:
                            this.item.I.SendState = WOH.Recv_Successed;
                            break;
                    }

                    // Byte 3 equal to 1 marks an outgoing record, and every branch then sets
                    // Send_NotSent, replacing the receive state chosen above.
                    if (buffer[recordStart + 3] == 1) {
                        switch (buffer[recordStart + 4]) {
                            case 0:
                                //sended but not send to device 
                                this.item.I.SendState = WOH.Send_NotSent;
                                break;
                            case 1:
                            case 16:
                            case 17:
                            case 24:
                            case 25:
                            case 33:
                            case 57:
                                this.item.I.SendState = WOH.Send_NotSent;
                                break;
                            default:
                                this.item.I.SendState = WOH.Send_NotSent;
                                break;
                        }
                    }

                    // The loop stops when a block would run past the buffer, or once parsedLength
                    // reaches this.RecordSize. Example: with this.RecordSize 30 and two 10-byte blocks, parsedLength
                    // goes 7, 20, 33 and the loop exits after the second block.
                    while (parsedLength > 0) {

                        blockLength = BitConverter.ToInt16(buffer, offset);
                        offset += 2;
                        byte blockType = buffer[offset];
                        offset++;
                        // A block whose payload would pass the end of the buffer ends parsing; the
                        // header bytes already read stay consumed in offset.
                        if (offset + blockLength > buffer.Length) {
                            break;
                        }
                        if (blockLength > 0) {
                            if (blockType == 2) {
                                byte[] numberBytes = new byte[blockLength];
                                Array.Copy(buffer, offset, numberBytes, 0, blockLength);
                                // Type 2 holds a UTF-8 phone number; NUL padding is trimmed from
                                // both ends first.
                                string PhoneNumber = Encoding.UTF8.GetString(numberBytes).Trim('\0');
                                // If NULs remain inside, only the text after the last one is kept,
                                // so A, NUL, 123 keeps just 123.
                                int LASTNUM = PhoneNumber.LastIndexOf('\0');
                                if (LASTNUM > 0) {
                                    if (LASTNUM + 1 < PhoneNumber.Length) {
                                        PhoneNumber = PhoneNumber.Substring(LASTNUM + 1);
                                    }
                                }
                                // Numbers accumulate comma-separated: an empty Number plus 123
                                // formats as ",123" and trims to "123", and a second block 456
                                // then gives "123,456".
                                this.item.I.Number = String.Format("{0},{1}", this.item.I.Number, PhoneNumber.Trim()).Trim(',');
                            }
                            if (blockType == 17)//0x11
                            {
                                // Type 17 carries a 64-bit session id read from the start of the
                                // payload.
                                this.item.SessionId = BitConverter.ToInt64(buffer, offset);
                            }
                            // When byte 32 of the record equals 2, content is decoded as two-byte
                            // big-endian characters; otherwise it is decoded as UTF-8.
                            bool isSms = buffer[recordStart + 32] == 2;//SMS
                            if (blockType == 4)//0x04
                            {
                                byte[] contentBytes = new byte[blockLength];
                                Array.Copy(buffer, offset, contentBytes, 0, blockLength);
                                if (isSms) {
                                    for (int index = 0; index + 1 < blockLength; index++) {
                                        // index is advanced inside the expression, so each pass
                                        // consumes a high byte and then a low byte: 0x00 followed
                                        // by 0x41 gives 65, the letter A.
                                        long charCode = (long)contentBytes[index++] * 256 + (long)contentBytes[index];
                                        // Characters are appended, so content is built onto
                                        // whatever Content already held.
                                        this.item.I.Content += (char)charCode;
                                    }
                                }
                                else
                                    this.item.I.Content = Encoding.UTF8.GetString(contentBytes);
                            }
                            offset += blockLength;
                            // Only non-empty blocks move offset past a payload.
                            parsedLength += 3 + blockLength;
                        }
                        else {
                            // An empty block adds just its 3 header bytes, which offset has
                            // already skipped above.
                            parsedLength += 3;
                        }
                        // parsedLength is compared to this.RecordSize after every block.
                        if (parsedLength >= this.RecordSize) {
                            break;
                        }

                    }

                    this.item.I.Number = this.item.I.Number.TrimEnd(','); 
                }
                return offset;
            }
            catch (Exception ex) {
                // Failures are only traced with the exception message; the caller gets the offset
                // reached instead of an exception.
                Trace.WriteLine(IBL.I(EBL.I(1899), ex.Message));
                return offset;
            }
        }

        internal override T0 Record {
            get {
                // Yields null when T0 is not a type GZK converts to, because of the as cast.
                return this.item as T0;
            }
        }
    }

    internal class GZK {
        MsgItemRecord record;

        /// <summary>
        /// Created on first access as an incoming, already-read message; the parser then overwrites
        /// SendState, time, numbers and content.
        /// </summary>
        public MsgItemRecord I {
            get {
                if (this.record == null) {
                    this.record = new MsgItemRecord();
                    //SMS Type = 0x0 incoming message
                    this.record.SmsType = SOH.Incoming;
                    this.record.Read = true;
                }
                return this.record;
            }
        }

        public long SessionId { get; set; }
    }

    internal class JZK : ZALRELIN.Device.WinPhone.DeviceInfoField, HIH, QJK {
        private YAL device;
        protected VHH batteryInfo;

        /// <summary>
        /// Seeds the battery map with fixed values and takes the initial display name and IMEI from
        /// owner.AC.ZD. Model and Manufacturer start empty until RefreshInfo runs.
        /// </summary>
        public JZK(YAL owner) {
            VHH batteryMap = new VHH();
            batteryMap.Add("BatteryChargeInformation", "Charger is not connected/n/u30865/u30005/u30726");
            batteryMap.Add("BatteryChargeRemainingTime", string.Empty);
            batteryMap.Add("BatteryLife", string.Empty);
            batteryMap.Add("BatteryStatus", "CHARGING");
            this.batteryInfo = batteryMap;

            this.device = owner;
            this.Model = string.Empty;
            this.Manufacturer = string.Empty;
            this.DisplayName = owner.AC.ZD.IC;
            this.IMEI = owner.AC.ZD.GU;
        }

        public void BI(TFE args) {
        }

        public NIH BatteryStatus { get; private set; }

        public JIH BR {
            get { return this.batteryInfo; }
        }

        /// <summary>
        /// Builds the refresh task through GZ and calls FB on it before returning it.
        /// </summary>
        public MMK KB(BKK callback, object state) {
            RLK task = GZ(callback, state);
            task.FB();
            return task;
        }

        public RLK GZ(BKK callback, object state) {
            // The task runs Refresh, and callback and state are passed through to it.
            RLK task = new RLK(new DLK(Refresh), null, callback, state);
            return task;
        }

        private bool Refresh(RLK task, object state) {
            this.RefreshInfo();
            // Raises ER with the result UF(true) builds from the task, so subscribers hear of
            // completion only after the fields are updated.
            this.OnCompleted(((TLK)task).UF(true));
            return true;
        }

        private void RefreshInfo() {
            this.Manufacturer = device.AC.ZD.LU;
            this.Model = device.AC.ZD.MU;
            this.Alias = device.AC.ZD.JU;

            // When QTK.BB is set, the display name comes straight from IC and the SCL lookup is
            // skipped.
            if (QTK.BB) {
                this.DisplayName = device.AC.ZD.IC;
                return;
            }

            // SCL.I may return null. In that case, or when its name is empty, the display name
            // falls back to IC.
            DGE windowsDeviceInfo = SCL.I(device.AC.ZD);
            if (windowsDeviceInfo != null) {
                this.DisplayName = windowsDeviceInfo.XU.JB;
            }

            if (string.IsNullOrEmpty(this.DisplayName)) {
                this.DisplayName = device.AC.ZD.IC;
            }
        }

        private void OnCompleted(CKK args) {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            BKK handler = this.ER;
            if (handler != null) {
                handler.Invoke(this, args);
            }
        }

        private void OnChanged(EventArgs args) {
            EventHandler handler = this.GR;
            if (handler != null) {
                handler.Invoke(this, args);
            }
        }

        public bool BV() {
            return false;
        }

        public RJK SyncState {
            get;
            private set;
        }

        public int SyncVersion {
            get;
            private set;
        }

        public UFE DR {
            get {
                return UFE.Windows_Phone;
            }
            // Assignments are ignored, and the getter always returns Windows_Phone.
            set {
            }
        }

        public SJK PB {
            get {
                return SJK.Hardware;
            }
        }

        public event BKK ER;

        public event EventHandler GR;

        /// <summary>
        /// Subscriptions are discarded, so handlers added here are never called.
        /// </summary>
        public event KIH HR {
            add { }
            remove { }
        }

        public Version CR {
            get {
                // Returns a new Version each time, built from a fixed string.
                return new Version("2.0.0008");
            }
            // The assigned value is ignored; the setter only stores the same fixed string in
            // OSVersionCode.
            set {
                this.OSVersionCode = "2.0.0008";
            }
        }
    }
}

namespace ZALRELIN.Device.WinPhone {
    /// <summary>
    /// Plain settable properties with no logic; JZK fills DisplayName, IMEI, Model, Manufacturer,
    /// Alias and OSVersionCode from them.
    /// </summary>
    public class DeviceInfoField {
        public string DisplayName { get; set; }

        public string CustomName { get; set; }

        public string Alias { get; set; }

        public string Manufacturer { get; set; }
        public string Brand { get; set; }

        public string Model { get; set; }

        public string Carrier { get; set; }

        public string PhoneNumber { get; set; }

        public string SerialNumber { get; set; }

        public string WiFiAddress { get; set; }

        public string IMEI { get; set; }

        public string IMSI { get; set; }

        public A.UFE OSPlatform { get; set; }
        public string OSVersion { get; set; }

        public string OSVersionCode { get; set; }

        public string FirmwareVersion { get; set; }

        public Size ScreenSize { get; set; }

        public string Language { get; set; }

        public string Country { get; set; }

        public string Baseband { get; set; }

        public string Bootloader { get; set; }

        public string BatteryLevel { get; set; }

        public bool HasRoot { get; set; }

        public string TimeZone { get; set; }

    }
}
