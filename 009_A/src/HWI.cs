/*
 * Returns the length of an IIG array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
namespace A
{
    
    internal sealed class HWI
    {
        internal static UIntPtr I(IIG[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
