namespace A
{
    using System;
    
    
    internal interface XQI
    {
        
        LMH I
        {
            get;
            set;
        }
        
        LMH Z
        {
            get;
            set;
        }
        
        bool AB
        {
            get;
        }
        
        bool BB
        {
            get;
        }
        
        bool CB
        {
            get;
        }
        
        event EventHandler DB;
        
        void EB(bool flag);
        
        void FB(LMH item, bool flag);
        
        void GB(JRK item);
        
        WQI HB();
        
        void IB(YQK item, bool flag);
    }
}
