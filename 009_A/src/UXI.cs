/*
 * Joins four strings in order, treating any null as an empty string.
 */
namespace A
{
    
    internal sealed class UXI
    {
        internal static string I(string first, string second, string third, string fourth)
        {
            return first + second + third + fourth;
        }
    }
}
