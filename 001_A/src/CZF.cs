namespace A
{
    using System;

    /// <summary>
    /// A playlist of a player's database (PureMP's IPlaylist): I its id (Id), GB whether the user may
    /// change it (a playlist of the user's), Name, its kind, and when it was made.
    /// </summary>
    internal interface CZF
    {
        long I { get; }

        bool GB { get; }

        long Id { get; }

        string Name { get; }

        PureMP.PlaylistKind Kind { get; }

        DateTime Created { get; }
    }
}
