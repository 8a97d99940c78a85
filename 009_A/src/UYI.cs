/*
 * Returns the length of a YKH array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
namespace A
{
    
    internal sealed class UYI
    {
        internal static UIntPtr I(YKH[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
