/*
 * Joins two strings, treating null as empty, so "a" plus null gives "a".
 */
namespace A
{
    
    internal sealed class QVI
    {
        internal static string I(string first, string second)
        {
            return first + second;
        }
    }
}
