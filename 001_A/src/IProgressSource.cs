using System;

namespace A
{
    /// <summary>
    /// Progress is a plain int; no range is enforced at this level.
    /// </summary>
    internal interface IProgressSource
    {
        void SetProgress(int value);

        int Progress
        {
            get;
        }
    }
}
