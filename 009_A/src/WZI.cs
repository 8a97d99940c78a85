/*
 * Holds one static dictionary from object keys to BOH, null until created; keys match through the
 * key's own Equals and GetHashCode.
 */
namespace A
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Security;
    
    
    internal sealed class WZI
    {
        internal static Dictionary<object, BOH> I;
    }
}
