/*
 * The battery of a phone as its device info (JZK) gives it: JIH the battery's figures by name (VHH,
 * a table of them), NIH its state, KIH the handler of its changes.
 */
using System;
using System.Collections.Generic;

namespace A
{
    internal interface JIH
    {
    }

    internal class VHH : Dictionary<string, string>, JIH
    {
    }

    internal enum NIH
    {
        Unknown,
    }

    internal delegate void KIH(object sender, EventArgs e);

    /// <summary>The device info's setting (JZK): BB, take the phone's name from its descriptor alone.</summary>
    internal static class QTK
    {
        internal static bool BB { get; set; }
    }

    /// <summary>The plug-in's settings: DefaultMediaRoot, the folder of a storage that media copied in go to.</summary>
    internal static class ConfigConst
    {
        internal const string DefaultMediaRoot = "\\Music";
    }

    /// <summary>The plug-in's resources (not shipped): each text is its key.</summary>
    internal static class Resources
    {
        internal static string UnknownRepairDeviceCommand
        {
            get { return "UnknownRepairDeviceCommand"; }
        }
    }
}
