/*
 * Callback contract in which every method takes the JRI that raised it as its first argument,
 * followed by the details: Z a count and a long size, CB an LRI value, EB and NB an NSArray of
 * items, JB an int code with a flag and a message, and MB current and total as longs.
 */
namespace A
{
    using MonoMac.Foundation;
    using System.Runtime.CompilerServices;
    
    
    public interface FRI
    {
        
        void I(JRI source);
        
        void Z(JRI source, int count, long size);
        
        void AB(JRI source);
        
        void BB(JRI source);
        
        void CB(JRI source, LRI kind);
        
        void DB(JRI source);
        
        void EB(JRI source, NSArray items);
        
        void FB(JRI source);
        
        void GB(JRI source);
        
        /// <summary>
        /// GB is overloaded with and without a bool flag, so an implementer must supply both forms.
        /// </summary>
        void GB(JRI source, bool flag);
        
        void HB(JRI source, bool flag);
        
        void IB(JRI source, string first, string second);
        
        void JB(JRI source, int code, bool flag, string message);
        
        void KB(JRI source, MRK info);
        
        void LB(JRI source, NRK info);
        
        void MB(JRI source, long current, long total);
        
        void NB(JRI source, ORK kind, NSArray items);
        
        void OB(JRI source, bool flag);
    }
}
