/*
 * Returns the number of NSMenuItem entries as a UIntPtr; a null array throws
 * NullReferenceException.
 */
using System;
using System.Security;
using MonoMac.AppKit;
using MonoMac.Foundation;
namespace A
{
    internal sealed class TAJ
    {
        internal static UIntPtr I(NSMenuItem[] array)
        {
            return (UIntPtr)array.Length;
        }
    }
}
