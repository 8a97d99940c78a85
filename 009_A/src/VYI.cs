/*
 * Returns the length of a byte array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
namespace A
{
    
    internal sealed class VYI
    {
        internal static UIntPtr I(byte[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
