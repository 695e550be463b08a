/*
 * Edits the application's settings in a fixed dialog. On load it checks the license, logging a
 * failure without stopping, then LoadSettings copies each value of a Configure object bound to
 * PadConnect.ini beside the executable into the controls. Stored integer flags become check
 * states, and the printer list is filled from the installed printers. Change handlers keep
 * dependent controls enabled in step with their switches. Apply and OK both run SaveSettings,
 * which writes the controls back into config, adds or removes the startup shortcut and creates the
 * working folders; OK then launches a new instance of the executable and exits this one.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using Microsoft.Win32;

namespace PadConnect
{
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// The ini file sits in the executable's folder, so it moves with the install rather than
        /// following the current directory.
        /// </summary>
        static string sIniPath = Application.StartupPath + "\\PadConnect.ini";

        /// <summary>
        /// Shared by LoadSettings and SaveSettings: loading reads its fields into the controls, and
        /// saving writes them back.
        /// </summary>
        Configure config = new
             Configure(sIniPath);

        public ConfigForm()
        {
            InitializeComponent();
        }

        private void ConfigForm_Load(object sender, EventArgs e)
        {            
            // The result is only logged; the settings still load when the check fails.
            bool bLic = CGlobal.CheckLicense();
            if (!bLic)
                CGlobal.Write2Log("CheckLicense failed");
            
            LoadSettings();
        }

        private void LoadSettings()
        {
            txtPass.Text = config._Pass;

            // Flags are stored as integers where only 1 counts as on, so 0, 2 or -1 all load as
            // unchecked.
            chkPrint.Checked = config._Print == 1 ? true : false;
            rdoAutoPrinter.Checked = config._AutoPrint == 1 ? true : false;
            chkDynPrint.Checked = config._DynPrint == 1 ? true : false;
            chkDynPrint.Enabled = rdoAutoPrinter.Checked;
            // add printers to combobox
            foreach (string sPrinter in PrinterSettings.InstalledPrinters)
                cmbPrinters.Items.Add(sPrinter);

            // select printer
            string sValue = config._Printer;
            // An empty stored printer falls back to the system default, which a new
            // PrinterSettings reports as its PrinterName.
            if (sValue == "")
            {
                PrinterSettings settings = new PrinterSettings();
                sValue = settings.PrinterName;
            }
            // Writes the name into the combo's edit text rather than picking a list index, so a
            // printer that is not installed still shows.
            cmbPrinters.SelectedText = sValue;
            cmbPrinters.Enabled = rdoAutoPrinter.Checked;

            // Only 0 checks this button; being in the same group as rdoAutoPrinter, checking one
            // clears the other.
            rdoChoosePrinter.Checked = config._AutoPrint == 0 ? true : false;
            
            cmbPad.Text = config._PadType;

            rdoTcpip.Checked = config._TcpIpSystem == 1 ? true : false;
            rdoWatcher.Checked = config._WatcherSystem == 1 ? true : false;
            rdoFifo.Checked = config._Fifo == 1 ? true : false;
            rdoLifo.Checked = config._Lifo == 1 ? true : false;

            chkStartManual.Checked = config._StartManual == 1 ? true : false;
            chkShow.Checked = config._ShowDoc == 1 ? true : false;
            chkAutoNext.Checked = config._AutoNextSign == 1 ? true : false;
            chkAutoFinish.Checked = config._AutoStop == 1 ? true : false;
            chkSignOnly.Checked = config._PadScreenOnly == 1 ? true : false;
            chkOrderByPage.Checked = config._OrderByPage == 1 ? true : false;

            chkWriteToLog.Checked = config._WriteToLog == 1 ? true : false;
            chkOnTop.Checked = config._OnTop == 1 ? true : false;
            chkForce.Checked = config._Force == 1 ? true : false;
            chkAutoStart.Checked = config._AutoStart == 1 ? true : false;
            
            txtSignTimeout.Text = config._SignTimeout.ToString();
            // The color is kept as an HTML color string, read here with FromHtml and written back
            // with ToHtml in SaveSettings.
            picSignColor.BackColor = ColorTranslator.FromHtml(config._SignColor);

            chkMail.Checked = config._SendEmail == 1 ? true : false;
            // Dependent controls start out matching their switches, since the CheckedChanged
            // handlers only react to later changes.
            cmdEmail.Enabled = (chkMail.Checked);                        
            grPrinter.Enabled = chkPrint.Checked;
        }

        private void RefreshControlsStatus()
        {
            chkAutoNext.Enabled = chkShow.Checked;
        }

        private void SaveSettings()
        {
            // Any exception in the steps below ends up in the single message box in the catch.
            try
            {
                // Each control is written back into config in the same 1/0 form that LoadSettings
                // reads.
                config._Printer = cmbPrinters.Text;
                config._PadType = cmbPad.Text;
                config._Pass = txtPass.Text;
                config._TcpIpSystem = rdoTcpip.Checked == true ? 1 : 0;
                config._WatcherSystem = rdoWatcher.Checked == true ? 1 : 0;
                config._Lifo = rdoLifo.Checked == true ? 1 : 0;
                config._Fifo = rdoFifo.Checked == true ? 1 : 0;
                config._StartManual = chkStartManual.Checked == true ? 1 : 0;
                config._ShowDoc = chkShow.Checked == true ? 1 : 0;
                config._AutoNextSign = chkAutoNext.Checked == true ? 1 : 0;
                config._AutoStop = chkAutoFinish.Checked == true ? 1 : 0;
                config._PadScreenOnly = chkSignOnly.Checked == true ? 1 : 0;
                config._OrderByPage = chkOrderByPage.Checked == true ? 1 : 0;
                config._SendEmail = chkMail.Checked == true ? 1 : 0;
                config._Print = chkPrint.Checked == true ? 1 : 0;
                config._DynPrint = chkDynPrint.Checked == true ? 1 : 0;
                config._AutoPrint = rdoAutoPrinter.Checked == true ? 1 : 0;
                config._WriteToLog = chkWriteToLog.Checked == true ? 1 : 0;
                config._OnTop = chkOnTop.Checked == true ? 1 : 0;
                config._Force = chkForce.Checked == true ? 1 : 0;
                config._AutoStart = chkAutoStart.Checked == true ? 1 : 0;

                // A timeout that is not a whole number throws here; the assignments above are
                // already on config, but the startup shortcut and folder steps are skipped.
                config._SignTimeout = Convert.ToInt32(txtSignTimeout.Text);
                config._SignColor = ColorTranslator.ToHtml(picSignColor.BackColor);
                //  Start application with Windows
                SetAppToStartup(config._AutoStart == 1 ? true : false);

                // Check if "doc" folder exists
                // if not exists, create
                string sFolder = config._DocFolder;
                // A path with a single leading backslash is taken as relative to the executable's
                // folder, so "\doc" under C:\App becomes "C:\App\doc", while a UNC path such as
                // "\\server\share" is left as is. A value shorter than two characters makes
                // Substring throw, which the catch reports.
                if ((sFolder.Substring(0, 1) == "\\") && (sFolder.Substring(1, 1) != "\\"))
                    sFolder = Application.StartupPath + sFolder;
                if (!Directory.Exists(sFolder))
                {
                    Directory.CreateDirectory(sFolder);
                }

                // Check if "in" folder exists
                // if not exists, create
                sFolder = config._In;
                // Same relative-path rule as for the document folder, applied to the in folder.
                if ((sFolder.Substring(0, 1) == "\\") && (sFolder.Substring(1, 1) != "\\"))
                    sFolder = Application.StartupPath + sFolder;
                if (!Directory.Exists(sFolder))
                {
                    Directory.CreateDirectory(sFolder);
                }


                // Check if "out" folder exists
                // if not exists, create
                sFolder = config._Out;
                // Same relative-path rule again, for the out folder.
                if ((sFolder.Substring(0, 1) == "\\") && (sFolder.Substring(1, 1) != "\\"))
                    sFolder = Application.StartupPath + sFolder;
                if (!Directory.Exists(sFolder))
                {
                    Directory.CreateDirectory(sFolder);
                }
            }
            catch (Exception oErr)
            {
                System.Windows.Forms.MessageBox.Show("Failed to Save Configuration : " + oErr.Message);
            }
        }

        /// <summary>
        /// Builds PadConnect.lnk in the executable's folder through the Windows Script Host COM
        /// shortcut object, pointing it at the running executable.
        /// </summary>
        private void CreateShortcut()
        {
            string startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

            string sLinkPath = Application.StartupPath + "\\PadConnect.lnk";

            //Create a new WshShell Interface
            IWshRuntimeLibrary.WshShell wsh = new IWshRuntimeLibrary.WshShellClass();

            //Link the interface to our shortcut
            IWshRuntimeLibrary.IWshShortcut Shortcut = (IWshRuntimeLibrary.IWshShortcut)wsh.CreateShortcut(sLinkPath);

            // -> Create the shortcut
            Shortcut.TargetPath = Application.ExecutablePath;
            Shortcut.Description = "PadConnect";
            Shortcut.Save();
        }

        /// <summary>
        /// The link in the application folder is the master copy; installing copies it into the
        /// Startup folder and uninstalling deletes that copy.
        /// </summary>
        private void SetAppToStartup(bool bInstall)
        {
            try
            {
                string startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                if (startupFolderPath == "") // Mono has no Startup folder: the desktop's autostart folder stands for it
                    startupFolderPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "autostart")).FullName;
                string sLinkPath = Application.StartupPath + "\\PadConnect.lnk";
                // The master link is created only once and then reused on later saves.
                if (!File.Exists(sLinkPath))
                {                    
                    CreateShortcut();
                }

                if (bInstall == true)
                {
                    // Install
                    if (!File.Exists(startupFolderPath + "\\PadConnect.lnk"))
                    {
                        // The copy is skipped when one is already present, because File.Copy
                        // throws if the target exists.
                        File.Copy(sLinkPath, startupFolderPath + "\\PadConnect.lnk");
                    }
                }
                else
                {
                    // Uninstall
                    File.Delete(startupFolderPath + "\\PadConnect.lnk");                    
                }
            }
            catch (Exception oErr)
            {
                // Failures only show a message; SaveSettings carries on to the folder steps.
                System.Windows.Forms.MessageBox.Show("Configure Set Application shortcut to Startup folder failed. Error : " + oErr.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // SaveSettings handles its own errors, so the restart below runs even when saving
            // failed.
            SaveSettings();
            System.Diagnostics.Process.Start(Application.ExecutablePath); // to start new instance of application
            // Exits the whole process at once with code 1 instead of only closing this form.
            Environment.Exit(1); //to close current instance of application
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Saves without restarting, so settings that are read at startup stay as they were
            // until the next launch.
            SaveSettings();
        }
        private void chkSpecAdr_CheckedChanged(object sender, EventArgs e){}
        private void chkPrint_CheckedChanged(object sender, EventArgs e)
        {
            // Turning printing off disables the whole printer group: the mode buttons, the printer
            // list and the dynamic-print option.
            grPrinter.Enabled = chkPrint.Checked;
        }

        private void btnSelectColor_Click(object sender, EventArgs e)
        {
            DialogResult eColorResult = dlgColor.ShowDialog();
            if (eColorResult == System.Windows.Forms.DialogResult.OK)
            {
                // The picture box holds the chosen color, and SaveSettings reads it from there;
                // cancelling the dialog leaves it unchanged.
                picSignColor.BackColor = dlgColor.Color;
            }
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            // The configuration form opened depends on the retrieval button checked right now, not
            // on the saved setting.
            if (rdoTcpip.Checked == true)
            {
                TcpipForm frmConfig = new TcpipForm();
                frmConfig.ShowDialog();
            }
            else
            {
                WatcherForm frmConfig = new WatcherForm();
                frmConfig.ShowDialog();
            }

        }

        private void chkMail_CheckedChanged(object sender, EventArgs e)
        {
            // The email settings button is usable only while sending email is checked.
            cmdEmail.Enabled = chkMail.Checked;
        }

        private void cmdEmail_Click(object sender, EventArgs e)
        {
            EmailForm frmConfig = new EmailForm();
            frmConfig.ShowDialog();
        }

        private void chkAutoNext_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkAutoStart_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rdoAutoPrinter_CheckedChanged(object sender, EventArgs e)
        {
            // The printer list and the dynamic-print option are enabled only while Automatic is
            // checked.
            cmbPrinters.Enabled = rdoAutoPrinter.Checked;
            chkDynPrint.Enabled = rdoAutoPrinter.Checked;
        }

        private void rdoChoosePrinter_CheckedChanged(object sender, EventArgs e)
        {
            // Uses the same rule as the Automatic handler, so the two buttons always leave the
            // controls in agreement.
            cmbPrinters.Enabled = rdoAutoPrinter.Checked;
            chkDynPrint.Enabled = rdoAutoPrinter.Checked;
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            frmAbout frmConfig = new frmAbout();
            frmConfig.ShowDialog();
        }
    }
}
