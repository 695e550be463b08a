/*
 * Shows the license state in a modal dialog and lets the user enter a new key, close the dialog or
 * email the current key. On load, switch_language calls GetLicenseMessage, which reads the stored
 * key and preview flag from license.xml next to the executable, evaluates the key with
 * LicenseUtility, and fills the description label and the original-code box. The Hebrew or English
 * captions are then set, and panel contents are mirrored for right-to-left layout.
 * SaveNewLicenseKey validates a typed key and writes it to the same file. The close button keeps
 * the dialog open while the stored key is missing, expired or flagged as preview, and the email
 * button sends an HTML summary of the key, the machine and the contact details from frmDetails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Global;

namespace PadConnect
{
    public partial class frmLicense : Form
    {
        /// <summary>
        /// Shared by GetLicenseMessage and btnSend_Click, and each replaces it with a fresh
        /// instance before loading a key, so it holds whichever key was evaluated last.
        /// </summary>
        LicenseUtility tmpLicense;
        /// <summary>
        /// Chooses Hebrew texts in GetLicenseMessage and switch_language and sets the right-to-left
        /// setting of the details dialog in btnSend_Click.
        /// </summary>
        private bool bHeb = true;
        /// <summary>
        /// Inserted into the English messages and used as the caption of the blocking message
        /// boxes.
        /// </summary>
        private string prodName = "PadConnect";

        public frmLicense()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Build the license status message
        /// </summary>
        /// <returns></returns>
        private string GetLicenseMessage()
        {
            // Stays empty if no branch below assigns it, and it is replaced by the exception text
            // if anything in the try block throws.
            string rsLicMsg = "";

            try
            {
                // Returns "" when the file is missing, the key is empty or reading fails, so the
                // blank-key branch below covers all three cases.
                string m_LicenseKey = GetCurrentLicenseKey();

                // Side effect: the original-code box is filled here, so every caller of this
                // method also refreshes that box.
                txtOrigCode.Text = m_LicenseKey;

                tmpLicense = new LicenseUtility();


                string licensePath = Application.StartupPath + @"\license.xml";

                SerializableData data = null;
                string preview = "";
                // Without the file, preview stays "" and becomes "0" below, so only the key
                // decides the message.
                if (File.Exists(licensePath))
                {
                    data = SerializableData.DeserializeFromXML(licensePath);
                    preview = data.licenseData._Preview;
                }

                // A missing or empty flag is treated as "0". Only the exact value "1" forces the
                // expired message for a key that is still valid.
                if (preview == null || preview == "")
                {
                    preview = "0";
                }


                // No key, or preview set to "1", gives the expired text without loading the key at
                // all.
                if (m_LicenseKey == null || m_LicenseKey == "" || preview == "1")
                {
                    if (bHeb)
                        rsLicMsg = "רישיון פג תוקף. על מנת לרכוש רישיון קבוע לתוכנה, פנה למפיץ התוכנה";
                    else
                        rsLicMsg = "License expired." + Environment.NewLine + "Please contact you "+prodName+" vendor to purchase a license.";
                }
                else // LicenseKey != ""
                {
                    // The return value of Load is not checked here, so an unparsable key is judged
                    // only by the ExpiredDate it leaves behind.
                    tmpLicense.Load(m_LicenseKey);
                    // UnlimitedTime is a sentinel for a permanent license and must be excluded
                    // first, because otherwise it would be compared with the current time like a
                    // real date.
                    if (tmpLicense.ExpiredDate != LicenseUtility.UnlimitedTime && tmpLicense.ExpiredDate < DateTime.Now)
                    {
                        if (bHeb)
                            rsLicMsg = "רישיון פג תוקף. על מנת לרכוש רישיון קבוע לתוכנה, פנה למפיץ התוכנה";
                        else
                            rsLicMsg = "License expired. Please contact you "+prodName+" vendor to purchase a license.";
                    }
                    else if (tmpLicense.ExpiredDate != LicenseUtility.UnlimitedTime)
                    {
                        DateTime endDate;
                        endDate = tmpLicense.ExpiredDate;
                        // Both ends are cut to midnight, so the hour of expiry and the current
                        // hour do not change the day count.
                        DateTime endDateTmp = endDate.Date;
                        DateTime dtNow = (DateTime.Now);
                        DateTime dtNowTmp = dtNow.Date;

                        // Example: expiry on day D+5 at 18:00 and now day D at 09:00 become
                        // midnight of D+5 and of D, so the difference is exactly 5 days. An expiry
                        // later today gives 0.
                        TimeSpan diff = endDateTmp - dtNowTmp;

                        // The difference of two midnights is a whole number of days, so the
                        // conversion does not round in practice.
                        int diffInDays = Convert.ToInt32(diff.TotalDays);

                        if (bHeb)
                        {
                            rsLicMsg = "נותרו לך " + diffInDays + " ימים בתקופת ההערכה שלך. " +
                                Environment.NewLine + "על מנת לרכוש רישיון קבוע לתוכנה, פנה למפיץ התוכנה";
                        }
                        else
                        {
                            rsLicMsg = "You have " + diffInDays + " days left in your evaluation period." +
                                Environment.NewLine + "During evaluation period, all modules are available." +
                                Environment.NewLine + "To purchase a permanent license, please contact your " + prodName + " vendor.";
                        
                        }

                    }
                    else if (tmpLicense.ExpiredDate == LicenseUtility.UnlimitedTime)
                    {
                        // This branch is reached only for the unlimited sentinel, because the
                        // previous two branches cover every other date.
                        if (bHeb)
                            rsLicMsg = "תוכנת "+prodName+" מורשית לשימוש";
                        else
                            rsLicMsg = "The " + prodName + " is licensed";
                    }
                }

            }
            catch (Exception ex)
            {
                // The error text is shown in the description label in place of a license message
                // rather than being thrown to the form.
                rsLicMsg = "frmLicense.GetLicenseMessage : " + ex.Message;
            }

            return rsLicMsg;


        } // end of GetLicenseMessage()


        /// <summary>
        /// Mirrors layout starting from the form itself.
        /// </summary>
        private void SetRTL(bool setRTL)
        {
            ApplyRTL(setRTL, this);
        }

        private void frmLicense_Load(object sender, EventArgs e)
        {
            // The texts must be set before mirroring, because GetLicenseMessage also fills
            // txtOrigCode, which ApplyRTL then walks over.
            switch_language();
            // Always called with true, so on every load the children of panels and group boxes are
            // mirrored and marked right-to-left.
            SetRTL(true);
        }

        /// <summary>
        /// Walks the whole control tree depth-first. Only the direct children of a Panel or
        /// GroupBox are moved and get their RightToLeft set, while controls placed directly on the
        /// form keep their position.
        /// </summary>
        private void ApplyRTL(bool yes, Control startControl)
        {
            try
            {
                // The parent's size is needed to mirror a child, so only containers whose children
                // are placed relative to them are handled here.
                if (startControl is Panel || startControl is System.Windows.Forms.GroupBox)
                {
                    foreach (Control ctrl in startControl.Controls)
                    {
                        // Positions are mirrored whatever the value of yes, so calling this twice
                        // moves the children back to where they started.
                        ctrl.Location = CalculateRTL(ctrl.Location, startControl.Size, ctrl.Size);


                        // Only the text direction depends on yes, not the position.
                        if (yes)
                        {
                            ctrl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                        }
                        else
                        {
                            ctrl.RightToLeft = System.Windows.Forms.RightToLeft.No;
                        }
                    }
                }

                // actual recursion step for child controls
                foreach (Control ctrl in startControl.Controls)
                {
                    // Each control, container or not, is visited so that nested panels are found
                    // at any depth.
                    ApplyRTL(yes, ctrl);
                }
            }
            catch (Exception e)
            {
                // An exception stops the walk of the current subtree only, and the message is
                // shown instead of being rethrown.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }


        /// <summary>
        /// Reflects a child horizontally inside its parent and keeps Y. Example: parent width 300,
        /// child width 100 at X 20 gives 300 - 100 - 20 = 180.
        /// </summary>
        private System.Drawing.Point CalculateRTL(System.Drawing.Point currentPoint,
                                                  System.Drawing.Size parentSize,
                                                  System.Drawing.Size currentSize)
        {
            return new System.Drawing.Point(parentSize.Width - currentSize.Width - currentPoint.X,
                                            currentPoint.Y);
        }

        private void switch_language()
        {
            // Computing the message here also refreshes txtOrigCode and the shared tmpLicense.
            lblDescription.Text = GetLicenseMessage();

            // The Hebrew branch also turns on right-to-left for the labels and both buttons.
            // btnSend keeps its designer direction in both branches.
            if (bHeb)
            {
                this.Text = "הקלד קוד רישיון";

                lblOrigCode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                lblNewCode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                btnLicense.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;

                lblOrigCode.Text = "קוד מקורי";
                lblNewCode.Text = "קוד חדש";
                btnLicense.Text = "רישיון חדש";

                btnCancel.Text = "סגור";
                btnSend.Text = "שלח רישיון באימייל";

            }
            else
            {
                lblOrigCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
                lblNewCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
                btnLicense.RightToLeft = System.Windows.Forms.RightToLeft.No;
                btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;

                this.Text = "Enter License key";

                lblOrigCode.Text = "Original Code:";
                lblNewCode.Text = "New Code:";
                btnLicense.Text = "License New";

                btnCancel.Text = "Close";
                btnSend.Text = "Send license by EMail";
            }

        }

        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// Returns the four-part version of the running assembly, not of the file that calls it.
        /// </summary>
        public string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                // Get all Product attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                // Get all Company attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // If there aren't any Company attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

        /// <summary>
        /// Save the license key into the license file
        /// </summary>
        /// <param name="sLicenseKey"></param>
        /// <returns>number of allowed devices - 0 if the license is wrong</returns>
        public int SaveNewLicenseKey(string sLicenseKey)
        {
            try
            {
                // A local instance, so validating a typed key does not change the shared
                // tmpLicense field.
                LicenseUtility tmpLicense = new LicenseUtility();

                // An unparsable key returns 0 before anything is written, so the stored key stays
                // as it was.
                if (!tmpLicense.Load(sLicenseKey))
                {
                    return 0;
                }
                string licensePath = Application.StartupPath + @"\license.xml";

                // An existing file is read and only its key is replaced, so the other data stored
                // in it is kept.
                SerializableData data = null;
                if (File.Exists(licensePath))
                    data = SerializableData.DeserializeFromXML(licensePath);
                else
                    data = new SerializableData();

                // The key is saved before the expiry check below, so a well-formed but expired key
                // is still written to the file while 0 is returned.
                data.licenseData._SN = sLicenseKey;
                SerializableData.SerializeToXML(data, licensePath);

                // Same expiry rule as GetLicenseMessage: the unlimited sentinel never counts as
                // expired.
                if (tmpLicense.ExpiredDate != LicenseUtility.UnlimitedTime && tmpLicense.ExpiredDate < DateTime.Now)
                    return 0;

                // btnLicense_Click_1 treats a device count of 0 the same as a rejected key.
                return tmpLicense.Devices;
            }
            catch (Exception)
            {
                // Any failure in reading, writing or parsing shows up to the caller as 0, the same
                // as an invalid or expired key.
                return 0;
            }
            
        }


        /// <summary>
        /// Returns the key stored in license.xml, or "" when the file is missing, the key is empty
        /// or reading throws. Both failure cases are logged.
        /// </summary>
        private String GetCurrentLicenseKey()
        {
            try
            {
                string licensePath = Application.StartupPath + @"\license.xml";
                SerializableData data = null;
                String sLicenseCustomer="";
                if (File.Exists(licensePath))
                {
                    data = SerializableData.DeserializeFromXML(licensePath);
                    sLicenseCustomer =  data.licenseData._SN;
                }
   
                // Null and empty are treated alike, so callers need to test only for "".
                if (sLicenseCustomer == null || sLicenseCustomer == "")
                {
                    CGlobal.Write2Log("frmLicense.GetCurrentLicenseKey : License Key is empty");
                    return "";
                }
                return sLicenseCustomer;

            }
            catch (Exception ex)
            {
                CGlobal.Write2Log("frmLicense.GetCurrentLicenseKey : " + ex.Message);
                return "";
            }


        }


        /// <summary>
        /// btnCancel has DialogResult Cancel, so the form's result is already Cancel when this
        /// handler runs. Setting None below keeps the modal dialog open, and because ControlBox is
        /// off, this button and Escape are the only ways to close it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            String sOldLicenseKey = GetCurrentLicenseKey();
            LicenseUtility tmpLicense = new LicenseUtility();


            // Reads the flag through CGlobal, while GetLicenseMessage reads it straight from
            // license.xml. A missing flag is stored back as "0".
            string preview = CGlobal.GetPreview();
            if (preview == null || preview == "")
            {
                preview = "0";
                CGlobal.SetPreview(preview);
            }

            // Shadows the field, so this handler always shows the Hebrew message with
            // right-to-left reading.
            bool bHeb = true;

            // Same blocking rule as GetLicenseMessage: no key, or the preview flag "1".
            if (sOldLicenseKey == null || sOldLicenseKey == "" || preview == "1")
            {
                DialogResult ret;
                if (bHeb)
                {
                    ret = MessageBox.Show("לקוח יקר, התוכנה נחסמה לשימוש, יש להקליד קוד רישיון חוקי על מנת להשתמש בתוכנה",
                                                    prodName,
                                                    MessageBoxButtons.OKCancel,
                                                    MessageBoxIcon.Exclamation,
                                                    MessageBoxDefaultButton.Button1,
                                                    MessageBoxOptions.DefaultDesktopOnly |
                                                    MessageBoxOptions.RtlReading);
                }
                else
                {
                    ret = MessageBox.Show("Dear customer, the application you use is blocked. Please insert a valid license code to continue use.",
                                                   prodName,
                                                   MessageBoxButtons.OKCancel,
                                                   MessageBoxIcon.Exclamation,
                                                   MessageBoxDefaultButton.Button1,
                                                   MessageBoxOptions.DefaultDesktopOnly);

                }

                if (ret == DialogResult.Cancel)
                {
                    // Cancel in the message box closes the dialog with Cancel, and OK returns the
                    // user to the dialog to type a key.
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
                else
                    DialogResult = DialogResult.None;

                // Returning here keeps the expiry check below from loading an empty key.
                return;
            }

            // Only a stored, non-preview key gets this far. If it has not expired, the form closes
            // with the Cancel result set by the button.
            tmpLicense.Load(sOldLicenseKey);
            if (tmpLicense.ExpiredDate != LicenseUtility.UnlimitedTime && tmpLicense.ExpiredDate < DateTime.Now)
            {
                DialogResult ret;
                if (bHeb)
                {
                    ret = MessageBox.Show("לקוח יקר, התוכנה נחסמה לשימוש, יש להקליד קוד רישיון חוקי על מנת להשתמש בתוכנה",
                                                    prodName,
                                                    MessageBoxButtons.OKCancel,
                                                    MessageBoxIcon.Exclamation,
                                                    MessageBoxDefaultButton.Button1,
                                                    MessageBoxOptions.DefaultDesktopOnly |
                                                    MessageBoxOptions.RtlReading);
                }
                else
                {
                    ret = MessageBox.Show("Dear customer, the application you use is blocked. Please insert a valid license code to continue use.",
                                                   prodName,
                                                   MessageBoxButtons.OKCancel,
                                                   MessageBoxIcon.Exclamation,
                                                   MessageBoxDefaultButton.Button1,
                                                   MessageBoxOptions.DefaultDesktopOnly);

                }

                // Same choice as above: Cancel closes the dialog, and OK sets None so that it
                // stays open.
                if (ret == DialogResult.Cancel)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
                else
                    DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Validates and saves the typed key. On success it clears the preview flag and closes the
        /// dialog with OK, and on failure it leaves the dialog open.
        /// </summary>
        private void btnLicense_Click_1(object sender, EventArgs e)
        {
            LicenseUtility tmpLicense = new LicenseUtility();

            string sLicenseKey = txtNewCode.Text;
            // Only an empty box is caught here. Whitespace or other text goes on to
            // SaveNewLicenseKey.
            if (sLicenseKey.Length == 0)
            {
                MessageBox.Show("Missing License Key");
                txtNewCode.Focus();
                return;
            }

            // 0 covers an unparsable key, an expired key, zero devices and any exception, so all
            // of them get the same message.
            int i2DevicesAllowed = SaveNewLicenseKey(sLicenseKey);
            if (i2DevicesAllowed == 0)
            {
                MessageBox.Show("License expired!");
            }
            else
            {
                // Clearing the flag makes btnCancel_Click stop treating the new key as blocked.
                CGlobal.SetPreview("0");

                txtOrigCode.Text = sLicenseKey;
                // Shows the state of the key that was just saved, and fills txtOrigCode again from
                // the file.
                lblDescription.Text = GetLicenseMessage();
                MessageBox.Show("License successfully entered!");
                // Gives the caller OK only after a key has been accepted and saved.
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Builds a right-to-left HTML body in Hebrew with the license state, the contact details
        /// from frmDetails, the machine and user names and the stored key, then hands it to
        /// EmailUtility.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            String sOldLicenseKey = GetCurrentLicenseKey();

            string sContent;

            // Replaces the shared instance, the same one GetLicenseMessage uses.
            tmpLicense = new LicenseUtility();


            // The outer div is closed just before sending. Every paragraph added in between is
            // right-aligned.
            sContent = "<div dir=\"RTL\">";
            
            // The key may be "" when nothing is stored. The branch below then depends only on what
            // ExpiredDate holds after Load.
            tmpLicense.Load(sOldLicenseKey);
            // Unlike GetLicenseMessage, a date already in the past is not treated on its own, so
            // it produces a zero or negative day count in the text.
            if (tmpLicense.ExpiredDate != LicenseUtility.UnlimitedTime)
            {

                DateTime endDate;
                endDate = tmpLicense.ExpiredDate;
                DateTime endDateTmp = endDate.Date;
                DateTime dtNow = (DateTime.Now);
                DateTime dtNowTmp = dtNow.Date;

                TimeSpan diff = endDateTmp - dtNowTmp;

                // Whole days between the two midnights, as in GetLicenseMessage.
                int diffInDays = Convert.ToInt32(diff.TotalDays);

                sContent += "<p dir=\"RTL\" style=\"text-align: right;\">נותרו לך <span dir=\"LTR\">" + diffInDays + "</span> ימים בתקופת ההערכה שלך.</p>";
                sContent += "<p dir=\"RTL\" style=\"text-align: right;\">על מנת לרכוש רישיון קבוע לתוכנה, פנה למפיץ התוכנה</p>";

            }
            else if (tmpLicense.ExpiredDate == LicenseUtility.UnlimitedTime)
            {
                sContent += "<p dir=\"RTL\" style=\"text-align: right;\">רישיון מאושר</p>";
            }

            // Collects the company, name, phone and email that are added to the body and passed to
            // SendLicense.
            frmDetails details = new frmDetails();
            if (bHeb)
                details.RightToLeft = RightToLeft.Yes;
            else
                details.RightToLeft = RightToLeft.No;


            // Modal and owned by this dialog, so it blocks until the user closes the details form.
            DialogResult res = details.ShowDialog(this);

            // Any result other than OK returns without sending anything.
            if (res == DialogResult.OK)
            {
                // Empty fields are left out of the body, but _Name and _Company are still passed
                // to SendLicense even when empty.
                if (details._Company.Length > 0)
                    sContent += "<p dir=\"RTL\" style=\"text-align: right;\">שם חברה: <span dir=\"RTL\">" + details._Company + "</span></p>";
                if (details._Name.Length > 0)
                    sContent += "<p dir=\"RTL\" style=\"text-align: right;\">שם מלא: <span dir=\"RTL\">" + details._Name + "</span></p>";
                if (details._Phone.Length > 0)
                    sContent += "<p dir=\"RTL\" style=\"text-align: right;\">מס טלפון: <span dir=\"RTL\">" + details._Phone + "</span></p>";
                if (details._Email.Length > 0)
                    sContent += "<p dir=\"RTL\" style=\"text-align: right;\">אימייל: <a href=\"" + details._Email + "\"><span dir=\"LTR\" style=\"font-family: calibri,sans-serif;\">" + details._Email + "</span></a></p>";
            }
            else
                return;

            // Machine name, user name and key are added after the contact details, whatever was
            // entered in frmDetails.
            sContent += "<p dir=\"RTL\" style=\"text-align: right;\">שם מחשב: <span dir=\"RTL\">" + Environment.MachineName + "</span></p>";
            sContent += "<p dir=\"RTL\" style=\"text-align: right;\">שם משתמש: <span dir=\"RTL\">" + Environment.UserName + "</span></p>";
            sContent += "<p dir=\"RTL\" style=\"text-align: right;\">קוד רישיון: <span dir=\"LTR\">" + sOldLicenseKey + "</span></p>";

            sContent += "</div>";

            // The result is only reported to the user. The dialog stays open whether the mail was
            // sent or not.
            if (EmailUtility.SendLicense(sContent, details._Name, details._Company))
                MessageBox.Show("Email successfully sent");
            else
                MessageBox.Show("Failed to send Email");

        }



    }
}
