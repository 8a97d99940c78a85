/*
 * Returns the length of a string array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
using MonoMac.AppKit;
namespace A
{
    internal sealed class SVI
    {
        internal static UIntPtr I(string[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
