using System;
using System.Text;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Text helpers.
    /// </summary>
    public static class WUI
    {
        /// <summary>
        /// Determines whether the specified text is unicode.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>
        ///   <c>true</c> if the specified text is unicode; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsUnicode(string text)
        {
            // Characters that Encoding.Default cannot represent become '?' after the round trip; a
            // null text throws ArgumentNullException.
            string s = System.Text.Encoding.Default.GetString(System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, System.Text.Encoding.Unicode.GetBytes(text)));
            // A literal '?' already in the input also yields true.
            return s.IndexOf('?') >= 0;
        }

        public static string GetRangeText(long value, long step)
        {
            string text = string.Empty;
            // Integer division truncates toward zero, so any value smaller in magnitude than step
            // gives 0; step 0 throws DivideByZeroException.
            long num = value / step;
            if (num == 0)
            {
                if (value == 0)
                {
                    text = "0";
                }
                else
                {
                    // For steps below 10 the step itself goes into the label; otherwise step - 1,
                    // e.g. 9 for step 10.
                    if (step < 10)
                    {
                        text = QVI.I(KVI.I(18780), step.ToString());
                    }
                    else
                    {
                        text = QVI.I(KVI.I(18780), (step - 1).ToString());
                    }
                }
            }
            else
            {
                long num2 = num * step;
                // Example: value 1234, step 1000 gives num 1, bounds 1000 and 1999.
                text = OVI.I(num2.ToString(), "-", ((num + 1) * step - 1).ToString());
            }
            return text;
        }

        public static string ToLowerCase(string str)
        {
            // Uses the current culture; a null str throws NullReferenceException.
            return str.ToLower();
        }
    }
}
