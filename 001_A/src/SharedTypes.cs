namespace A
{
    // Types that only the part's static slots (Shared*.cs) name; no file shows a member of them.

    internal class QZF
    {
    }

    internal class TZF
    {
    }

    internal class YLM
    {
    }
}
