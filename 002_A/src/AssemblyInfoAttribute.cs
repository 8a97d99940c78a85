namespace A
{
    using System;

    /// <summary>
    /// The constructor keeps nothing of value, so only the attribute's presence carries meaning.
    /// </summary>
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string value)
        {
        }
    }
}
