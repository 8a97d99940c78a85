/*
 * Delegate in event-handler shape, taking a sender object and an ORI argument.
 */
namespace A
{
    using System.Security;
    
    
    public delegate void PRI(object sender, ORI e);
}
