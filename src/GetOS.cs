using System;

namespace DM550_NOLCD
{
    /// <summary>
    /// Names the system for the editors' header offsets: "WindowsXP" only on Windows XP (NT 5.1).
    /// </summary>
    public static class GetOS
    {
        public static string OSName = Environment.OSVersion.Platform == PlatformID.Win32NT
            && Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 1 ? "WindowsXP" : "Other";
    }
}
