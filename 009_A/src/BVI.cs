using System;

namespace A
{
    /// <summary>
    /// String encoder and decoder.
    /// </summary>
    public class BVI : XUI
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public BVI()
        { }

        /// <summary>
        /// Decodes the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public String I(String source)
        {
            // Null or empty input returns null, not an empty string; decoding goes through WQK.Z.
            if (!String.IsNullOrEmpty(source))
                return WQK.Z(source);

            return null;
        }


        /// <summary>
        /// Encores the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public String Z(String source)
        {
            // Null or empty input returns null; encoding goes through WQK.I, the reverse pairing
            // of I.
            if (!String.IsNullOrEmpty(source))
                return WQK.I(source);

            return null;
        }
    }
}
