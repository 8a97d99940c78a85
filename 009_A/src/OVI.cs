/*
 * Joins three strings in order, treating any null as an empty string.
 */
namespace A
{
    
    internal sealed class OVI
    {
        internal static string I(string first, string second, string third)
        {
            return first + second + third;
        }
    }
}
