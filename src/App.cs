/*
 * Registers a process-wide handler at startup that writes the global paths and the exception text
 * to a log file, then tells the user where that log is.
 */
using System;
using System.IO;
using System.Windows;

namespace DayZ_Config_Tweak_Tool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Hooked before base.OnStartup, so exceptions raised during the rest of startup also
            // reach the handler.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            base.OnStartup(e);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Opening StreamWriter with only a path overwrites any earlier log instead of
            // appending to it.
            using (StreamWriter log = new StreamWriter(Classes.GlobalVars.err_path))
            {
                log.WriteLine(Classes.GlobalVars.cfg_path + "\n" + Classes.GlobalVars.prf_path + "\n");
                log.WriteLine(e.ExceptionObject.ToString());
            }
            // Shown after the using block closes the writer, so the log is flushed before the user
            // is sent to it.
            MessageBox.Show("Application Crashed and error log was created in:\n" + Classes.GlobalVars.err_path + "\nPlease send me that DCTT_Log.txt as an E-mail attachment to support@mail.example", "DayZ Config Tweak Tool", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
