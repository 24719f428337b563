using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Temper.ValneTix
{
    /// <summary>
    /// Перехват необработанных исключений и журнал ошибок.
    /// </summary>
    public class ExceptionLoger
    {
        /// <summary>
        /// Windows Forms hands unhandled exceptions of the UI thread and of the domain here.
        /// </summary>
        public void CatchAllExceptions()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowError(e.Exception);
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowError(e.ExceptionObject as Exception);
        }

        void ShowError(Exception ex)
        {
            RegisterError(ex);
            if (!TestInfo.IsTest)
                MessageBox.Show(BaseEcxeption.GenerateFullMessage(ex), "Непредвиденная ошибка");
        }

        /// <summary>
        /// Appends the time and the full message to the log in the user's application data folder.
        /// </summary>
        public static void RegisterError(Exception ex)
        {
            try
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Temper");
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "errors.log"),
                    DateTime.Now.ToString() + Environment.NewLine + BaseEcxeption.GenerateFullMessage(ex) + Environment.NewLine);
            }
            catch (Exception er)
            {
                throw new BaseEcxeption(er);
            }
        }
    }
}
