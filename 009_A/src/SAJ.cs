/*
 * Returns whether two Objective-C Selector values are equal under the Selector type's == operator.
 */
using System.Security;
using MonoMac.Foundation;
namespace A
{
    internal sealed class SAJ
    {
        internal static bool I(MonoMac.ObjCRuntime.Selector left, MonoMac.ObjCRuntime.Selector right)
        {
            return left == right;
        }
    }
}
