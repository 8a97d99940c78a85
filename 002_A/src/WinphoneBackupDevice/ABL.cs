using System;
using A;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WinphoneBackupDevice
{
    #region Devices interface
    public interface HAL
    {
        int I
        {
            get;
        }

        string Z
        {
            get;
        }

        string AB
        {
            get;
        }

        long BB
        {
            get;
        }

        DateTime CB
        {
            get;
        }
    }
    #endregion

    public enum IAL
    {
        I = 0,
        Z = 1,
    }

    public class ABL
    {
        /// <summary>The server's address: the setting PHONETRANSFER_DEVICE_PACKAGES, read once.</summary>
        static string serverUrl = Environment.GetEnvironmentVariable("PHONETRANSFER_DEVICE_PACKAGES") ?? "http://update.example";

        static string UID = "WPDT.Net-plugin-1.0.0.0";

        /// <summary>
        /// Static initializers run in textual order, so serverUrl and UID must stay declared above
        /// this line. If they were moved below it, they would still be null here and format as
        /// empty text.
        /// </summary>
        static string responseUrlPrefix = string.Format("{0}/BR_DrvScan/Servlet.asp?UID={1}&OS=", serverUrl, UID);

        /// <summary>
        /// Doubled braces survive formatting as {0}/{1}, leaving placeholders after the server
        /// prefix for a later string.Format.
        /// </summary>
        static string fileLinkFormat = string.Format("{0}/{{0}}/{{1}}", serverUrl);

        static string pluginVersion = "1.0.0.0";

        public LMH I(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }
            YAL m_WinPhoneDevice= new YAL();
            ZAL modelSet = m_WinPhoneDevice;
            modelSet.OC = deviceId;
            // The device is returned whether or not the reboot request succeeded.
            bool result = m_WinPhoneDevice.Reset();
            return m_WinPhoneDevice;
        }

        /// <summary>
        /// 从Web服务器获取需要安装的设备包
        /// </summary>
        public static string gg(string OS)
        {
            // The OS value is appended unescaped. A download or parse failure yields an empty
            // string, and a response without "device_Pack" yields null.
            string responseUri = responseUrlPrefix + OS;
            WebClient m_WebClient = new WebClient();
            try
            {
                string fileNameJson = m_WebClient.DownloadString(new Uri(responseUri));
                JObject jNet = JObject.Parse(fileNameJson);
                string fileName = (string)jNet["device_Pack"];

                return fileName;
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                m_WebClient.Dispose();
            }
        }
    }
}
