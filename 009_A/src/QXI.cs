/*
 * Returns the length of a DIH array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
namespace A
{
    
    internal sealed class QXI
    {
        internal static UIntPtr I(DIH[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
