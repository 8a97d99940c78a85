/*
 * Drives a device's web backup interface over HTTP, decrypts backup files on disk, and runs a
 * separate multi-step sign-in against a remote service. Backup looks up a DeviceSession by handle,
 * runs Login, then issues the list, stop-applications, start, poll and download commands through
 * SendCommand, which picks the URI and transport (PostQuery, PostForm or DownloadFile) and parses
 * replies as XML. Each session carries the URI, parameters, cookies and output stream that these
 * helpers read and overwrite in turn, so the commands depend on the order Backup issues them.
 * DecryptBackup derives an AES key from a password and the file header and decrypts the file in
 * counter mode, chunk by chunk. SignIn uses its own SendRequest and string extractors to chain six
 * POST requests, each feeding values from the previous reply into the next.
 */
using System;
using System.Collections;
using System.IO;
using A;

namespace BlackBerryBackup10Device
{
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;
public class NetCommunication
{
    /// <summary>
    /// Sessions keyed by device handle; GetSession returns null for a handle not in here, which
    /// Backup and GetLastStatus treat as not connected.
    /// </summary>
    private Dictionary<int, DeviceSession> sessions = new Dictionary<int, DeviceSession>();

    private List<int> deviceHandles = new List<int>();

    private bool busy = false;
    /// <summary>
    /// Set by Cancel and read only by DecryptBackup, which clears it again when it stops early, so
    /// one Cancel stops at most one decryption.
    /// </summary>
    private bool cancelled = false;
    public delegate void DeviceEventHandler(object sender, int hDevice);
    public DeviceEventHandler DeviceArrived;
    /// <summary>
    /// Both events receive the device handle; Disconnect raises DeviceRemoved after removing the
    /// session.
    /// </summary>
    public DeviceEventHandler DeviceRemoved;

    public delegate void MessageEventHandler(object sender, string msg);
    /// <summary>
    /// Receives every message passed to Log; with no subscriber the messages are dropped.
    /// </summary>
    public MessageEventHandler MessageLogged;

    public NetCommunication()
    {
    }

    /// <summary>
    /// Returns the session's Status: the status description or exception message from the last
    /// PostQuery, or a text set by Backup or Login. Returns an empty string when the handle has no
    /// session.
    /// </summary>
    public string GetLastStatus(int hDevice)
    {
        var session = GetSession(hDevice);
        if (session == null)
        {
            return string.Empty;
        }

        return session.Status;
    }

    /// <summary>
    /// Only DecryptBackup reacts, checking the flag after each 16384-byte chunk it writes.
    /// </summary>
    public void Cancel()
    {
        cancelled = true;
    }

    /// <summary>
    /// Selects the URI and transport in SendCommand. None and the Reserved members have no request
    /// behind them, so SendCommand returns null for them.
    /// </summary>
    private enum Command
    {
        None,
        Login,
        LoginWithSecret,
        ListBackups,
        StartBackup,
        QueryBackupStatus,
        DownloadBackup,
        PostBackupsRequest,
        StopBackup,
        Reserved9,
        StopApplications,
        Reserved11,
        Reserved12,
        Reserved13,
        Reserved14,
        Reserved15,
        Reserved16,
        Reserved17,
        Reserved18,
        Reserved19,
        Reserved20,
        Reserved21,
        Reserved22,
        Reserved23,
        Reserved24,
        Reserved25,
        Reserved26,
        Reserved27,
        Reserved28,
    }

    /// <summary>
    /// Returns false at the first failed step. errMsg is only written when the handle has no
    /// session; otherwise the reason, where one is recorded, is left in session.Status or in the
    /// logged messages.
    /// </summary>
    public bool Backup(int hDevice, string backupFolder, string password, ref string errMsg)
    {
        var session = GetSession(hDevice);
        if (session == null)
        {
            errMsg = "Device is not connected";
            return false;
        }

        session.BackupFolder = backupFolder;
        session.Password = password;
        // Login leaves session.RequestUri pointing at the login URI and refreshes the cookies;
        // each later command replaces the URI.
        if (!Login(ref session))
        {
            return false;
        }

        Log("Logon...");
        session.Parameters.Clear();
        session.Parameters.Add("Accept", "application/json, text/javascript, */*");
        // SendCommand builds its own parameter collection for ListBackups, so the Accept header
        // added above is replaced by an identical one.
        XmlDocument doc = SendCommand(ref session, Command.ListBackups);

        var backupIds = string.Empty;
        if (doc == null)
        {
            return false;
        }

        // Each totalin element names one backup through its first attribute. No such element means
        // nothing to download, and the method fails.
        XmlNodeList nodes = doc.GetElementsByTagName("totalin");
        if (nodes.Count == 0)
        {
            return false;
        }

        session.BackupIds = new List<string>();

        for (var i = 0; i < nodes.Count; ++i)
        {
            XmlNode node = nodes[i];
            Log(nodes[i].OuterXml);
            node = node.Attributes[0];
            session.BackupIds.Add(node.Value);
            // Ids are joined with a trailing '|', e.g. ids A and B give "A|B|". The cut below
            // removes the last separator, and it cannot fail because at least one node was found.
            backupIds = backupIds + node.Value + "|";
        }

        backupIds = backupIds.Substring(0, backupIds.Length - 1);
        session.Parameters.Clear();
        // The reply to StopApplications is not inspected; the backup proceeds regardless.
        doc = SendCommand(ref session, Command.StopApplications);

        Log("Begin...");

        session.Parameters.Clear();
        // All ids go in one bid form field, so one StartBackup request covers every listed backup.
        session.Parameters.Add("bid", backupIds);
        doc = SendCommand(ref session, Command.StartBackup);

        session.Parameters.Clear();
        Log("Check...");

        // Backups are fetched in list order, each after its own status poll.
        for (var i = 0; i < session.BackupIds.Count; ++i)
        {
            // Check status for backup file finishing
            while (true)
            {
                // Polls once a second. A missing, empty or "0" status ends the whole backup as a
                // logon error, and this includes a null document from a failed request. Any status
                // other than the constant compared below ends the wait.
                doc = SendCommand(ref session, Command.QueryBackupStatus);
                string status = GetTagValue(doc, "status");
                if (status == null || (status.Equals(string.Empty) || status.Equals("0")))
                {
                    session.Status = "Logon Error";
                    Log("Logon Error");
                    return false;
                }

                if (!status.Equals(QCC.I(9476)))
                {
                    break;
                }

                Thread.Sleep(1000);
            }

            // The folder is concatenated without a separator, so backupFolder must end with one,
            // e.g. "C:\bak\" and id 7 give "C:\bak\7.ipd". FileMode.Create overwrites an existing
            // file.
            var fileName = session.BackupIds[i] + ".ipd";
            Log("Got File:" + fileName);

            session.OutputStream = new FileStream(session.BackupFolder + fileName, FileMode.Create);
            session.Parameters.Clear();
            session.Parameters.Set("uid", session.BackupIds[i]);
            // DownloadFile streams the body into OutputStream, so the stream must be open before
            // this call. A null document covers both an unexpected content type and a non-OK
            // Status.
            doc = SendCommand(ref session, Command.DownloadBackup);
            if (doc == null)
            {
                Log("Paser Row file: Error.");
                session.OutputStream.Close();
                return false;
            }

            session.OutputStream.Flush();
            session.OutputStream.Close();
        }

        session.Parameters.Clear();
        session.Parameters.Add("control", "stop");
        // The StopBackup reply is ignored; the method reports success once all files were written.
        doc = SendCommand(ref session, Command.StopBackup);

        Log("Convert File:");

        return true;
    }

    /// <summary>
    /// Writes src + ".row" beside the source and overwrites any existing file of that name. Returns
    /// false if either file cannot be opened or any step of the decryption loop throws, and returns
    /// true after an early cancel.
    /// </summary>
    public bool DecryptBackup(string src, string password)
    {
        byte[] ID = new byte[20];
        byte[] ID_FILE = new byte[64];
        byte[] CTR = new byte[16];
        byte[] ONE = new byte[4];
        // ONE is the four-byte big-endian block index appended to the salt in the PBKDF2-style
        // derivation below: 1 for Kb0, later 2.
        ONE[3] = 1;
        string dst = src + ".row";
        Log("src:" + src + ",target file : " + dst);

        BinaryWriter writer = null;
        BinaryReader reader = null;

        try
        {
            writer = new BinaryWriter(File.Open(dst, FileMode.Create));
            reader = new BinaryReader(File.Open(src, FileMode.Open));
        }
        catch (Exception e)
        {
            if (writer != null)
            {
                writer.Close();
            }

            Log(e.Message);
            return false;
        }


        // The header holds 20 bytes of ID, then 64 bytes used as the salt, then a 16-byte initial
        // counter block.
        reader.Read(ID, 0, 20);

        reader.Read(ID_FILE, 0, 64);
        reader.Read(CTR, 0, 16);
        // The two lowest counter bytes are overwritten, so counting starts at 04 01 in the last
        // two bytes, whatever the file held there.
        CTR[14] = 4;
        CTR[15] = 1;

        byte[] pwd_chars = Encoding.ASCII.GetBytes(password);
        byte[]  Kb0 = new byte[32];
        // Kb0 is the first PBKDF2-HMAC-SHA256 output block. U1 = HMAC(password, salt || 00 00 00
        // 01), and each further U is the HMAC of the previous one, XORed into Kb0.
        var hmac_sha256 = new HMACSHA256(pwd_chars);
        byte[] tmpData;
        int rc;
        hmac_sha256.TransformBlock(ID_FILE, 0, 64, ID_FILE, 0);
        tmpData = hmac_sha256.TransformFinalBlock(ONE, 0, 4);
        Array.Copy(hmac_sha256.Hash, Kb0, 32);
        tmpData = Kb0;

        var Loop = Encoding.ASCII.GetString(ID, 12, 8);
        // The iteration count is eight ASCII hex digits at offset 12 of the ID, e.g. "000003E8"
        // gives 1000. Non-hex text throws FormatException here; this is outside any try block, so
        // it reaches the caller.
        Int32 NLoop = Int32.Parse(Loop, System.Globalization.NumberStyles.AllowHexSpecifier);
        // Runs NLoop - 1 further rounds, so an NLoop of 1 leaves Kb0 equal to U1.
        for (int i=1; i<NLoop; i++)
        {
            hmac_sha256 = new HMACSHA256(pwd_chars);
            tmpData = hmac_sha256.ComputeHash(tmpData);
             for (int j = 0; j < 32; j++)
            {
                Kb0[j] = (byte)(Kb0[j] ^ tmpData[j]);
            }
        }
        // The second output block of the same derivation, with block index 2.
        ONE[3] = 2;
        byte[] Ka2 = new byte[32];
        hmac_sha256 = new HMACSHA256(pwd_chars);
        rc = hmac_sha256.TransformBlock(ID_FILE, 0, 64, ID_FILE, 0);
        tmpData = hmac_sha256.TransformFinalBlock(ONE, 0, 4);
        Array.Copy(hmac_sha256.Hash, Ka2, 32);
        tmpData = Ka2;
        for (int i = 1; i < NLoop; i++)
        {
            hmac_sha256 = new HMACSHA256(pwd_chars);
            tmpData = hmac_sha256.ComputeHash(tmpData);
            for (int j = 0; j < 32; j++)
            {
                Ka2[j] = (byte)(Ka2[j] ^ tmpData[j]);
            }
        }

        byte[] Data = new byte[32];
        // Data is processed in chunks of 16384 bytes, which is 1024 AES blocks. A full chunk keeps
        // the loop going and a shorter one ends it.
        byte[] ARGData = new byte[16384];
        byte[] RespData = new byte[16384];
        int RespData_filled = 0;
        byte[] tmpdata = new byte[CTR.Length];
        try
        {
            do
            {
                RespData_filled = 0;
                // Each chunk is preceded by 32 bytes that are read into Data and not used further.
                reader.Read(Data, 0, 32);
                int chunk_len = reader.Read(ARGData, 0, 16384);
                if (chunk_len != 16384)
                {
                    // A short final chunk is rounded down to a multiple of 256 bytes, and the
                    // counter's low 32 bits move back by the number of 16-byte blocks missing from
                    // a full chunk. For example, 1000 bytes read become 768, block_count = (16384
                    // - 768) >> 4 = 976, and the last four counter bytes drop by 976.
                    chunk_len &= -256;
                    int rest_of_chunk = (CTR[12] << 24) | (CTR[13] << 16) | (CTR[14] << 8) | CTR[15];
                    int block_count = (16384 - chunk_len) >> 4;
                    rest_of_chunk -= block_count;
                    CTR[12] = (byte)(rest_of_chunk >> 24);
                    CTR[13] = (byte)(rest_of_chunk >> 16);
                    CTR[14] = (byte)(rest_of_chunk >> 8);
                    CTR[15] = (byte)rest_of_chunk;
                }

                // Counter mode is built from ECB: each 16-byte counter value is encrypted and
                // XORed with the data. The IV is assigned but ECB does not use it. Kb0 is 32
                // bytes, so this is AES-256.
                SymmetricAlgorithm algo = Rijndael.Create();
                algo.Key = Kb0;
                algo.IV = CTR;
                algo.Mode = CipherMode.ECB;
                algo.Padding = PaddingMode.None;
                ICryptoTransform encryptor = algo.CreateEncryptor();

                // chunk_len is 16384 or a multiple of 256, so whole 16-byte blocks fill exactly
                // chunk_len bytes.
                while (RespData_filled < chunk_len)
                {
                    int output_size = encryptor.TransformBlock(CTR, 0, CTR.Length, tmpdata, 0);
                    for (int k = 0; k < 16; k++, RespData_filled++)
                    {
                        RespData[RespData_filled] = (byte)(ARGData[RespData_filled] ^ tmpdata[k]);
                    }
                    // Increments the whole 16-byte counter as a big-endian number and carries into
                    // the next byte up on wrap, e.g. ...00 FF becomes ...01 00.
                    for (int j = 15; j >= 0; j--)
                    {
                        CTR[j]++;
                        if (CTR[j] != 0)
                            break;
                    }
                }

                writer.Write(RespData, 0, RespData_filled);

                // On cancel the partial .row file is kept and the method still returns true.
                if (cancelled)
                {
                    cancelled = false;
                    break;
                }
            } while (RespData_filled == 16384);

            reader.Close();
            writer.Close();
        }
        catch (Exception e)
        {
            // Both streams are closed before returning false; the partial .row file stays on disk.
            reader.Close();
            writer.Close();
            Trace.WriteLine(QCC.I(9599) + e.Message + QCC.I(9656) + src);
            return false;
        }

        return true;
    }



    /// <summary>
    /// Returns 0 on success, with errMsg set from the final reply. Otherwise it returns the
    /// respcode of the first failed request: 1 when the request could not be built or sent or got
    /// no response, and 3 when the server answered with an error status.
    /// </summary>
    public int SignIn(string deviceip, string username, string password, ref string errMsg)
    {

        string rxBuf;
        string body;
        var requestUrl = string.Empty;

        var respcode = 0;
        var sParams = new NameValueCollection();


        // The log line shows the address and user but masks the password.
        string[] logParts = new string[6];
        logParts[0] = QCC.I(9671);
        logParts[1] = deviceip;
        logParts[2] = QCC.I(3002);
        logParts[3] = username;
        logParts[4] = QCC.I(3002);
        logParts[5] = "******";
        Log(string.Concat(logParts));

        sParams.Set(QCC.I(9694), QCC.I(9741));
        requestUrl = QCC.I(9873);
        string[] query = new string[7];
        query[0] = requestUrl;
        query[1] = QCC.I(10051);
        query[2] = password;
        query[3] = QCC.I(10060);
        query[4] = username;
        query[5] = QCC.I(10109);
        // The device address enters the query only through ATK.AB.
        query[6] = ATK.AB(deviceip);
        requestUrl = string.Concat(query);

        // In step 1 the reply carries the client key after "ck: " up to '&', and the csn after
        // "csn: " to the end.
        rxBuf = SendRequest(requestUrl, "POST", sParams, null, ref respcode);
        if (rxBuf == null)
        {
            return respcode;
        }

        Log(QCC.I(10127));

        var xg = ExtractClientKey(rxBuf);
        var csn = ExtractCsn(rxBuf);
        Log(QCC.I(10138) + xg);
        Log(QCC.I(10149) + csn);

        // The decoded client key keys both HMACs: first_digest = HMAC(key, first_message), then
        // s_key = HMAC(key, first_digest || first 16 bytes of first_message).
        var xg_bytes = Base64UrlDecode(xg);
        var hmac_sha256 = new HMACSHA256(xg_bytes);
        var secret = new HMACSHA256(xg_bytes);
        var first_message = Encoding.ASCII.GetBytes(QCC.I(10162));
        var first_digest = hmac_sha256.ComputeHash(first_message);
        secret.TransformBlock(first_digest, 0, 32, first_digest, 0);
        // Only 16 bytes of first_message are taken here, and first_message is also the AES IV in
        // Encrypt, so it must be exactly 16 ASCII bytes.
        var last_digest = secret.TransformFinalBlock(first_message, 0, 16);
        var s_key = secret.Hash;
        var server_key_message = Encoding.ASCII.GetBytes(QCC.I(10195));
        // The proof is HMAC(s_key, server_key_message), Base64Url-encoded and prefixed. It is then
        // AES-CBC encrypted with s_key and first_message and Base64Url-encoded again.
        var proof_hmac = new HMACSHA256(s_key);
        var proof_hash = proof_hmac.ComputeHash(server_key_message);
        var getS = Base64UrlEncode(proof_hash);
        var proof = QCC.I(10339) + getS;
        var encrypted_proof = Encrypt(proof, s_key, first_message);
        proof = Base64UrlEncode(encrypted_proof);

        requestUrl = QCC.I(10493);
        body = QCC.I(10604) + proof;
        sParams.Clear();
        // Step 2 sends the proof as the body and the csn in a header. sParams is cleared first, so
        // nothing from step 1 is sent.
        sParams.Set(QCC.I(10651), QCC.I(10678) + csn);
        sParams.Set("Content-Type", QCC.I(10714));
        rxBuf = SendRequest(requestUrl, "POST", sParams, body, ref respcode);
        if (rxBuf == null)
        {
            return respcode;
        }

        Log(QCC.I(10744));
        // The reply has the form "<iv>l: <ciphertext>", both parts in Base64Url. The decrypted
        // text carries hash1 between "hash1=" and the next '&'.
        var ivText = ExtractHead(rxBuf);
        var cipherText = ExtractTail(rxBuf);
        Log(QCC.I(10755) + ivText);
        Log(QCC.I(10766) + cipherText);
        byte[] iv = Base64UrlDecode(ivText);
        byte[] cipherBytes = Base64UrlDecode(cipherText);
        cipherBytes = Decrypt(cipherBytes, s_key, iv);
        cipherText = Encoding.ASCII.GetString(cipherBytes);
        cipherText = ExtractHash1(cipherText);

        requestUrl = QCC.I(10777);
        body = QCC.I(10951);
        // Step 3 passes hash1 inside a header value; its reply yields the verifier.
        sParams.Clear();
        sParams.Set(QCC.I(11068), QCC.I(11095));
        sParams.Set(QCC.I(11104), QCC.I(11133) + cipherText + QCC.I(11182));
        sParams.Set("Content-Type", "application/x-www-form-urlencoded");
        rxBuf = SendRequest(requestUrl, "POST", sParams, body, ref respcode);
        if (rxBuf == null)
        {
            return respcode;
        }

        Log(QCC.I(11256));
        var verifier = ExtractVerifier(rxBuf);
        Log(QCC.I(11267) + verifier);

        requestUrl = QCC.I(11282);
        body = QCC.I(11452);
        // Step 4 reuses the step 3 headers unchanged with a new body. Its reply yields the mac
        // key, which becomes the start of the next two URLs.
        rxBuf = SendRequest(requestUrl, "POST", sParams, body, ref respcode);
        if (rxBuf == null)
        {
            return respcode;
        }

        Log(QCC.I(11531));
        var macKey = ExtractMacKey(rxBuf);
        Log(QCC.I(11542) + macKey);

        requestUrl = macKey + QCC.I(11557);
        // Set replaces the Content-Type and the header that held hash1, so step 5 sends the
        // verifier in its place; the other step 3 headers are kept.
        sParams.Set("Content-Type", QCC.I(11735));
        sParams.Set(QCC.I(11104), QCC.I(11766) + verifier + QCC.I(11182));
        rxBuf = SendRequest(requestUrl, "POST", sParams, null, ref respcode);
        if (rxBuf == null)
        {
            return respcode;
        }

        Log(QCC.I(11831));
        var hash2 = ExtractHash2(rxBuf);
        Log(QCC.I(11842) + hash2);

        // Step 6 appends hash2 to the URL and sends no body.
        requestUrl = macKey + QCC.I(11859) + hash2;
        sParams.Set("Content-Type", QCC.I(11926));
        rxBuf = SendRequest(requestUrl, "POST", sParams, null, ref respcode);
        if (rxBuf == null)
        {
            return respcode;
        }

        Log(QCC.I(11975));
        // errMsg receives the last reply minus a constant substring, even though the method
        // succeeds.
        errMsg = rxBuf.Replace(QCC.I(11986), string.Empty);
        return 0;

    }

    /// <summary>
    /// Always reports ready; nothing is checked.
    /// </summary>
    public bool IsReady()
    {
        return true;
    }

    private void Log(string msg)
    {
        if (MessageLogged != null)
        {
            MessageLogged(this, msg);
        }
    }

    /// <summary>
    /// Removes the handle from both collections, then raises DeviceRemoved whether or not the
    /// handle was present.
    /// </summary>
    private void Disconnect(int hDevice)
    {
        Log("Disconnect Device");

        var tmpBool = sessions.Remove(hDevice);

        var tmpBin = deviceHandles.Remove(hDevice);

        if (DeviceRemoved != null)
        {
            DeviceRemoved(this, hDevice);
        }
    }

    private void Release(int hDevice)
    {
    }

    /// <summary>
    /// Holds one session's cookies. Every access goes through syncRoot, and a null collection means
    /// no cookies yet.
    /// </summary>
    private class CookieStore
    {
        private object syncRoot;


        private CookieCollection cookies;

        public CookieStore()
        {
            cookies = null;
            syncRoot = new object();
        }

        /// <summary>
        /// Returns a new collection, so callers can iterate without the lock. The Cookie objects in
        /// it are the same instances the store holds.
        /// </summary>
        public CookieCollection GetCookies()
        {
            lock (syncRoot)
            {
                var copy = new CookieCollection();
                if (cookies != null)
                {
                    foreach (Cookie cookie in cookies)
                    {
                        copy.Add(cookie);
                    }
                }

                return copy;
            }
        }

        /// <summary>
        /// With keepSession false, drops everything. Otherwise it keeps only the scs cookie and the
        /// secure cookie named below, so every other cookie from earlier replies is forgotten.
        /// </summary>
        public void Trim(bool keepSession)
        {
            lock (syncRoot)
            {
                if (cookies != null)
                {
                    if (keepSession == false)
                    {
                        cookies = null;
                    }
                    else
                    {
                        var sessionCookie = cookies["scs"];
                        var secureCookie = cookies["bbsecure"];
                        cookies = new CookieCollection();
                        if (sessionCookie != null)
                        {
                            cookies.Add(sessionCookie);
                        }

                        if (secureCookie != null)
                        {
                            cookies.Add(secureCookie);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fallback parser for a raw Set-Cookie header; an empty header gives an empty collection.
        /// </summary>
        public static CookieCollection ParseHeader(string strCollection, string host)
        {
            var parts = new ArrayList();
            var result = new CookieCollection();
            if (strCollection != string.Empty)
            {
                parts = CookieStore.SplitHeader(strCollection);
                result = CookieStore.BuildCookies(parts, host);
            }

            return result;
        }

        /// <summary>
        /// Quotes and HttpOnly flags are removed, then the header is split on commas. A piece
        /// containing Expires after its first character is joined with the next piece, because the
        /// date itself contains a comma, e.g. "a=1; Expires=Mon" and " 01 Jan ..." become one
        /// cookie.
        /// </summary>
        private static ArrayList SplitHeader(string strCollection)
        {
            strCollection = strCollection.Replace("\"", string.Empty);
            strCollection = strCollection.Replace("HttpOnly", string.Empty);
            var array = strCollection.Split(',');
            var list = new ArrayList();
            var i = 0;
            for (var count = array.Length; i < count; ++i)
            {
                if (array[i].IndexOf("Expires", StringComparison.OrdinalIgnoreCase) > 0)
                {
                    list.Add(array[i] + "," + array[i + 1]);
                    ++i;
                }
                else
                {
                    list.Add(array[i]);
                }
            }

            return list;
        }

        /// <summary>
        /// The first ';' segment is name=value, split at the first '='. Later segments containing
        /// path or domain set those fields, with "/" and the request host as defaults. Any other
        /// attribute, such as Expires, is ignored.
        /// </summary>
        private static CookieCollection BuildCookies(ArrayList _cookieArray, string cookieDomain)
        {
            var result = new CookieCollection();
            var count = _cookieArray.Count;
            for (var index = 0; index < count; ++index)
            {
                var text = _cookieArray[index].ToString();
                var array = text.Split(';');
                var partCount = array.Length;
                var text2 = string.Empty;
                var text3 = string.Empty;
                var text4 = string.Empty;

                var cookie = new Cookie();

                for (var part = 0; part < partCount; ++part)
                {
                    if (part == 0)
                    {
                        text2 = array[part];
                        if (text2 != string.Empty)
                        {
                            var separator = text2.IndexOf("=");
                            var text5 = text2.Substring(0, separator);
                            var text6 = text2.Substring(separator + 1, text2.Length - (separator + 1));
                            cookie.Name = text5;
                            cookie.Value = text6;
                        }
                    }
                    else if (array[part].IndexOf("path", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        text3 = array[part];
                        if (text3 != string.Empty)
                        {
                            var array2 = text3.Split('=');
                            if (array2[1] != string.Empty)
                            {
                                cookie.Path = array2[1];
                            }
                            else
                            {
                                cookie.Path = "/";
                            }
                        }
                    }
                    else if (array[part].IndexOf("domain", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        text3 = array[part];
                        if (text3 != string.Empty)
                        {
                            var array3 = text3.Split('=');
                            if (array3[1] != string.Empty)
                            {
                                cookie.Domain = array3[1];
                            }
                            else
                            {
                                cookie.Domain = cookieDomain;
                            }
                        }
                    }
                }

                if (cookie.Path == string.Empty)
                {
                    cookie.Path = "/";
                }

                if (cookie.Domain == string.Empty)
                {
                    cookie.Domain = cookieDomain;
                }

                result.Add(cookie);
            }

            return result;
        }

        /// <summary>
        /// Prefers cookies parsed by the framework and falls back to the raw Set-Cookie header. The
        /// store is replaced when the scs cookie is missing on either side or its value changed;
        /// otherwise the received cookies are added to the existing ones.
        /// </summary>
        public void Update(HttpWebResponse response, bool expired, string host)
        {
            var received = response.Cookies;
            if (received == null || received.Count <= 0)
            {
                var text = response.GetResponseHeader("Set-Cookie");
                if (text != null && text.Length > 0)
                {
                    received = CookieStore.ParseHeader(text, host);
                }
            }

            lock (syncRoot)
            {
                if (received.Count > 0)
                {
                    if (cookies == null || cookies["scs"] == null || received["scs"] == null || cookies["scs"].Value != received["scs"].Value)
                    {
                        cookies = new CookieCollection();
                    }

                    foreach (Cookie cookie in received)
                    {
                        cookies.Add(cookie);
                    }
                }
            }
        }
    }




    /// <summary>
    /// Per-device state shared by all commands: each request reads RequestUri, Parameters,
    /// ClientCertificate and Cookies, and DownloadFile writes into OutputStream.
    /// </summary>
    private class DeviceSession
    {
        public string Host;


        public string Name;


        public string BackupFolder;


        public string Password;


        public string Status;


        public Uri RequestUri;


        /// <summary>
        /// Replaced or cleared by many commands; BuildQuery turns it into a query string or a form
        /// body.
        /// </summary>
        public NameValueCollection Parameters;


        public X509Certificate2 ClientCertificate;



        public CookieStore Cookies = new CookieStore();



        public FileStream OutputStream;


        public List<string> BackupIds;
    }

    /// <summary>
    /// Builds key=value pairs joined by '&amp;', with keys and values escaped by
    /// Uri.EscapeDataString. For example, {bid: "a|b"} gives "bid=a%7Cb", or "&amp;bid=a%7Cb" with
    /// leadingSeparator. Null or empty parameters give an empty string with no separator.
    /// </summary>
    private string BuildQuery(ref DeviceSession session, bool leadingSeparator)
    {
        string text = string.Empty;
        if (leadingSeparator)
        {
            text = "&";
        }

        var text2 = string.Empty;
        var itemList = session.Parameters;
        if (itemList != null && itemList.Count > 0)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(text + Uri.EscapeDataString(itemList.GetKey(0)) + "=" + Uri.EscapeDataString(itemList.Get(0)));
            for (var i = 1; i < itemList.Count; ++i)
            {
                stringBuilder.Append("&" + Uri.EscapeDataString(itemList.GetKey(i)) + "=" + Uri.EscapeDataString(itemList.Get(i)));
            }

            text2 = stringBuilder.ToString();
        }

        return text2;
    }

    private HttpWebRequest CreateRequest(ref DeviceSession session, string qsPost, string method, int timeout = 0)
    {
        // The query text is appended to RequestUri verbatim.
        var request = (HttpWebRequest)WebRequest.Create(session.RequestUri + qsPost);
        request.UserAgent = string.Format(QCC.I(12008), QCC.I(12045), QCC.I(12070), System.Environment.OSVersion.ToString(), System.Globalization.CultureInfo.CurrentCulture.Name);
        // 18000000 ms is five hours for reading and writing the stream; the connect timeout comes
        // from the caller.
        request.ReadWriteTimeout = 18000000;
        request.Timeout = timeout;
        request.Method = method;
        request.Proxy = null;
        request.ClientCertificates.Add(session.ClientCertificate);

        ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
        // A fresh container per request is filled from the session store; replies are merged back
        // through CookieStore.Update.
        request.CookieContainer = new CookieContainer();
        var cookies = session.Cookies.GetCookies();
        if (cookies != null)
        {
            if (cookies.Count > 0)
            {
                foreach (Cookie cookie in cookies)
                {
                    var count = request.CookieContainer.Count;
                    request.CookieContainer.Add(cookie);
                    // When the count does not grow, as for an expired cookie, the cookie is added
                    // again with Expires pushed a minute ahead. Its original date is then
                    // restored, because the same Cookie object is shared with the store.
                    if (request.CookieContainer.Count != count + 1)
                    {
                        if (cookie.Expired)
                        {
                            var dateTime = cookie.Expires;
                            cookie.Expires = DateTime.Now.AddMinutes(1.0);
                            request.CookieContainer.Add(cookie);
                            cookie.Expires = dateTime;
                        }
                    }
                }
            }
        }

        return request;
    }

    private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        return true;
    }

    /// <summary>
    /// Sends the parameters in the URL with a 30-second timeout. Status gets the reply's status
    /// description, or the exception message on failure, which makes SendCommand return null.
    /// </summary>
    private string PostQuery(ref DeviceSession session)
    {
        string result = null;
        var itemList = BuildQuery(ref session, true);
        var request = CreateRequest(ref session, itemList, "POST", 30000);
        HttpWebResponse response = null;
        try
        {
            response = (HttpWebResponse)request.GetResponse();
        }
        catch (Exception ex)
        {
            session.Status = ex.Message;
            return null;
        }

        session.Status = response.StatusDescription;
        session.Cookies.Update(response, false, session.RequestUri.Host);
        var responseStream = response.GetResponseStream();
        var streamReader = new StreamReader(responseStream);
        result = streamReader.ReadToEnd();
        streamReader.Close();
        responseStream.Close();
        response.Close();
        return result;
    }

    /// <summary>
    /// Sends the parameters as a form body. Unlike PostQuery, it neither catches exceptions nor
    /// sets Status, so a failed request throws to the caller.
    /// </summary>
    private string PostForm(ref DeviceSession session)
    {
        string result = null;
        var itemList = BuildQuery(ref session, false);
        var request = CreateRequest(ref session, string.Empty, "POST", 18000000);
        request.ContentType = "application/x-www-form-urlencoded";
        if (itemList.Length > 0)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(itemList);
            // ContentLength is set before the request stream is opened, as HttpWebRequest
            // requires.
            request.ContentLength = bytes.Length;
            var requestStream = request.GetRequestStream();
            requestStream.Write(bytes, 0, bytes.Length);
        }
        else
        {
            request.ContentLength = 0L;
        }

        // Disables the 100-Continue handshake so the headers and body go out together.
        request.Expect = null;
        request.ServicePoint.Expect100Continue = false;
        HttpWebResponse response = null;
        response = (HttpWebResponse)request.GetResponse();
        session.Cookies.Update(response, false, session.RequestUri.Host);
        using (var responseStream = response.GetResponseStream())
        {
            if (responseStream != null)
            {
                using (var reader = new StreamReader(responseStream))
                {
                    result = reader.ReadToEnd();
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Streams a reply of the expected binary content type into session.OutputStream in 64 KB reads
    /// and returns a constant marker. A text/xml reply is returned as text, and any other type
    /// returns null. Exceptions propagate.
    /// </summary>
    private string DownloadFile(ref DeviceSession session)
    {
        string result = null;
        Stream stream = null;
        var itemList = BuildQuery(ref session, true);
        var request = CreateRequest(ref session, itemList, "POST", 18000000);

        HttpWebResponse response = null;
        response = (HttpWebResponse)request.GetResponse();
        session.Cookies.Update(response, false, session.RequestUri.Host);
        stream = response.GetResponseStream();
        if (QCC.I(11926) == response.ContentType)
        {
            var array = new byte[65536];
            while (true)
            {
                var read = stream.Read(array, 0, array.Length);
                if (read == 0)
                {
                    break;
                }

                session.OutputStream.Write(array, 0, read);
            }

            result = QCC.I(12077);
        }
        else if ("text/xml" == response.ContentType && stream != null)
        {
            var reader = new StreamReader(stream);
            result = reader.ReadToEnd();
        }

        if (stream != null)
        {
            stream.Close();
        }

        response.Close();
        return result;
    }


    /// <summary>
    /// Sets the URI and parameters for the command, sends it with the matching helper and parses
    /// the reply as XML. The document is null when nothing was sent, the reply was null, or Status
    /// is neither null nor "OK". LoadXml throws on a reply that is not XML.
    /// </summary>
    private XmlDocument SendCommand(ref DeviceSession session, Command command)
    {
        ServicePointManager.Expect100Continue = false;
        XmlDocument xmlDocument = null;

        string result = null;
        var uriString = QCC.I(12143) + session.Host + "/api/v1/devices";
        switch (command)
        {
            case Command.None:
                break;
            case Command.Login:
                session.RequestUri = new Uri(uriString + "?login");
                result = PostQuery(ref session);
                break;
            case Command.LoginWithSecret:
                // Posts to the RequestUri left by the preceding Login, with the secret added to
                // the Login parameters, so this must follow Login.
                var loginUri = new Uri(uriString + "?login");
                result = PostQuery(ref session);
                session.Cookies.Trim(true);
                break;
            case Command.ListBackups:
                session.RequestUri = new Uri(uriString + "/bbpb/backups");
                session.Parameters = new NameValueCollection();
                session.Parameters.Add("Accept", "application/json, text/javascript, */*");
                // Trim(true) keeps only the session cookies before the request goes out.
                session.Cookies.Trim(true);
                result = PostQuery(ref session);
                break;
            case Command.StartBackup:
                session.RequestUri = new Uri(uriString + "/bbpb/backups");
                session.Cookies.Trim(true);
                result = PostForm(ref session);
                break;
            case Command.QueryBackupStatus:
                session.RequestUri = new Uri(uriString + "/bbpb/backups");
                session.Parameters = new NameValueCollection();
                session.Parameters.Add("Accept", "application/json, */*");
                result = PostQuery(ref session);
                break;
            case Command.DownloadBackup:
                session.RequestUri = new Uri(uriString + "/bbpb/backups");
                result = DownloadFile(ref session);
                break;
            case Command.PostBackupsRequest:
                session.RequestUri = new Uri(uriString + "/bbpb/backups");
                session.Parameters = null;
                result = PostForm(ref session);
                break;
            case Command.StopBackup:
                session.RequestUri = new Uri(uriString + "/bbpb/backups");
                result = PostForm(ref session);
                session.Cookies.Trim(true);
                break;
            case Command.Reserved9:
                break;
            case Command.StopApplications:
                session.RequestUri = new Uri(uriString + "/bbpb/restore");
                session.Parameters = new NameValueCollection();
                session.Parameters.Add("stopapplications", "stopapplications");
                session.Cookies.Trim(true);
                result = PostForm(ref session);
                session.Cookies.Trim(true);
                break;
            case Command.Reserved11:
                break;
            case Command.Reserved12:
                break;
            case Command.Reserved13:
                break;
            case Command.Reserved14:
                break;
            case Command.Reserved15:
                break;
            case Command.Reserved16:
                break;
            case Command.Reserved17:
                break;
            case Command.Reserved18:
                break;
            case Command.Reserved19:
                break;
            case Command.Reserved20:
                break;
            case Command.Reserved21:
                break;
            case Command.Reserved22:
                break;
            case Command.Reserved24:
                break;
            case Command.Reserved25:
                break;
            case Command.Reserved26:
                break;
            case Command.Reserved27:
                break;
        }

        // Status is written only by PostQuery, Backup and Login, so after PostForm or DownloadFile
        // this check sees the Status left by an earlier request.
        if (session.Status == null || session.Status.Equals("OK"))
        {
            if (result != null)
            {
                xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(result);
            }
        }

        return xmlDocument;
    }




    /// <summary>
    /// Converts two hex digits per byte, case-insensitive, and ignores an odd trailing digit, e.g.
    /// "a1F" gives { 0xA1 }.
    /// </summary>
    private byte[] HexToBytes(string hex)
    {
        var text = "0123456789ABCDEF";
        var array = new byte[hex.Length / 2];
        hex = hex.ToUpper();
        for (var i = 0; i < hex.Length / 2; ++i)
        {
            array[i] = (byte)((text.IndexOf(hex[i * 2]) << 4) | text.IndexOf(hex[(i * 2) + 1]));
        }

        return array;
    }

    /// <summary>
    /// Returns the inner text of the first element with that name, or null for a null document or
    /// no match.
    /// </summary>
    private string GetTagValue(XmlDocument doc, string tagName)
    {
        if (doc == null)
        {
            return null;
        }

        var nodes = doc.GetElementsByTagName(tagName);
        if (nodes == null || nodes.Count == 0)
        {
            return null;
        }

        var node = nodes[0];
        return node.InnerText;
    }

    /// <summary>
    /// Iterated SHA-512 over a buffer laid out as a 4-byte counter, 8 salt bytes and the data. The
    /// first hash covers counter 0, the salt and the whole password; each later hash covers the
    /// counter, the salt and the previous 64-byte hash. Returns the last hash; e.g. Iterations 3
    /// hashes with counters 0, 1 and 2.
    /// </summary>
    private byte[] DeriveKey(int Iterations, int KeyLen, byte[] salt, byte[] pass)
    {
        int num;
        if (64 > pass.Length)
        {
            num = 64;
        }
        else
        {
            num = pass.Length;
        }

        // The buffer holds at least 76 bytes, so the 64-byte hash always fits after the 12-byte
        // prefix. Only the first 8 salt bytes are used, and a shorter salt makes Array.Copy throw.
        var array = new byte[12 + num];
        Array.Copy(salt, 0, array, 4, 8);
        Array.Copy(pass, 0, array, 12, pass.Length);
        var sha512Managed = new SHA512Managed();
        sha512Managed.ComputeHash(array, 0, 12 + pass.Length);
        Array.Copy(sha512Managed.Hash, 0, array, 12, 64);
        byte[] result;
        ++array[0];
        for (var i = 1; i < Iterations; ++i)
        {
            var sha512Managed2 = new SHA512Managed();
            sha512Managed2.ComputeHash(array, 0, 76);
            Array.Copy(sha512Managed2.Hash, 0, array, 12, 64);
            byte b;
            // Increments the counter as a little-endian 32-bit number with array[0] lowest,
            // carrying into the next byte when one wraps to 0.
            do
            {
                b = ++array[0];
                if (b != 0)
                {
                    break;
                }

                b = ++array[1];
                if (b != 0)
                {
                    break;
                }

                b = ++array[2];
                if (b != 0)
                {
                    break;
                }

                b = ++array[3];
            } while (b == 0);
        }

        result = new byte[64];
        Array.Copy(array, 12, result, 0, 64);
        return result;
    }






    /// <summary>
    /// Returns true on status 302 for either the plain login or the secret login. A 401 reply asks
    /// for the password-derived secret, and with an empty password Status becomes "Password wrong".
    /// A 200 after the secret sets "Disconnect"; anything else ends with "Logon Error".
    /// </summary>
    private bool Login(ref DeviceSession session)
    {
        Log("Login..");

        session.Parameters = new NameValueCollection();
        session.Parameters.Add("Accept", "application/vnd.rim.bbpb.v1+json");
        var xmlDocument = SendCommand(ref session, Command.Login);
        string tagName = GetTagValue(xmlDocument, "status");
        if (tagName == "302")
        {
            return true;
        }

        if (tagName == "401")
        {
            if (session.Password == string.Empty)
            {
                session.Status = "Password wrong";
                return false;
            }

            Log("Found");


            // int.Parse throws if the reply lacks these tags.
            var num = int.Parse(GetTagValue(xmlDocument, "pbdf2iterations"));




            var num2 = int.Parse(GetTagValue(xmlDocument, "pbdf2keylen"));
            var dataName = GetTagValue(xmlDocument, QCC.I(12513));

            var cookie = GetTagValue(xmlDocument, "salt");
            var collection = HexToBytes(cookie);
            var bytes = Encoding.ASCII.GetBytes(session.Password);



            var array = DeriveKey(num, num2, collection, bytes);
            // When the extra tag is present, the key is derived a second time from that value's
            // bytes followed by the first 64-byte key.
            if (dataName != null)
            {
                var bytes2 = Encoding.ASCII.GetBytes(dataName);
                var array2 = new byte[bytes2.Length + array.Length];
                Array.Copy(bytes2, array2, bytes2.Length);
                Array.Copy(array, 0, array2, bytes2.Length, array.Length);
                array = DeriveKey(num, num2, collection, array2);
            }

            // The 64-byte key becomes 128 uppercase hex characters, sent as the secret parameter.
            var text = string.Empty;
            for (var i = 0; i < array.Length; ++i)
            {
                text = string.Concat(text, array[i].ToString("X2"));
            }

            session.Parameters.Add("secret", text);
            xmlDocument = SendCommand(ref session, Command.LoginWithSecret);
            string tagName2 = GetTagValue(xmlDocument, "status");
            if (tagName2 == "302")
            {
                return true;
            }

            if (tagName2 == "200")
            {
                Log("Disconnect");
                session.Status = "Disconnect";
                return false;
            }
        }

        Log("Login OK");
        session.Status = "Logon Error";
        return false;
    }

    /// <summary>
    /// Null for an unknown handle.
    /// </summary>
    private DeviceSession GetSession(int hDevice)
    {
        DeviceSession value = null;
        if (sessions.ContainsKey(hDevice))
        {
            value = sessions[hDevice];
        }

        return value;
    }


    /// <summary>
    /// respcode is 0 on success, 1 when the request cannot be set up or sent or no response comes
    /// back, and 3 when the server answers with an error status. Both failure cases return null.
    /// Exception types other than WebException from GetResponse are not caught.
    /// </summary>
    private string SendRequest(string url, string method, NameValueCollection ppNameValueCol, string sbody, ref int respcode)
    {
        respcode = 0;
        var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
        string result;
        int index;
        string text;
        string text2;

        try
        {
            request.Method = method;
            request.Proxy = null;
            request.Accept = "application/json, text/javascript, */*";
            request.Headers.Add("Origin", "https://eu.bbsecure.com");
            if (ppNameValueCol != null)
            {
                if (ppNameValueCol.Count > 0)
                {
                    index = 0;
                    while (index < ppNameValueCol.Count)
                    {
                        text = ppNameValueCol.GetKey(index);
                        text2 = ppNameValueCol.Get(index);
                        // Content-Type and Transfer-Encoding are restricted headers that
                        // HttpWebRequest rejects in Headers.Add, so they go through their
                        // properties; Transfer-Encoding also needs SendChunked.
                        if (text == "Content-Type")
                        {
                            request.ContentType = text2;
                        }
                        else if (text == "Transfer-Encoding")
                        {
                            request.SendChunked = true;
                            request.TransferEncoding = text2;
                        }
                        else
                        {
                            request.Headers.Add(text, text2);
                        }

                        ++index;
                    }
                }
            }

            if (sbody != null)
            {
                if (sbody.Length > 0)
                {
                    // A null or empty body sends no content.
                    var bytes = Encoding.ASCII.GetBytes(sbody);
                    request.ContentLength = bytes.Length;
                    var requestStream = request.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                }
            }

        }
        catch
        {
            respcode = 1;
        }

        if (respcode == 1)
        {
            return null;
        }

        HttpWebResponse response = null;
        try
        {
            response = (HttpWebResponse)request.GetResponse();
        }
        catch (WebException ex)
        {
            response = (HttpWebResponse)ex.Response;
            if (response == null)
            {
                respcode = 1;
            }
            else
            {
                Trace.WriteLine("Error" + response.StatusCode);
                Trace.WriteLine("Error" + response.StatusDescription);

                respcode = 3;
            }

            Trace.WriteLine("Error" + ex.Status.ToString());
            Trace.WriteLine(ex.Message);
            return null;
        }

        var responseStream =  response.GetResponseStream();
        var streamReader = new StreamReader(responseStream);
        result = streamReader.ReadToEnd();
        streamReader.Close();
        response.Close();
        return result;

    }


    private string ExtractClientKey(string sp)
    {
        // Returns the text after "ck: " up to the next '&'; the reply must contain both.
        var num = sp.IndexOf("ck: ");
        sp = sp.Substring(num + 4);
        num = sp.IndexOf('&');
        sp = sp.Substring(0, num);
        return sp;
    }

    /// <summary>
    /// Returns everything after "csn: " to the end of the reply.
    /// </summary>
    private string ExtractCsn(string sp)
    {
        var num = sp.IndexOf("csn: ");
        sp = sp.Substring(num + 5);
        return sp;
    }


    /// <summary>
    /// ExtractHead and ExtractTail split the text around the first "l: ". ExtractHead needs the
    /// marker present, or Substring throws.
    /// </summary>
    private string ExtractHead(string sp)
    {
        var num = sp.IndexOf("l: ");
        sp = sp.Substring(0, num);
        return sp;
    }

    private string ExtractTail(string sp)
    {
        var num = sp.IndexOf("l: ");
        sp = sp.Substring(num + 3);
        return sp;
    }

    /// <summary>
    /// Takes the quoted value after verifier":" up to the next "," sequence and passes it through
    /// ATK.Z.
    /// </summary>
    private string ExtractVerifier(string sp)
    {
        var num = sp.IndexOf("verifier\":\"");
        sp = sp.Substring(num + 11);
        num = sp.IndexOf("\",\"");
        sp = sp.Substring(0, num);
        return ATK.Z(sp);
    }

    private string ExtractHash1(string sp)
    {
        var num = sp.IndexOf("hash1=");
        sp = sp.Substring(num + 6);
        num = sp.IndexOf('&');
        sp = sp.Substring(0, num);
        return sp;
    }

    /// <summary>
    /// Returns the value after "hash2=" up to the next "," sequence.
    /// </summary>
    private string ExtractHash2(string sp)
    {
        var num = sp.IndexOf("hash2=");
        sp = sp.Substring(num + 6);
        num = sp.IndexOf("\",\"");
        sp = sp.Substring(0, num);
        return sp;
    }

    private string ExtractMacKey(string sp)
    {
        var num = sp.IndexOf("mac_key\":\"");
        sp = sp.Substring(num + 10);
        num = sp.IndexOf("\",\"");
        sp = sp.Substring(0, num);
        return sp;
    }

    /// <summary>
    /// Maps the URL-safe characters back and pads to a multiple of 4. For example, a length of 6
    /// gets two '=', since (4 - 6 % 4) % 4 = 2.
    /// </summary>
    private byte[] Base64UrlDecode(string s)
    {
        s = s.Replace('_', '/');
        s = s.Replace('-', '+');
        var num = (4 - s.Length % 4) % 4;
        for (var i = 0; i < num; ++i)
        {
            s += '=';
        }

        return Convert.FromBase64String(s);
    }

    /// <summary>
    /// Standard Base64 with '+' and '/' swapped for '-' and '_', and the padding removed.
    /// </summary>
    private string Base64UrlEncode(byte[] ar)
    {
        var text = Convert.ToBase64String(ar);
        text = text.Replace('/', '_');
        text = text.Replace('+', '-');
        return text.TrimEnd(new char[]
        {
            '=',
        });
    }

    /// <summary>
    /// Rijndael defaults to CBC with PKCS7 padding and 16-byte blocks, so iv must be 16 bytes and
    /// key a valid AES length; SignIn passes the 32-byte s_key.
    /// </summary>
    private byte[] Encrypt(string pt, byte[] key, byte[] iv)
    {
        var symmetricAlgorithm = Rijndael.Create();
        symmetricAlgorithm.Key = key;
        symmetricAlgorithm.IV = iv;
        var encryptor = symmetricAlgorithm.CreateEncryptor();
        var memoryStream = new MemoryStream();
        var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
        var bytes = Encoding.ASCII.GetBytes(pt);
        cryptoStream.Write(bytes, 0, bytes.Length);
        cryptoStream.FlushFinalBlock();
        return memoryStream.ToArray();
    }

    /// <summary>
    /// The result is ct.Length bytes long. A plaintext shorter than that leaves zero bytes at the
    /// end, which become NUL characters in SignIn's ASCII text.
    /// </summary>
    private byte[] Decrypt(byte[] ct, byte[] key, byte[] iv)
    {
        var symmetricAlgorithm = Rijndael.Create();
        symmetricAlgorithm.Key = key;
        symmetricAlgorithm.IV = iv;
        var decryptor = symmetricAlgorithm.CreateDecryptor();
        var stream = new MemoryStream(ct);
        var cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Read);
        var array = new byte[ct.Length];
        cryptoStream.Read(array, 0, array.Length);
        return array;
    }
}
}
