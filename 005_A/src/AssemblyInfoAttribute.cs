namespace A
{
    using System;

    /// <summary>
    /// The constructor discards its argument, so applying this attribute stores no data.
    /// </summary>
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
