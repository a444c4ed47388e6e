/*
 * Starts the program by running the main form's message loop on a single-threaded apartment
 * thread.
 */
using System;
using System.Windows.Forms;

namespace PatternGenerator
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new PatternGeneratorForm());
        }
    }
}
