using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using PadConnect;
using Xunit;

/// <summary>
/// The command line, the Configure dialog and its
/// sub-dialogs, About, document e-mail, the licence mail, PS conversion and the log switch.
/// </summary>
public class StationDialogTests : IDisposable
{
    static readonly string Bin = Application.StartupPath;
    static readonly string Ini = Path.Combine(Bin, "PadConnect.ini");
    static readonly string Log = Path.Combine(Bin, "PadConnect.log");
    static readonly string[] Leftovers = { Ini, Log, Path.Combine(Bin, "PadConnect.lnk") };
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    readonly string tmp = Path.Combine(Path.GetTempPath(), "station-" + Guid.NewGuid().ToString("N"));
    readonly Dictionary<string, string> xdg = new Dictionary<string, string> { { "XDG_CONFIG_HOME", null }, { "XDG_DATA_HOME", null } };

    public StationDialogTests()
    {
        Directory.CreateDirectory(tmp);
        // The autostart folder (Mono's stand-in for Startup) and the mail program's drafts go below tmp.
        foreach (string name in xdg.Keys.ToList())
        {
            xdg[name] = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, Path.Combine(tmp, name == "XDG_CONFIG_HOME" ? "config" : "data"));
        }
        foreach (string f in Leftovers)
            File.Delete(f);
    }

    public void Dispose()
    {
        foreach (string f in Leftovers)
            File.Delete(f);
        Directory.Delete(tmp, true);
        foreach (var pair in xdg)
            Environment.SetEnvironmentVariable(pair.Key, pair.Value);
    }

    static void WriteIni(params string[] lines)
    {
        File.WriteAllLines(Ini, new[] { "[Common]" }.Concat(lines));
    }

    internal static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Any).GetValue(target);
    }

    internal static void Click(Form form, string handler)
    {
        form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    static string Shown(Control c)
    {
        if (c is CheckBox) return ((CheckBox)c).Checked.ToString();
        if (c is RadioButton) return ((RadioButton)c).Checked.ToString();
        if (c is PictureBox) return ColorTranslator.ToHtml(c.BackColor);
        return c.Text;
    }

    static void Set(Control c, string value)
    {
        if (c is CheckBox) ((CheckBox)c).Checked = bool.Parse(value);
        else if (c is RadioButton) ((RadioButton)c).Checked = bool.Parse(value);
        else c.Text = value;
    }

    /// <summary>
    /// Runs act; every modal dialog it opens (forms, message boxes) is handed to answer, which closes it.
    /// </summary>
    internal static void Answering(Action<Form> answer, Action act)
    {
        var seen = new HashSet<Form>();
        using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.Visible && seen.Add(f))
                        answer(f);
            };
            timer.Start();
            try { act(); }
            finally { foreach (Form f in seen) f.Dispose(); }
        }
    }

    internal static string BoxText(Form box)
    {
        return (string)box.GetType().GetField("msgbox_text", Any).GetValue(box);
    }

    static int RunStation(string arg)
    {
        var psi = new ProcessStartInfo("mono", "PadConnect.exe " + arg) { WorkingDirectory = Bin, UseShellExecute = false };
        using (Process p = Process.Start(psi))
        {
            if (!p.WaitForExit(60000))
                p.Kill();
            return p.ExitCode;
        }
    }

    [Fact]
    public void AutoAndRemPutTheShortcutIntoAndOutOfStartup()
    {
        string link = Path.Combine(Bin, "PadConnect.lnk"), startup = Path.Combine(tmp, "config", "autostart", "PadConnect.lnk");
        Assert.Equal(0, RunStation("auto"));
        Assert.Contains("Exec=\"" + Path.Combine(Bin, "PadConnect.exe") + "\"", File.ReadAllText(link));
        Assert.Equal(File.ReadAllText(link), File.ReadAllText(startup));

        Assert.Equal(0, RunStation("rem"));
        Assert.False(File.Exists(startup));
        Assert.True(File.Exists(link));
    }

    [Fact]
    public void PrinterStartsTheSetupPackage()
    {
        string record = Path.Combine(Bin, "PadConnectPrinterSetup.log");
        File.Delete(record);
        Assert.Equal(0, RunStation("printer"));
        for (int i = 0; i < 100 && !File.Exists(record); i++)
            System.Threading.Thread.Sleep(100);
        Assert.Contains("PadConnectPrinterSetup.msi ran", File.ReadAllText(record));
        File.Delete(record);
    }

    string[] ConfigureIni()
    {
        return new[] {
            "Pass=secret", "Print=1", "AutoPrint=1", "DynPrint=1", "Printer=Office", "Pad Type=Topaz T-L460-HSB-R",
            "TcpIpSystem=1", "WatcherSystem=0", "Fifo=1", "Lifo=0", "Start Application in manual signature mode=1",
            "Show the document on the screen during the signature=0", "Automatically jump to the next sign=0",
            "Automatic termination after the last signature=0", "Sign place on pad screen only=1",
            "Signs order by place on page=0", "WriteToLog=0", "AlwaysOnTop=1", "Force=0", "AutoStart=1",
            "SignTimeout=45", "SignColor=Red", "Send Email=1", "Received Documents Folder=" + Path.Combine(tmp, "doc"),
            "In=" + Path.Combine(tmp, "in"), "Out=" + Path.Combine(tmp, "out") };
    }

    [Fact]
    public void ConfigureShowsTheIniAndApplyWritesBackWhatChanged()
    {
        string[] ini = ConfigureIni();
        WriteIni(ini);
        using (var form = new ConfigForm())
        {
            form.Show();
            var shown = new Dictionary<string, string> {
                { "txtPass", "secret" }, { "chkPrint", "True" }, { "rdoAutoPrinter", "True" }, { "chkDynPrint", "True" },
                { "cmbPrinters", "Office" }, { "cmbPad", "Topaz T-L460-HSB-R" }, { "rdoTcpip", "True" }, { "rdoWatcher", "False" },
                { "rdoFifo", "True" }, { "rdoLifo", "False" }, { "chkStartManual", "True" }, { "chkShow", "False" },
                { "chkAutoNext", "False" }, { "chkAutoFinish", "False" }, { "chkSignOnly", "True" }, { "chkOrderByPage", "False" },
                { "chkWriteToLog", "False" }, { "chkOnTop", "True" }, { "chkForce", "False" }, { "chkAutoStart", "True" },
                { "txtSignTimeout", "45" }, { "picSignColor", "Red" }, { "chkMail", "True" } };
            foreach (var pair in shown)
                Assert.True(pair.Value == Shown(Field<Control>(form, pair.Key)), pair.Key);

            Field<CheckBox>(form, "chkOnTop").Checked = false;
            Field<TextBox>(form, "txtSignTimeout").Text = "60";
            Click(form, "btnApply_Click");
        }
        string[] expected = ini.Select(l => l == "AlwaysOnTop=1" ? "AlwaysOnTop=0" : l == "SignTimeout=45" ? "SignTimeout=60" : l).ToArray();
        Assert.Equal(new[] { "[Common]" }.Concat(expected), File.ReadAllLines(Ini));
        Assert.True(Directory.Exists(Path.Combine(tmp, "doc")) && Directory.Exists(Path.Combine(tmp, "in")) && Directory.Exists(Path.Combine(tmp, "out")));
        Assert.True(File.Exists(Path.Combine(tmp, "config", "autostart", "PadConnect.lnk")));
    }

    [Fact]
    public void NonNumericSignTimeoutFailsToSave()
    {
        WriteIni(ConfigureIni());
        var boxes = new List<string>();
        using (var form = new ConfigForm())
        {
            form.Show();
            Field<TextBox>(form, "txtSignTimeout").Text = "soon";
            Answering(box => { boxes.Add(BoxText(box)); box.Close(); }, () => Click(form, "btnApply_Click"));
        }
        Assert.StartsWith("Failed to Save Configuration", Assert.Single(boxes));
        Assert.Contains("SignTimeout=45", File.ReadAllLines(Ini));
        Assert.False(Directory.Exists(Path.Combine(tmp, "in")));
    }

    [Theory]
    [InlineData("TcpIpSystem=1;WatcherSystem=0", "btnConfigure_Click", "txtDocFolder", "Received Documents Folder", "txtPort", "9100", "Port=9100")]
    [InlineData("WatcherSystem=1", "btnConfigure_Click", "txtIn", "In", "rdoLastPage", "True", "DefLastPage=1")]
    [InlineData("Send Email=1", "cmdEmail_Click", "txtHost", "Email Host", "rdoMailProgram", "True", "Email Type=2")]
    public void SubDialogShowsAndSavesItsSettings(string system, string button, string loaded, string loadedKey,
                                                  string changed, string value, string saved)
    {
        WriteIni(system.Split(';').Concat(new[] { loadedKey + "=" + Path.Combine(tmp, "from-ini") }).ToArray());
        string dialog = null;
        using (var form = new ConfigForm())
        {
            form.Show();
            Answering(sub =>
            {
                dialog = sub.GetType().Name;
                Assert.Equal(Path.Combine(tmp, "from-ini"), Field<Control>(sub, loaded).Text);
                Set(Field<Control>(sub, changed), value);
                Click(sub, "btnOK_Click");
            }, () => Click(form, button));
        }
        Assert.NotNull(dialog);
        Assert.Contains(saved, File.ReadAllLines(Ini));
    }

    [Fact]
    public void AboutShowsTheAssemblyAttributes()
    {
        string[] shown = null;
        using (var form = new ConfigForm())
        {
            form.Show();
            Answering(about =>
            {
                shown = new[] { "lblTitle", "lblVersion", "lblCopyright", "lblCompany", "txtDescription" }
                    .Select(c => Field<Control>(about, c).Text).ToArray();
                Click(about, "btnOK_Click");
            }, () => Click(form, "btnAbout_Click"));
        }
        Assert.Equal(new[] { "PadConnect", "Version 1.0.0.0", "Copyright © PadConnect", "PadConnect", "Signing station for PDF documents" }, shown);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void LogIsWrittenOnlyWhenAllowed(int writeToLog)
    {
        WriteIni("WriteToLog=" + writeToLog);
        using (var form = new ConfigForm())
            form.Show();   // its Load logs the failed licence check
        Assert.Equal(writeToLog == 1, File.Exists(Log) && File.ReadAllText(Log).Contains("CheckLicense failed"));
    }

    string Pdf()
    {
        string pdf = Path.Combine(tmp, "signed.pdf");
        File.WriteAllText(pdf, "%PDF-1.4 signed document\n%%EOF\n");
        return pdf;
    }

    void MailIni(int type, int htmlBody, int port)
    {
        string html = Path.Combine(tmp, "body.html");
        File.WriteAllText(html, "<p>HTML file text</p>");
        WriteIni("Email Type=" + type, "Email Host=127.0.0.1", "Email Port=" + port, "Email User=station", "Email Password=pw",
                 "Email From=station@example.org", "Email Subject=Your signed document", "Email Body=Plain body text",
                 "HTML Body=" + htmlBody, "HTML File Path=" + html, "License Email=licence@example.org");
    }

    [Theory]
    [InlineData(1, 0, "Plain body text")]
    [InlineData(1, 1, "<p>HTML file text</p>")]
    [InlineData(2, 0, "Plain body text")]
    public void SendEmailDeliversTheDocument(int type, int htmlBody, string body)
    {
        using (var sink = new SmtpSink())
        {
            MailIni(type, htmlBody, sink.Port);
            string error = "";
            Assert.True(EmailUtility.SendEmail(ref error, Pdf(), type == 1 ? "client@example.org" : ""), error);
            string raw = type == 1 ? Assert.Single(sink.Messages)
                : File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(tmp, "data", "DesktopMail", "Drafts"))));
            string mail = SmtpSink.Decode(raw);
            Assert.Contains("Subject: Your signed document", mail);
            Assert.Contains(body, mail);
            Assert.Contains("filename=signed.pdf", mail);
            Assert.Contains("%PDF-1.4 signed document", mail);
            Assert.Contains(type == 1 ? "To: client@example.org" : "To: \r\n", mail);
        }
    }

    [Fact]
    public void SendEmailToAnUnreachableServerFailsWithTheReason()
    {
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        MailIni(1, 0, port);
        string error = "";
        Assert.False(EmailUtility.SendEmail(ref error, Pdf(), "client@example.org"));
        Assert.Contains("refused", error, StringComparison.OrdinalIgnoreCase);
    }

    [Theory]
    [InlineData("%!PS\n/Helvetica findfont 20 scalefont setfont 72 720 moveto (Signed) show showpage\n", true)]
    [InlineData("this is not PostScript\n", false)]
    public void PsConvertsToPdfBesideIt(string content, bool converts)
    {
        string ps = Path.Combine(tmp, "scan.ps");
        File.WriteAllText(ps, content);
        string pdf;
        using (var main = new MainForm())
            pdf = main.ConvertToPdf(ps);
        if (converts)
        {
            Assert.Equal(tmp, Path.GetDirectoryName(pdf));
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
        }
        else
            Assert.Equal("", pdf);
        Assert.Equal(!converts, File.Exists(ps));
    }
}
