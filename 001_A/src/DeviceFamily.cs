namespace A
{
    internal enum DeviceFamily : int
    {
        IPod = 1,
        IPhone = 2,
        IPad = 4
    }
}
