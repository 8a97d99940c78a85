namespace A
{
    
    
    internal interface BRI
    {
        
        LMH I
        {
            get;
        }
    }
}
