// Stand-in for the IDE base: writes debug lines.
using System;
using System.Diagnostics;

namespace Keyence.AC.Ide.Base
{
    /// <summary>
    /// Debug log writer.
    /// </summary>
    public static class DebugLogPrinter
    {
        /// <summary>
        /// Write a formatted debug line.
        /// </summary>
        /// <param name="format">Format, or the line itself when no argument follows.</param>
        /// <param name="args">Arguments of the format.</param>
        public static void WriteLine(String format, params Object[] args)
        {
            Debug.WriteLine(args.Length == 0 ? format : String.Format(format, args));
        }
    }
}
