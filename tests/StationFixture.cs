using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PadConnect;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

/// <summary>
/// A signing station behind the licence check: a MainForm whose Load (the check) is left out, with
/// its private config set, PadConnect.ini and a fresh documents.xml in Application.StartupPath and,
/// when asked, the pad driver loaded through its RegPad.
/// </summary>
public sealed class Station : IDisposable
{
    public static readonly string Dir = Application.StartupPath;
    public static readonly string Docs = Path.Combine(Dir, "docs");
    /// <summary>The CUPS PDF queue tests/run sets up, and the folder it writes into.</summary>
    public const string Printer = "PadConnectPDF";
    public static readonly string Printed = Path.Combine(Dir, "printed");
    public readonly MainForm Main;

    public Station(bool pad, params string[] settings)
    {
        File.WriteAllText(Path.Combine(Dir, "PadConnect.ini"), "[Common]\n" + string.Join("\n", settings) + "\n");
        string xml = Path.Combine(Dir, "documents.xml");
        if (File.Exists(xml))
            File.Delete(xml);
        XMLUtility.CreateStatusTable(xml);
        if (Directory.Exists(Docs))
            Directory.Delete(Docs, true);
        Directory.CreateDirectory(Docs);
        Main = new MainForm();
        Main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), Main, "MainForm_Load");
        Set(Main, "config", new Configure(Dir + "\\PadConnect.ini"));
        if (pad)
        {
            Call(Main, "RegPad");
            PadSimulator.Plug(Pad);
            Pad.IsConnected();
        }
    }

    public IPadDevices.IPadContract Pad { get { return Main._pad; } }

    public TabControl Tabs { get { return (TabControl)Get(Main, "Tabs"); } }

    /// <summary>The DocForm of the selected tab.</summary>
    public DocForm Current
    {
        get { return Tabs.SelectedTab == null ? null : (DocForm)Tabs.SelectedTab.Controls[0]; }
    }

    /// <summary>Receives a document as a client's would be: its row in documents.xml, then its tab.</summary>
    public DocForm Open(string path, long id, params Sign[] signs)
    {
        Doc doc = new Doc(id, path);
        doc.Signs.AddRange(signs);
        Main.StartReceive(doc);
        Main.NewDocReceived(doc, null, false);
        Pump(200);
        return Current;
    }

    /// <summary>Clicks a toolbar button of MainForm through its handler.</summary>
    public void Click(string handler)
    {
        Call(Main, handler, null, EventArgs.Empty);
        Pump(100);
    }

    public static string Status(long id)
    {
        return XMLUtility.ReadStatus(Path.Combine(Dir, "documents.xml"), id.ToString());
    }

    /// <summary>A PDF of A4 pages under Docs; page n has n grey bars, the first across y 110..150.</summary>
    public static string MakePdf(string name, int pages)
    {
        PdfDocument pdf = new PdfDocument();
        for (int n = 1; n <= pages; n++)
        {
            PdfPage page = pdf.AddPage();
            page.Width = XUnit.FromPoint(595);
            page.Height = XUnit.FromPoint(842);
            using (XGraphics g = XGraphics.FromPdfPage(page))
                for (int i = 0; i < n; i++)
                    g.DrawRectangle(XBrushes.Gray, 40, 110 + 80 * i, 515, 40);
        }
        string path = Path.Combine(Docs, name + ".pdf");
        pdf.Save(path);
        return path;
    }

    /// <summary>A page of a PDF rendered by pdftoppm at 72 DPI: one pixel is one point.</summary>
    public static Bitmap Render(string pdf, int page)
    {
        string prefix = Path.GetTempFileName();
        Run("pdftoppm", "-r 72 -f " + page + " -l " + page + " -png -singlefile \"" + pdf + "\" \"" + prefix + "\"");
        Bitmap bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(prefix + ".png")));
        File.Delete(prefix);
        File.Delete(prefix + ".png");
        return bmp;
    }

    /// <summary>Runs a program to its end; answers what it printed.</summary>
    public static string Run(string program, string arguments)
    {
        ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
        psi.UseShellExecute = false;
        psi.RedirectStandardOutput = true;
        using (Process p = Process.Start(psi))
        {
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    public static void Pump(int ms)
    {
        Stopwatch sw = Stopwatch.StartNew();
        do
        {
            Application.DoEvents();
            Thread.Sleep(5);
        } while (sw.ElapsedMilliseconds < ms);
    }

    public static bool PumpUntil(Func<bool> done, int ms = 30000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done())
        {
            if (sw.ElapsedMilliseconds > ms)
                return false;
            Pump(50);
        }
        return true;
    }

    public static object Get(object o, string field)
    {
        return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    public static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
    }

    public static object Call(object o, string method, params object[] args)
    {
        return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
    }

    public void Dispose()
    {
        FileSystemWatcher watcher = (FileSystemWatcher)Get(Main, "fsWatcher");
        if (watcher != null)
            watcher.Dispose();
        if (Pad != null)
            Pad.Destroy();
        Main.Dispose();
        Pump(50);
    }
}
