/*
 * Contract of three methods and eight properties; GB is the only property with a setter, so
 * implementers must accept a replacement string there, while BB, FB, CB, DB, EB, HB and IB are
 * read-only.
 */
namespace A
{
    public interface KTI
    {
        
        void I();
        
        bool Z(long value);
        
        void AB(int first, int second);
        
        string BB
        {
            get;
        }
        
        bool FB
        {
            get;
        }
        
        LTI CB
        {
            get;
        }
        
        bool DB
        {
            get;
        }
        
        bool EB
        {
            get;
        }
        
        string GB
        {
            get;
            set;
        }
        
        UQK HB
        {
            get;
        }
        
        bool IB
        {
            get;
        }
    }
}
