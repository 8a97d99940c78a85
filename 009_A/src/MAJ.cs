/*
 * Returns the length of a char array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
namespace A
{
    
    internal sealed class MAJ
    {
        internal static UIntPtr I(char[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
