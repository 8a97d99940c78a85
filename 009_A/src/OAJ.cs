/*
 * Joins the ToString forms of two objects, treating null as empty text.
 */
namespace A
{
    
    internal sealed class OAJ
    {
        internal static string I(object first, object second)
        {
            return string.Concat(first, second);
        }
    }
}
