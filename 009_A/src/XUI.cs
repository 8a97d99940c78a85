namespace A
{
    
    
    public interface XUI
    {
        
        string I(string text);
        
        string Z(string text);
    }
}
