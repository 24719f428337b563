/*
 * Starts the Windows Forms application: it installs the exception logger, keeps the command-line
 * arguments, then runs MainForm.
 */
using System;
using System.Windows.Forms;
namespace Temper {
    static class Program {
        public static string[] CommandLineParams {
            get {
                return m_args;
            }
        }

        private class Globals {
            public static int IFSV = 33;
        }

        private static string[] m_args;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            new ValneTix.ExceptionLoger().CatchAllExceptions();
            // Stored before Application.Run, so CommandLineParams is already set while the form
            // runs.
            m_args = args;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
