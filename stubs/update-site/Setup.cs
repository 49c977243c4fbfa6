// Stand-in for the program's installer, served by the update site stand-in: records that it ran
// in FTRestoreSetup.log in the temporary folder and says so.
using System;
using System.IO;

internal static class Setup
{
    private static void Main()
    {
        var log = Path.Combine(Path.GetTempPath(), "FTRestoreSetup.log");
        File.AppendAllText(log, "Stand-in installer ran " + DateTime.Now.ToString("s") + Environment.NewLine);
        Console.WriteLine("Stand-in installer ran; see " + log);
    }
}
