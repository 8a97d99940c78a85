namespace A
{
    /// <summary>
    /// IsFinished is read-only here, while Name, Priority and State can be set by any holder.
    /// </summary>
    internal interface ITaskItem: IProgressSource
    {
        void Execute();

        bool IsFinished
        {
            get;
        }

        object Tag
        {
            get;
        }

        string Name
        {
            get;
            set;
        }

        int Priority
        {
            get;
            set;
        }

        AKK State
        {
            get;
            set;
        }
    }
}
