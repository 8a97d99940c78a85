/*
 * Returns the length of an OOH array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
using A;
namespace A
{
    internal sealed class AXI
    {
        internal static UIntPtr I(OOH[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
