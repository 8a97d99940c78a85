/*
 * Returns the length of an LMH array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
namespace A
{
    
    internal sealed class RVI
    {
        internal static UIntPtr I(LMH[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
