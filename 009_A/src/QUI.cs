/*
 * Declares one try-style method that returns a bool and delivers a DateTime through an out
 * parameter.
 */
namespace A
{
    using System;
    
    
    public interface QUI
    {
        
        bool I(System.DateTime time, string text, out System.DateTime result);
    }
}
