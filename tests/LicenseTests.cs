using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PadConnect;
using Xunit;

/// <summary>
/// The licence check at start, one instance only, and the licence dialog.
/// </summary>
public class LicenseTests : IDisposable
{
    static readonly string Bin = Application.StartupPath;
    static readonly string LicenseXml = Path.Combine(Bin, "license.xml");
    static readonly string Ini = Path.Combine(Bin, "PadConnect.ini");
    const string Blocked = "לקוח יקר, התוכנה נחסמה לשימוש";
    readonly List<string> boxes = new List<string>();

    public LicenseTests()
    {
        File.Delete(LicenseXml);
        File.Delete(Ini);
    }

    public void Dispose()
    {
        File.Delete(LicenseXml);
        File.Delete(Ini);
    }

    static void StoreKey(string key, string preview)
    {
        SerializableData data = new SerializableData();
        data.licenseData._SN = key;
        data.licenseData._Preview = preview;
        SerializableData.SerializeToXML(data, LicenseXml);
    }

    /// <summary>Clicks a button of the shown dialog; each message box it raises is recorded and answered with its result.</summary>
    frmLicense Press(frmLicense form, string handler, DialogResult answer = DialogResult.OK, Action<frmDetails> details = null)
    {
        StationDialogTests.Answering(box =>
        {
            if (box is frmDetails)
            {
                details((frmDetails)box);
                return;
            }
            boxes.Add(StationDialogTests.BoxText(box));
            box.DialogResult = answer;
        }, () => StationDialogTests.Click(form, handler));
        return form;
    }

    static frmLicense Shown()
    {
        frmLicense form = new frmLicense();
        form.Show();
        return form;
    }

    [Fact]
    public void WithoutLicenseFileTheCheckFailsAndTheDialogSaysExpired()
    {
        Assert.False(CGlobal.CheckLicense());
        using (frmLicense form = Shown())
            Assert.StartsWith("רישיון פג תוקף", StationDialogTests.Field<Label>(form, "lblDescription").Text);
    }

    [Theory]
    [InlineData("", "Missing License Key")]
    [InlineData("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAB", "License expired!")]
    public void ANewKeyThatIsEmptyOrWrongIsRefusedAndNotStored(string key, string message)
    {
        using (frmLicense form = Shown())
        {
            StationDialogTests.Field<TextBox>(form, "txtNewCode").Text = key;
            Press(form, "btnLicense_Click_1");
            Assert.Equal(new[] { message }, boxes);
            Assert.False(File.Exists(LicenseXml));
            Assert.True(form.Visible);
        }
    }

    [Theory]
    [InlineData("", "", DialogResult.Cancel)]
    [InlineData("", "", DialogResult.OK)]
    [InlineData("SOMEKEY", "1", DialogResult.Cancel)]
    public void CloseWhileBlockedAsksAndCancelCloses(string key, string preview, DialogResult answer)
    {
        StoreKey(key, preview);
        using (frmLicense form = Press(Shown(), "btnCancel_Click", answer))
        {
            Assert.StartsWith(Blocked, Assert.Single(boxes));
            Assert.Equal(answer == DialogResult.Cancel, !form.Visible);
            Assert.Equal(answer == DialogResult.Cancel ? DialogResult.Cancel : DialogResult.None, form.DialogResult);
            Assert.Equal(preview == "" ? "0" : preview, CGlobal.GetPreview());
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SendLicenseByEmailMailsTheDetailsUnlessCancelled(bool filled)
    {
        StoreKey("STOREDKEY42", "0");
        using (SmtpSink sink = new SmtpSink())
        using (frmLicense form = Shown())
        {
            File.WriteAllLines(Ini, new[] { "[Common]", "Email Host=127.0.0.1", "Email Port=" + sink.Port, "Email User=station",
                "Email Password=pw", "Email From=station@example.org", "License Email=licence@example.org" });
            Press(form, "btnSend_Click", DialogResult.OK, d =>
            {
                if (!filled) { d.DialogResult = DialogResult.Cancel; return; }
                string[] values = { "ACME Ltd", "Dana Levi", "+972-3-5550000", "dana@example.org" };
                string[] boxesNames = { "txtCompany", "txtName", "txtPhone", "txtEmail" };
                for (int i = 0; i < 4; i++)
                    StationDialogTests.Field<TextBox>(d, boxesNames[i]).Text = values[i];
                StationDialogTests.Field<Button>(d, "btnOK").PerformClick();
            });
            if (!filled)
            {
                Assert.Empty(sink.Messages);
                return;
            }
            Assert.Equal(new[] { "Email successfully sent" }, boxes);
            string mail = SmtpSink.Decode(Assert.Single(sink.Messages));
            Assert.Contains("text/html", mail);
            foreach (string part in new[] { "ACME Ltd", "Dana Levi", "+972-3-5550000", "dana@example.org",
                                            Environment.MachineName, Environment.UserName, "STOREDKEY42" })
                Assert.Contains(part, mail);
        }
    }

    static string Xdo(string args)
    {
        ProcessStartInfo psi = new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(psi))
        {
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>The X windows named so.</summary>
    static List<string> Windows(string name)
    {
        return new List<string>(Xdo("search --name \"\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            .FindAll(id => Xdo("getwindowname " + id).TrimEnd('\n') == name);
    }

    /// <summary>Waits for a window of that name that was not there before.</summary>
    static string WaitForWindow(string name, List<string> before)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < 60000)
        {
            string id = Windows(name).Find(w => !before.Contains(w));
            if (id != null)
                return id;
            System.Threading.Thread.Sleep(300);
        }
        return null;
    }

    static void Press(string window, string key, List<string> before)
    {
        Xdo("windowfocus --sync " + WaitForWindow(window, before));
        Xdo("key " + key);
    }

    static Process Start()
    {
        return Process.Start(new ProcessStartInfo("mono", "PadConnect.exe") { WorkingDirectory = Bin, UseShellExecute = false });
    }

    [Fact]
    public void TheProgramShowsTheLicenceDialogFirstRunsOnceAndExitsWhenItIsCancelled()
    {
        const string dialog = "הקלד קוד רישיון";
        List<string> dialogs = Windows(dialog), oks = Windows("OK"), cancels = Windows("Cancel");
        using (Process first = Start())
        {
            Assert.NotNull(WaitForWindow(dialog, dialogs));
            using (Process second = Start())
            {
                Press("OK", "Return", oks);
                Assert.True(second.WaitForExit(30000));
                Assert.Equal(0, second.ExitCode);
            }
            Press(dialog, "Escape", dialogs);
            Press("Cancel", "Escape", cancels);
            // It exits with 1, or 255 where Mono's finalizers fail while the process ends.
            Assert.True(first.WaitForExit(30000));
            Assert.NotEqual(0, first.ExitCode);
        }
    }
}
