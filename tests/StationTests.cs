using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Global;
using PadConnect;
using Xunit;
using Rectangle = System.Drawing.Rectangle;

/// <summary>
/// End to end: MainForm set up as its Load sets it up after the licence
/// check, documents arriving over TCP or in the watched In folder, signed with pen samples on the pad stand-in.
/// </summary>
public class StationTests
{
    static int nextPort = 19400;
    static readonly string In = Path.Combine(Station.Docs, "in"), Out = Path.Combine(Station.Docs, "out");
    static readonly Rectangle Box = new Rectangle(100, 100, 160, 100);
    static readonly Sign[] None = { };
    static readonly Sign[] Boxes = { new Sign(100, 100, 160, 100, 1, true), new Sign(300, 500, 160, 100, 3, false) };

    /// <summary>What MainForm_Load does after the licence check (RegPad aside: Station does it).</summary>
    static void Start(Station st)
    {
        MainForm m = st.Main;
        Configure config = (Configure)Station.Get(m, "config");
        IntPtr window = m.Handle;   // Application.Run has made it
        if (config._WatcherSystem == 0)
        {
            PadConnectDLL.PadConnectDLL connector = Connector(st);
            connector.OnDocReceived += m.connector_DocReceived;
            connector.OnGetSignedDoc += m.connector_OnGetSignedDoc;
            connector.OnGetState += m.connector_OnGetState;
            connector.OnCancelFile += m.connector_OnCancelFile;
            connector.OnFreeFile += m.connector_OnFreeFile;
            connector.OnStartReceive += m.connector_OnStartReceive;
            connector.StartServer(config._Port, "");
        }
        string fn = Path.Combine(Station.Dir, "documents.xml");
        foreach (Doc doc in XMLUtility.GetDocs(fn))
            if ((bool)Station.Call(m, "FileToReload", doc.State))
            {
                if (File.Exists(doc.DocPath))
                    m.NewDocReceived(doc, null, true);
                else
                    XMLUtility.DeleteStatus(fn, doc.DocID.ToString());
            }
        if (config._WatcherSystem == 1)
        {
            Station.Call(m, "CheckNewFilesIn");
            Station.Call(m, "StartWatcher");
        }
        Station.Pump(100);
    }

    static PadConnectDLL.PadConnectDLL Connector(Station st)
    {
        return (PadConnectDLL.PadConnectDLL)Station.Get(st.Main, "connector");
    }

    static string[] Watcher(params string[] settings)
    {
        return new[] { "WatcherSystem=1", "In=" + In, "Out=" + Out, "SignTimeout=0" }.Concat(settings).ToArray();
    }

    static List<Doc> Rows() { return XMLUtility.GetDocs(Path.Combine(Station.Dir, "documents.xml")); }

    static List<Sign> Signs(DocForm f) { return (List<Sign>)Station.Get(f, "signs"); }

    static DocForm Form(Station st, int tab) { return (DocForm)st.Tabs.TabPages[tab].Controls[0]; }

    /// <summary>PDFs made under Docs, then moved whole into In together; with boxes, their companion xml go first.</summary>
    static string[] Drop(long id, Sign[] boxes, params string[] names)
    {
        string[] paths = names.Select(n => Path.Combine(In, n + ".pdf")).ToArray();
        if (boxes.Length > 0)
            foreach (string path in paths)
            {
                Doc doc = new Doc(id++, path);
                doc.Signs.AddRange(boxes);
                XMLUtility.CreateXMLFollowedFile(Path.ChangeExtension(path, ".xml"));
                XMLUtility.AppendDocument(Path.ChangeExtension(path, ".xml"), doc, true);
            }
        string[] made = names.Select(n => Station.MakePdf(n, 3)).ToArray();
        for (int i = 0; i < names.Length; i++)
            File.Move(made[i], paths[i]);
        return paths;
    }

    /// <summary>
    /// Mono's watcher tells a rename inside In as Deleted + Created (dotnet/runtime#36282), Windows as Renamed:
    /// the rename is made with the watcher paused, then the watcher raises Renamed from a thread of its own.
    /// </summary>
    static void RenamedAsWindowsTells(Station st, Action rename, string oldName, string newName)
    {
        FileSystemWatcher watcher = (FileSystemWatcher)Station.Get(st.Main, "fsWatcher");
        watcher.EnableRaisingEvents = false;
        rename();
        watcher.EnableRaisingEvents = true;
        Thread t = new Thread(() => Station.Call(watcher, "OnRenamed", new RenamedEventArgs(WatcherChangeTypes.Renamed, In, newName, oldName)));
        t.Start();
        Assert.True(Station.PumpUntil(() => !t.IsAlive));
    }

    /// <summary>Signs every box of the active document through the pad; answers what message boxes said.</summary>
    static List<string> SignAll(Station st, string typed = "")
    {
        int boxes = Signs(st.Current).Count;
        List<string> said = new List<string>();
        StationDialogTests.Answering(Reply(typed, said), () =>
        {
            for (int i = 0; i < boxes; i++)
            {
                DocFormTests.Stroke(st.Pad);
                DocFormTests.Tap(st.Pad, st.Pad.OKButton);
            }
        });
        return said;
    }

    /// <summary>Types into an input box and presses OK; notes and closes a message box.</summary>
    static Action<Form> Reply(string typed, List<string> said)
    {
        return f =>
        {
            TextBox box = f.Controls.OfType<TextBox>().FirstOrDefault();
            if (box == null)
            {
                said.Add(StationDialogTests.BoxText(f));
                f.Close();
                return;
            }
            box.Text = typed;
            f.AcceptButton.PerformClick();
        };
    }

    /// <summary>A client call on a thread of its own, while the station's window takes the Invokes.</summary>
    static T Client<T>(Func<T> call)
    {
        T result = default(T);
        Thread t = new Thread(() => result = call());
        t.Start();
        Assert.True(Station.PumpUntil(() => !t.IsAlive));
        return result;
    }

    [Fact]
    public void TcpDocumentIsSignedOnThePadAndAnsweredFetchedFreedAndCancelled()
    {
        int port = Interlocked.Increment(ref nextPort);
        string host = ProtocolServer.localIPAddress(), received = Path.Combine(Station.Docs, "received");
        using (Station st = new Station(true, "WatcherSystem=0", "Port=" + port, "Received Documents Folder=" + received, "SignTimeout=0"))
        {
            Start(st);
            try
            {
                PadConnectDLL.PadConnectDLL client = new PadConnectDLL.PadConnectDLL();
                string pdf = Station.MakePdf("sent", 3);
                for (long id = 71; id <= 73; id++)
                {
                    client.InitFile(host, port, id, pdf);
                    client.AddSignature(host, port, id, 1, 100, 100, 160, 100, true);
                    client.AddSignature(host, port, id, 3, 300, 500, 160, 100, false);
                    Client(() => { client.SendFile(host, port, id); return 0; });
                    Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == id - 70));
                }
                string[] saved = new[] { "sent.pdf", "sent_1.pdf", "sent_2.pdf" }.Select(n => Path.Combine(received, n)).ToArray();
                Assert.Equal(saved[2], st.Tabs.SelectedTab.Text.Replace('\\', '/'));
                Assert.Equal(2, Signs(st.Current).Count);
                Assert.Equal(0, Client(() => client.GetState(host, port, 73)));

                Assert.Empty(SignAll(st));
                Assert.Equal(2, st.Tabs.TabCount);
                Assert.Equal(1001, Client(() => client.GetState(host, port, 73)));
                PadSimulator.Unplug(st.Pad);
                Assert.Equal(1005, Client(() => client.GetState(host, port, 73)));
                PadSimulator.Plug(st.Pad);
                Assert.Equal(1006, Client(() => client.GetState(host, port, 99)));
                IPadDevices.IPadContract pad = st.Main._pad;
                System.Windows.Forms.Timer padTimer = (System.Windows.Forms.Timer)Station.Get(st.Main, "tmpPadConnected");
                padTimer.Enabled = false;
                st.Main._pad = null;    // as RegPad leaves them when the driver is missing
                Assert.Equal(1005, Client(() => client.GetState(host, port, 73)));
                st.Main._pad = pad;
                padTimer.Enabled = true;

                string fetched = Path.Combine(Station.Docs, "fetched.pdf");
                Assert.Equal(new FileInfo(saved[2]).Length, Client(() => client.GetSignedFile(host, port, 73, fetched, fetched + ".xml")));
                Assert.True(DocFormTests.InkInSavedPdf(fetched, 1, Box) > 50);

                Client(() => client.FreeFile(host, port, 73));
                Client(() => client.FreeFile(host, port, 72));
                Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 1 && !File.Exists(saved[1])));
                Assert.False(File.Exists(saved[2]));
                Assert.Equal(new long[] { 71 }, Rows().Select(d => d.DocID));

                Client(() => client.CancelFile(host, port, 71));
                Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 0));
                st.Click("tsbClearSigns_Click");
            }
            finally
            {
                ProtocolTests.ReleaseServer(Connector(st));
            }
        }
    }

    [Fact]
    public void WatchedDocumentsOpenWithTheirBoxesAndSignedArePrintedMailedAndMovedToOut()
    {
        foreach (string old in Directory.GetFiles(Station.Printed))
            File.Delete(old);
        using (SmtpSink sink = new SmtpSink())
        using (Station st = new Station(true, Watcher("DefIsPage=1", "DefPage=2", "Print=1", "AutoPrint=1", "Printer=" + Station.Printer,
            "Send Email=1", "Email Type=1", "Email Host=127.0.0.1", "Email Port=" + sink.Port, "Email User=station",
            "Email Password=pw", "Email From=station@example.org", "Email Subject=Signed")))
        {
            Directory.CreateDirectory(In);
            string boxed = Drop(81, Boxes, "boxed")[0];
            Start(st);
            Assert.Equal(1, st.Tabs.TabCount);
            Assert.Equal(2, Signs(st.Current).Count);
            string plain = Drop(0, None, "plain")[0];
            Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 2));
            Sign box = Assert.Single(Signs(st.Current));
            Assert.Equal("2 100 100 160 100", $"{box.Page} {box.Left} {box.Top} {box.Width} {box.Height}");
            long id = Rows().Single(d => d.DocPath == plain).DocID;

            Assert.Empty(SignAll(st, "client@example.org"));
            Assert.True(DocFormTests.InkInSavedPdf(DocFormTests.WaitPrinted(), 2, Rectangle.Inflate(Box, 2, 2)) > 50);
            string mail = SmtpSink.Decode(Assert.Single(sink.Messages));
            Assert.Contains("To: client@example.org", mail);
            Assert.Contains("filename=plain.pdf", mail);
            Assert.True(DocFormTests.InkInSavedPdf(Path.Combine(Out, "plain.pdf"), 2, Box) > 50);
            foreach (string gone in new[] { plain, plain + ".back", Path.ChangeExtension(plain, ".xml") })
                Assert.False(File.Exists(gone), gone);
            Assert.DoesNotContain(Rows(), d => d.DocID == id);

            Assert.Equal(boxed, st.Tabs.SelectedTab.Text);
            Assert.Empty(SignAll(st, "client@example.org"));
            Assert.True(File.Exists(Path.Combine(Out, "boxed.pdf")));
            Drop(0, None, "plain");
            Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 1));
            Assert.Empty(SignAll(st, "client@example.org"));
            Assert.True(File.Exists(Path.Combine(Out, "plain_01.pdf")));
            Assert.Empty(Rows());
            Assert.False(((ToolStripItem)Station.Get(st.Main, "tsbClearSigns")).Enabled);
            Assert.Empty(Directory.GetFiles(In));
            Assert.Equal(3, sink.Messages.Count);
        }
    }

    [Fact]
    public void FilesDroppedTogetherRenamedDeletedOrPsInInUpdateTheQueue()
    {
        using (Station st = new Station(true, Watcher()))
        {
            Start(st);
            string[] dropped = Drop(31, Boxes, "a", "b", "c");
            Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 3));
            Assert.Equal(new long[] { 31, 32, 33 }, Rows().Select(d => d.DocID).OrderBy(id => id));

            string renamed = Path.Combine(In, "renamed.pdf");
            RenamedAsWindowsTells(st, () => File.Move(dropped[0], renamed), "a.pdf", "renamed.pdf");
            Assert.Equal(renamed, Rows().Single(d => d.DocID == 31).DocPath);
            Assert.True(File.Exists(Path.Combine(In, "renamed.xml")));
            File.Delete(dropped[1]);
            Assert.True(Station.PumpUntil(() => Rows().Count == 2));
            Assert.DoesNotContain(Rows(), d => d.DocID == 32);
            Assert.False(File.Exists(Path.ChangeExtension(dropped[1], ".xml")));

            // a PostScript file Ghostscript takes seconds to convert
            string ps = Path.Combine(Station.Docs, "scan.ps");
            File.WriteAllText(ps, "%!PS\n1 1 80 { /Helvetica findfont 20 scalefont setfont 72 720 moveto 20 string cvs show"
                                  + " 0 1 2000 { 2 mul 300 exch 720 exch 0 360 arc stroke } for showpage } for\n");
            File.Move(ps, Path.Combine(In, "scan.ps"));
            Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 4));
            Assert.Equal(80, st.Current.GetPageCount());
            Doc converted = Rows().Single(d => d.DocID > 33);
            Assert.Equal(In, Path.GetDirectoryName(converted.DocPath));
            Assert.Equal("0", Station.Status(converted.DocID));
            Assert.False(File.Exists(Path.Combine(In, "scan.ps")));
        }
    }

    [Fact]
    public void AtStartUnfinishedRowsReopenAndRowsOfMissingFilesAreDeleted()
    {
        using (Station st = new Station(true, Watcher()))
        {
            Directory.CreateDirectory(In);
            XMLUtility.WriteStatus(Path.Combine(Station.Dir, "documents.xml"), "90", "1001", "");  // as SetDocState writes it
            foreach (var (id, state, exists) in new[] { (91L, 0, true), (92L, 0, false), (93L, 1001, true), (94L, 1005, true) })
            {
                Doc doc = new Doc(id, Path.Combine(In, "row" + id + ".pdf")) { State = state };
                doc.AddSignature(100, 100, 160, 100, 1, true);
                if (exists)
                    File.Move(Station.MakePdf("row" + id, 3), doc.DocPath);
                XMLUtility.AppendDocument(Path.Combine(Station.Dir, "documents.xml"), doc);
            }
            Start(st);
            Assert.Equal(new[] { "91", "94" }, st.Tabs.TabPages.Cast<TabPage>().Select(t => t.Tag.ToString()));
            Assert.Equal(new long[] { 90, 91, 93, 94 }, Rows().Select(d => d.DocID));
            Assert.Single(Signs(st.Current));
        }
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(0, 0)]
    public void LifoActivatesTheNewestDocumentFifoTheOldest(int lifo, int active)
    {
        using (Station st = new Station(true, "WatcherSystem=0", "Lifo=" + lifo, "Fifo=" + (1 - lifo), "SignTimeout=0"))
        {
            for (int i = 0; i < 3; i++)
                st.Open(Station.MakePdf("queue" + i, 3), 61 + i, new Sign(100, 100, 160, 100, 1, true));
            DocForm[] forms = Enumerable.Range(0, 3).Select(i => Form(st, i)).ToArray();
            Assert.Equal(active, st.Tabs.SelectedIndex);
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == active), st.Tabs.TabPages.Cast<TabPage>().Select(t => t.Enabled));
            DocFormTests.Stroke(st.Pad);
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == active), forms.Select(f => f.GetInSignProc()));

            DocFormTests.Tap(st.Pad, st.Pad.OKButton);
            Assert.Same(forms[1], st.Current);
            Assert.True(st.Tabs.SelectedTab.Enabled);
            DocFormTests.Stroke(st.Pad);
            Assert.True(forms[1].GetInSignProc());
        }
    }

    [Fact]
    public void CancelWantsThePasswordAndClearSignsRestoresTheDocumentFromItsBackup()
    {
        using (Station st = new Station(true, Watcher("DefIsPage=1", "Pass=secret")))
        {
            Start(st);
            List<string> said = new List<string>();
            StationDialogTests.Answering(Reply("secret", said), () => st.Click("tsbCancel_Click"));
            string kept = Drop(51, Boxes, "kept")[0];
            Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 1));
            string cancelled = Drop(0, None, "cancelled")[0];
            Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 2));

            StationDialogTests.Answering(Reply("wrong", said), () => st.Click("tsbCancel_Click"));
            Assert.Equal(new[] { "Incorrect Password" }, said);
            Assert.Equal(2, st.Tabs.TabCount);
            StationDialogTests.Answering(Reply("secret", said), () => st.Click("tsbCancel_Click"));
            Assert.Equal(1, st.Tabs.TabCount);
            foreach (string gone in new[] { cancelled, cancelled + ".back", Path.ChangeExtension(cancelled, ".xml") })
                Assert.False(File.Exists(gone), gone);
            Assert.Equal(new long[] { 51 }, Rows().Select(d => d.DocID));

            DocFormTests.Stroke(st.Pad);
            Assert.True(st.Current.GetInSignProc(), "the next document listens to the pad");
            DocFormTests.Tap(st.Pad, st.Pad.OKButton);
            Assert.True(DocFormTests.InkInSavedPdf(kept, 1, Box) > 50);
            RenamedAsWindowsTells(st, () => st.Click("tsbClearSigns_Click"), "kept.pdf.back", "kept.pdf");
            Assert.Equal(1, st.Tabs.TabCount);
            Assert.Equal(0, DocFormTests.InkInSavedPdf(kept, 1, Box));
            Assert.Equal(2, Signs(st.Current).Count);
            Assert.Equal("0", Station.Status(51));
            Assert.True(File.Exists(Path.ChangeExtension(kept, ".xml")));
        }
    }

    [Fact]
    public void ClearSignsOverTcpRestoresTheReceivedFileFromItsBackup()
    {
        using (Station st = new Station(true, "WatcherSystem=0", "SignTimeout=0"))
        {
            string path = Station.MakePdf("sent", 3);
            st.Open(path, 52, Boxes);
            DocFormTests.Stroke(st.Pad);
            DocFormTests.Tap(st.Pad, st.Pad.OKButton);
            Assert.True(DocFormTests.InkInSavedPdf(path, 1, Box) > 50);
            st.Click("tsbClearSigns_Click");
            Assert.Equal(1, st.Tabs.TabCount);
            Assert.Equal(0, DocFormTests.InkInSavedPdf(path, 1, Box));
        }
    }

    [Fact]
    public void SignedDocumentsLeftInTheQueueAreMailedToTheirStoredAddressAndAFailureStopsTheQueue()
    {
        using (SmtpSink sink = new SmtpSink())
        using (Station st = new Station(true, Watcher("DefIsPage=1", "Send Email=1", "Email Type=1", "Email Host=127.0.0.1",
            "Email Port=" + sink.Port, "Email User=station", "Email Password=pw", "Email From=station@example.org")))
        {
            // left by earlier runs: a mail that failed after its address was typed, one never addressed, one whose file went
            string fn = Path.Combine(Station.Dir, "documents.xml"), missing = Path.Combine(In, "missing.pdf");
            Directory.CreateDirectory(In);
            foreach (var (id, state, name) in new[] { (95L, 1001, "stored"), (96L, 1001, "unaddressed"), (97L, 1007, "missing") })
            {
                XMLUtility.AppendDocument(fn, new Doc(id, Path.Combine(In, name + ".pdf")) { State = state });
                string made = Station.MakePdf(name, 1);
                if (state == 1001)
                    File.Move(made, Path.Combine(In, name + ".pdf"));
            }
            XMLUtility.AddEmail(fn, "95", "stored@example.org");
            Start(st);
            Drop(0, None, "plain");
            Assert.True(Station.PumpUntil(() => st.Tabs.TabCount == 1));

            List<string> asked = new List<string>(), said = new List<string>();
            StationDialogTests.Answering(f =>
            {
                if (f.Controls.OfType<TextBox>().Any())
                    asked.Add(Path.GetFileName(f.Text));
                else if (said.Count > 0)    // a queue that goes on with the failed move: let the next one succeed
                    File.Copy(Path.Combine(Station.Docs, "missing.pdf"), missing);
                Reply(f.Text.Contains("plain") ? "client@example.org" : asked.Count > 2 ? "late@example.org" : "", said)(f);
            }, () =>
            {
                DocFormTests.Stroke(st.Pad);
                DocFormTests.Tap(st.Pad, st.Pad.OKButton);
            });
            Assert.Equal(new[] { "plain.pdf", "unaddressed.pdf" }, asked);
            Assert.Single(said, m => m.StartsWith("Failed to move signed document to Out"));
            Assert.Equal(new[] { "To: client@example.org", "To: stored@example.org" },
                         sink.Messages.Select(m => m.Split('\n').Single(l => l.StartsWith("To: ")).Trim()));
            Assert.Equal(new[] { "plain.pdf", "stored.pdf", "unaddressed.pdf" }, Directory.GetFiles(Out).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { "96 1008", "97 1007" }, Rows().Select(d => d.DocID + " " + d.State));
        }
    }

    /// <summary>
    /// Cancel All ends the process (it starts the program again and exits), so it runs in a child test
    /// runner: the child sets the station up and presses Cancel All, this test checks what is left.
    /// </summary>
    [Fact]
    public void CancelAllEmptiesInAndTheQueueAndRestarts()
    {
        if (Environment.GetEnvironmentVariable("STATION_CANCEL_ALL") == null)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "xunit.console.exe Tests.dll -noappdomain -method StationTests.CancelAllEmptiesInAndTheQueueAndRestarts")
            { WorkingDirectory = Station.Dir, UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["STATION_CANCEL_ALL"] = "1";
            string output;
            using (Process p = Process.Start(psi))
            {
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            // Mono may end Environment.Exit(1) with 255 when a finalizer throws at shutdown: the output tells instead.
            Assert.DoesNotContain("went on past Cancel All", output);
            Assert.Contains("a wrong password kept the station", output);
            Assert.Empty(Directory.GetFileSystemEntries(In));
            Assert.False(File.Exists(Path.Combine(Station.Dir, "documents.xml")));
            Assert.Contains("usage", output);
            return;
        }
        using (Station st = new Station(true, Watcher("Pass=secret")))
        {
            Directory.CreateDirectory(Path.Combine(In, "sub"));
            Drop(41, Boxes, "one", "two");
            Start(st);
            Assert.Equal(2, st.Tabs.TabCount);
            StationDialogTests.Answering(Reply("wrong", new List<string>()), () => st.Click("tsbCancelAll_Click"));
            Console.WriteLine("a wrong password kept the station");
            StationDialogTests.Answering(Reply("secret", new List<string>()), () => st.Click("tsbCancelAll_Click"));
            Console.WriteLine("went on past Cancel All");
            Environment.Exit(2);
        }
    }

    static string Colour(NotifyIcon tray)
    {
        using (Bitmap b = tray.Icon.ToBitmap())
        {
            Color c = b.GetPixel(b.Width / 2, b.Height / 2);
            return c.R > c.G ? "red" : c.G > c.R ? "green" : "none";
        }
    }

    [Fact]
    public void TrayIconTurnsRedWithoutThePadAndGreenWithIt()
    {
        using (Station st = new Station(true, "WatcherSystem=0"))
        {
            NotifyIcon tray = (NotifyIcon)Station.Get(st.Main, "notifyIcon");
            Assert.True(Station.PumpUntil(() => Colour(tray) == "green", 3000));
            PadSimulator.Unplug(st.Pad);
            Assert.Equal("red", Colour(tray));
            PadSimulator.Plug(st.Pad);
            Assert.True(Station.PumpUntil(() => Colour(tray) == "green", 3000));
        }
    }

    [Theory]
    [InlineData("Pad Type=Unknown pad", "Pad Type not defined")]
    [InlineData("Pad Type=Wacom STU", "Wacom driver is missing.")]
    public void UnknownPadTypeAndMissingDriverAreTold(string padType, string message)
    {
        string driver = Path.Combine(Station.Dir, "PadWacomNew.dll");
        List<string> said = new List<string>();
        using (Station st = new Station(false, padType))
        {
            File.Move(driver, driver + ".away");
            try { StationDialogTests.Answering(Reply("", said), () => Station.Call(st.Main, "RegPad")); }
            finally { File.Move(driver + ".away", driver); }
            Assert.Equal(new[] { message }, said);
            Assert.Null(st.Pad);
        }
    }
}
