namespace A
{
    using System;

    /// <summary>
    /// A track of a player's database (PureMP's IMediaTrack), under the library's names and the
    /// database's: WC its id (Id), GE its title (Name), NC its file's path (FilePath), GZ its size in
    /// bytes (FileSize), RK its length in milliseconds, PC when it was changed, BD when it was added,
    /// VK album, UK artist, WK genre, XK year, AD sound or picture, TK its kind, HZ the feed it came from.
    /// </summary>
    internal interface AZF
    {
        long WC { get; }

        string GE { get; set; }

        string NC { get; set; }

        int RK { get; set; }

        long GZ { get; set; }

        DateTime PC { get; set; }

        DateTime BD { get; }

        string VK { get; set; }

        string UK { get; set; }

        string WK { get; set; }

        int XK { get; set; }

        YYF AD { get; }

        XYF TK { get; }

        string HZ { set; }

        long Id { get; }

        string Name { get; set; }

        string FilePath { get; }

        long FileSize { get; set; }
    }
}
