namespace A
{
    /// <summary>A database that loads from its device: I reads it anew (IPodDevice.Refresh).</summary>
    internal interface PYF
    {
        bool I(PureMP.IOperationContext context);
    }
}
