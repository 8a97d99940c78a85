/*
 * Returns the length of a string array as a nuint; a null array throws NullReferenceException.
 */
using System;
using MonoMac.AppKit;
namespace A
{
    internal sealed class SVI
    {
        internal static nuint I(string[] array)
        {
            return (nuint)array.Length;
        }
    }
}
