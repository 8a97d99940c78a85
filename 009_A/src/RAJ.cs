/*
 * Returns the number of DirectoryInfo entries as a UIntPtr; a null array throws
 * NullReferenceException.
 */
using System;
using System.IO;
namespace A
{
    
    internal sealed class RAJ
    {
        internal static UIntPtr I(DirectoryInfo[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
