using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace Kwt
{
    static class Utils
    {
        /// <summary>
        /// Drops one trailing slash or backslash, then joins with the platform separator: "C:\tmp\"
        /// and "a.log" give "C:\tmp\a.log". A null path gives "\a.log".
        /// </summary>
        public static string FileConcatenate(String path, string fileName)
        {
            if (path != null && (path.EndsWith("\\", StringComparison.OrdinalIgnoreCase) || path.EndsWith("/", StringComparison.OrdinalIgnoreCase)))
            {
                path = path.Substring(0, path.Length - 1);
            }
            return path + Path.DirectorySeparatorChar + fileName;
        }

        /// <summary>
        /// Creates the trace directory when absent. A null or empty fileName returns the directory
        /// path itself.
        /// </summary>
        public static String CreateTracePath(String fileName)
        {
            String path = KwtConst.SAP_KWT_PATH;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            if (!String.IsNullOrEmpty(fileName))
            {
                path = FileConcatenate(path, fileName);
            }
            return path;
        }

        /// <summary>
        /// Starts p through the shell and returns what Start returns. Mono's shell execute gives up
        /// once the direct start fails and never reaches xdg-open, so on Unix that case hands the
        /// file, its backslashes turned into slashes, to xdg-open, whose process p then holds.
        /// </summary>
        public static bool ShellStart(ref Process p)
        {
            try
            {
                return p.Start();
            }
            catch (Win32Exception) when (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                p = Process.Start("xdg-open", "\"" + p.StartInfo.FileName.Replace('\\', '/') + "\"");
                return true;
            }
        }

        /// <summary>
        /// Hands a file or address to the system as Process.Start does: null when the shell starts
        /// no new process.
        /// </summary>
        public static Process ShellStart(ProcessStartInfo info)
        {
            Process p = new Process();
            p.StartInfo = info;
            return ShellStart(ref p) ? p : null;
        }
    }
}
