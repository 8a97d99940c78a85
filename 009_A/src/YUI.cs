using System.Windows.Forms;

namespace A
{
    public static class YUI
    {
        /// <summary>
        /// Null until SetCrypto runs; Decode and Encore return null meanwhile.
        /// </summary>
        static XUI _crypto;

        public static void SetCrypto(XUI crypto)
        {
            _crypto = crypto;
        }

        /// <summary>
        /// SetCrypto, under the name FVI calls.
        /// </summary>
        public static void I(XUI crypto)
        {
            SetCrypto(crypto);
        }

        public static string Decode(string source)
        {
            if (_crypto != null)
                return _crypto.I(source);

            return null;
        }

        public static string Encore(string source)
        {
            if (_crypto != null)
                return _crypto.Z(source);

            return null;
        }
    }
}
