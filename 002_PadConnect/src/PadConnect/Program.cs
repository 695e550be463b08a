/*
 * Starts the program either as its main window or as a one-shot command chosen by the first
 * argument. Before Main reads success, the static initializers set it: the named mutex reports
 * whether this process created it, and the file lock can then clear it. With no argument, the main
 * form runs only while success is true. "auto" and "rem" add or remove a startup shortcut, and
 * "printer" launches a setup package.
 */
using System;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using System.Threading;
using System.Diagnostics;

namespace PadConnect
{
    static class Program
    {
        /// <summary>
        /// True only when this process both created the mutex and took the file lock; only the
        /// static initializers below write it.
        /// </summary>
        private static bool success;
        [STAThread]
        static void Main(string[] args)
        {
            Application.ThreadException += new ThreadExceptionEventHandler(MainErrorHandler);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            
            if (args.Length == 0)
            {
                if (success)
                    Application.Run(new MainForm());
                else
                    MessageBox.Show("Application already started!");

            }
            else
            {
                // Only the first argument is read; any other value lets Main return without doing
                // anything.
                if (args[0] == "auto")
                {
                    SetAppToStartup(true);
                }
                else if (args[0] == "rem")
                {
                    SetAppToStartup(false);
                }
                else if (args[0] == "printer")
                {
                    InstallPrinter(true);
                }
            }
        }

        private static void InstallPrinter(bool bInstall)
        {
            string strFileName = "";
            string strPrinterSetupFile = "";
            // The 64-bit package is chosen when the ProgramFiles(x86) environment variable exists,
            // which Windows defines on 64-bit systems.
            if (IsWin64())
            {
                strPrinterSetupFile = "PadConnectPrinterSetup_x64.msi";
            }
            else
            {
                strPrinterSetupFile = "PadConnectPrinterSetup.msi";
            }

            try
            {
                 // The bare file name is looked up first in the current working directory, and
                 // only then in the executable's folder; if the first branch fails, strFileName is
                 // still empty in the error message.
                 if (System.IO.File.Exists(strPrinterSetupFile))
                 {
                     System.Diagnostics.Process.Start(strPrinterSetupFile);
                 }
                 else
                 {
                     strFileName = Application.StartupPath + "\\"+ strPrinterSetupFile;
                     System.Diagnostics.Process.Start(strFileName);
                 }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message +":"+strFileName);
            }
        }


        private static bool IsWin64()
        {
            return (Environment.GetEnvironmentVariable("ProgramFiles(x86)") != null);
        }

        private static void CreateShortcut()
        {
            string sStartupPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);
            // The shortcut is written beside the executable, and SetAppToStartup copies it from
            // there.
            string sLinkPath = Application.StartupPath + "\\PadConnect.lnk";
            WshShell wsh = new WshShell();
            IWshRuntimeLibrary.IWshShortcut shortcut = wsh.CreateShortcut(sLinkPath) as IWshRuntimeLibrary.IWshShortcut;
            shortcut.TargetPath = Application.ExecutablePath;//全路径名 
            shortcut.Description = "PadConnect";
            shortcut.Save();
        }

        private static void SetAppToStartup(bool bInstall)
        {
            try
            {
                string sStartupPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);
                if (sStartupPath == "") // Mono has no Startup folder: the desktop's autostart folder stands for it
                    sStartupPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "autostart")).FullName;
                string  sLinkPath = Application.StartupPath  + "\\PadConnect.lnk";
                // The local shortcut is made once and is then the source for every copy, so "rem"
                // also creates it.
                if (!System.IO.File.Exists(sLinkPath))
                {
                    CreateShortcut();
                }
                if (bInstall)
                {
                    // An existing startup shortcut is left as it is, so running "auto" twice makes
                    // no duplicate.
                    if (!System.IO.File.Exists(sStartupPath + "\\PadConnect.lnk"))
                    {
                        System.IO.File.Copy(sLinkPath, sStartupPath + "\\PadConnect.lnk");
                    }
                }
                else
                {
                    System.IO.File.Delete(sStartupPath + "\\PadConnect.lnk");
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Configure Set Application shortcut to Startup folder failed. Error : " + ex.Message);
            }

        }
        static void MainErrorHandler(object sender, ThreadExceptionEventArgs e) 
        {
            CGlobal.Write2Log("Program::MainErrorHandler : " + e.Exception.Message);
            MessageBox.Show("Error : " + e.Exception.Message);
        }

        static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e) 
        {
        }

        static bool ApplicationAlreadyStarted()
        {
            return (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length == 0);
        }

        /// <summary>
        /// Because ownership is requested at creation, success comes back true only for the process
        /// that first creates the name; the static field keeps the mutex for the life of the
        /// process.
        /// </summary>
        static Mutex mut = new Mutex(true, "PadConnect", out success);      

        // Mono's named mutex is private to one process: a lock held on a file beside the program tells a second start.
        static System.IO.FileStream instanceLock = LockInstance();

        static System.IO.FileStream LockInstance()
        {
            // FileShare.ReadWrite lets a second instance open the same file, so the check rests on
            // the byte-range lock below rather than on opening it.
            System.IO.FileStream fs = new System.IO.FileStream(Application.StartupPath + "\\PadConnect.lock", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
            try
            {
                // Locking the first byte throws IOException while another process holds it, which
                // marks this start as a second instance.
                fs.Lock(0, 1);
            }
            catch (System.IO.IOException)
            {
                success = false;
            }
            // The stream is returned open and kept in instanceLock, so the lock lasts until the
            // process ends.
            return fs;
        }
    }
}
