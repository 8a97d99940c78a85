namespace A
{
    using System;

    /// <summary>
    /// Thrown when a block header gives a size that cannot be read.
    /// </summary>
    public class SUG : Exception
    {
        public SUG(string str) : base(str)
        {
        }

        public SUG(string str, Exception cause) : base(str, cause)
        {
        }
    }
}
