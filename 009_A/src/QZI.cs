/*
 * Joins all strings in the array, treating null elements as empty; a null array throws
 * ArgumentNullException.
 */
namespace A
{
    
    internal sealed class QZI
    {
        internal static string I(string[] values)
        {
            return string.Concat(values);
        }
    }
}
