/*
 * An enumeration with a single member, I, whose value is 0, so default(HUI) equals I.
 */
namespace A
{
    
    
    internal enum HUI
    {
        I,
    }
}
