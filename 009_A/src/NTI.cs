/*
 * Delegate in event-handler shape, taking a sender object and an OTI argument.
 */
namespace A
{
    using System.Security;
    
    
    public delegate void NTI(object sender, OTI e);
}
