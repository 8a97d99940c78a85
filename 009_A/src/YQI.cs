namespace A
{
    using System;
    
    
    internal interface YQI
    {
        
        ZQI AB
        {
            get;
            set;
        }
        
        string Z
        {
            get;
            set;
        }
        
        LMH BB
        {
            get;
            set;
        }
        
        event EventHandler CB;
        
        event EventHandler DB;
        
        event EventHandler EB;
        
        void I(LMH first, LMH second);
    }
}
