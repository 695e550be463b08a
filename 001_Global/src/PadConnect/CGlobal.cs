using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Global;

namespace PadConnect
{
    public static class CGlobal
    {
        private static readonly object logLocker = new object();

        /// <summary>
        /// Appends a line to PadConnect.log beside the program, only when "Allow write to log" is set.
        /// </summary>
        public static void Write2Log(string sMessage)
        {
            try
            {
                Configure config = new Configure(Application.StartupPath + "\\PadConnect.ini");
                if (config._WriteToLog != 1)
                    return;
                lock (logLocker)
                {
                    File.AppendAllText(Application.StartupPath + "\\PadConnect.log",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + sMessage + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }

        public static byte[] ObjectToByteArray(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        public static object ByteArrayToObject(byte[] arrBytes, int offset)
        {
            using (MemoryStream ms = new MemoryStream(arrBytes, offset, arrBytes.Length - offset))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }

        /// <summary>
        /// The number of bytes the object takes on the wire.
        /// </summary>
        public static long SizeOf(object obj)
        {
            return ObjectToByteArray(obj).Length;
        }

        public static bool ByteArrayToFile(string fileName, byte[] byteArray)
        {
            try
            {
                File.WriteAllBytes(fileName, byteArray);
                return true;
            }
            catch (Exception exc)
            {
                Write2Log("CGlobal::ByteArrayToFile : " + exc.Message);
                return false;
            }
        }

        private static string LicensePath
        {
            get { return Application.StartupPath + "\\license.xml"; }
        }

        /// <summary>
        /// True when license.xml holds a key that loads, the preview flag is not "1" and the key has not expired.
        /// </summary>
        public static bool CheckLicense()
        {
            try
            {
                if (!File.Exists(LicensePath))
                    return false;
                SerializableData data = SerializableData.DeserializeFromXML(LicensePath);
                string key = data.licenseData._SN;
                if (string.IsNullOrEmpty(key) || data.licenseData._Preview == "1")
                    return false;
                LicenseUtility license = new LicenseUtility();
                if (!license.Load(key))
                    return false;
                return license.ExpiredDate == LicenseUtility.UnlimitedTime || license.ExpiredDate >= DateTime.Now;
            }
            catch (Exception exc)
            {
                Write2Log("CGlobal::CheckLicense : " + exc.Message);
                return false;
            }
        }

        public static string GetPreview()
        {
            if (!File.Exists(LicensePath))
                return "";
            return SerializableData.DeserializeFromXML(LicensePath).licenseData._Preview;
        }

        public static void SetPreview(string preview)
        {
            SerializableData data = File.Exists(LicensePath) ? SerializableData.DeserializeFromXML(LicensePath) : new SerializableData();
            data.licenseData._Preview = preview;
            SerializableData.SerializeToXML(data, LicensePath);
        }

        public static DialogResult InputBox(string title, string promptText, ref string value, char passwordChar = '\0')
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            textBox.PasswordChar = passwordChar;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 10, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.TopMost = true;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            return dialogResult;
        }
    }
}
