namespace A
{
    /// <summary>A media library that counts what it holds (LBG); no file shows a member of it.</summary>
    internal interface HYF
    {
    }
}
