/*
 * Joins the ToString forms of three objects in order, with null arguments treated as empty.
 */
namespace A
{
    
    internal sealed class SYI
    {
        internal static string I(object first, object second, object third)
        {
            return string.Concat(first, second, third);
        }
    }
}
