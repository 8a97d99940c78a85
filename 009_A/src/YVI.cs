/*
 * Returns the length of a JIG array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
using System.Security.Cryptography;
namespace A
{
    
    internal sealed class YVI
    {
        internal static UIntPtr I(JIG[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
