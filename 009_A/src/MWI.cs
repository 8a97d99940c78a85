/*
 * Returns the length of an SKE array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
namespace A
{
    
    internal sealed class MWI
    {
        internal static UIntPtr I(SKE[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
