/*
 * Seven members numbered 0 to 6, each tagged with a Description string that can be read through
 * reflection; inserting a member renumbers every member after it.
 */
namespace A
{
    using System.ComponentModel;
    
    
    public enum LRI
    {
        [Description("INF_TransBackup")]
        I,
        [Description("INF_BlackBerryBackup")]
        Z,
        [Description("INF_iTunesBackup")]
        AB,
        [Description("iTunesMusic")]
        BB,
        [Description("MobileGo")]
        CB,
        [Description("iCloud")]
        DB,
        [Description("oneDrive")]
        EB,
    }
}
