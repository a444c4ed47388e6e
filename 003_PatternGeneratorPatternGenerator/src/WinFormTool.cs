using System.Diagnostics;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Starts outside programs, such as the post-processor after a pattern is generated.
    /// </summary>
    public static class WinFormTool
    {
        /// <summary>
        /// Starts the program with the argument in quotes, so a path with spaces stays one
        /// argument, and returns without waiting. A missing program throws Win32Exception.
        /// </summary>
        public static void LunchCommand(string command, string argument)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(command, "\"" + argument + "\"");
            using (Process.Start(startInfo))
            {
            }
        }
    }
}
