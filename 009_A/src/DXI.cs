/*
 * Returns value as an IDisposable, or null when it does not implement it.
 */
using System;
namespace A
{
    
    internal sealed class DXI
    {
        internal static IDisposable I(object value)
        {
            return (value as IDisposable);
        }
    }
}
