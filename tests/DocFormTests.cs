using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using IPadDevices;
using Rectangle = System.Drawing.Rectangle;
using PadConnect;
using Xunit;

public class DocFormTests
{
    const float Px = 96f / 72f;
    static readonly Sign[] Boxes = { new Sign(100, 100, 160, 100, 1, true), new Sign(300, 500, 160, 100, 3, false) };

    static T Field<T>(DocForm f, string field) { return (T)Station.Get(f, field); }

    static string PageText(Station st) { return ((ToolStripTextBox)Station.Get(st.Main, "tstbPage")).Text; }

    /// <summary>A pen stroke across the middle of the pad's sign area, from 20% to 80% of its width.</summary>
    internal static void Stroke(IPadContract pad)
    {
        IPadDevices.Rectangle r = pad.SignArea;
        int y = r.Top + r.Height / 2, x = 0;
        for (int i = 0; i <= 20; i++)
            PadSimulator.Pen(pad, x = r.Left + r.Width * (20 + 3 * i) / 100, y + i % 3, 600);
        PadSimulator.Pen(pad, x, y, 0);
    }

    internal static void Tap(IPadContract pad, IPadDevices.Rectangle button)
    {
        PadSimulator.Pen(pad, button.Left + button.Width / 2, button.Top + button.Height / 2, 600);
        PadSimulator.Pen(pad, button.Left + button.Width / 2, button.Top + button.Height / 2, 0);
        Station.Pump(200);
    }

    /// <summary>Blue ink pixels inside (or outside) a rectangle of an image.</summary>
    static int Ink(Bitmap bmp, Rectangle rect, bool inside = true)
    {
        int n = 0;
        for (int x = 0; x < bmp.Width; x++)
            for (int y = 0; y < bmp.Height; y++)
            {
                Color c = bmp.GetPixel(x, y);
                if (c.B > 150 && c.R < 120 && c.G < 120 && rect.Contains(x, y) == inside)
                    n++;
            }
        return n;
    }

    static Rectangle Area(IPadDevices.Rectangle r) { return new Rectangle(r.Left, r.Top, r.Width, r.Height); }

    internal static int InkInSavedPdf(string pdf, int page, Rectangle box, bool inside = true)
    {
        using (Bitmap bmp = Station.Render(pdf, page))
            return Ink(bmp, box, inside);
    }

    [Fact]
    public void ViewerPagesZoomsAndRestoresTheSplitter()
    {
        using (Station st = new Station(false, "WatcherSystem=0", "StartZoom=50", "CurDocSplitterWidth=420"))
        {
            string path = Station.MakePdf("view", 3);
            DocForm f = st.Open(path, 11, Boxes);
            PictureBox page = Field<PictureBox>(f, "picPage");
            Panel panel = Field<Panel>(f, "pnlPage");
            Assert.Equal("1 of 3", PageText(st));
            Assert.Equal((int)(595 * Px / 2), page.Width);
            Assert.Equal(420, Field<SplitContainer>(f, "splitDoc").SplitterDistance);
            Assert.Equal(0, (int)Station.Call(st.Main, "GetPageCount", path));

            st.Click("tsbNext_Click");
            Assert.Equal("2 of 3", PageText(st));
            st.Click("tsbLast_Click");
            Assert.Equal(3, f.GetCurPageNo());
            ((ToolStripTextBox)Station.Get(st.Main, "tstbPage")).Text = "2";
            Station.Call(st.Main, "tstbPage_KeyDown", null, new KeyEventArgs(Keys.Return));
            Assert.Equal("2 of 3", PageText(st));

            st.Click("tsbActual_Click");
            Assert.Equal((int)(595 * Px), page.Width);
            st.Click("tsbZoomIn_Click");
            Assert.Equal((int)(595 * Px * 1.25), page.Width);
            st.Click("tsbZoomOut_Click");
            Assert.Equal((int)(595 * Px), page.Width);
            st.Click("tsbFitPage_Click");
            Assert.InRange(Math.Min(panel.Width - page.Width, panel.Height - page.Height), 0, 1);
            st.Click("tsbFitWidth_Click");
            Assert.InRange(panel.Width - SystemInformation.VerticalScrollBarWidth - page.Width, 0, 1);
        }
    }

    [Fact]
    public void WatchedDocumentKeepsItsBoxesForClearSigns()
    {
        using (Station st = new Station(false, "WatcherSystem=1", "In=" + Station.Docs))
        {
            string path = Station.MakePdf("watched", 3);
            st.Open(path, 12, Boxes);
            Doc companion = XMLUtility.GetDocs(Path.ChangeExtension(path, ".xml"))[0];
            Assert.Equal(2, companion.Signs.Count);

            st.Click("tsbClearSigns_Click");
            Assert.Equal(1, st.Tabs.TabCount);
            Assert.Equal(2, Field<List<Sign>>(st.Current, "signs").Count);
            Assert.Equal("0", Station.Status(12));
        }
    }

    /// <summary>The queue's output, once no job is left in it.</summary>
    internal static string WaitPrinted()
    {
        string[] files = null;
        Assert.True(Station.PumpUntil(() => (files = Directory.GetFiles(Station.Printed, "*.pdf")).Length > 0
                                            && Station.Run("lpstat", "-o " + Station.Printer) == ""));
        return files[0];
    }

    [Theory]
    [InlineData("contract", "1", Station.Printer, "0")]
    [InlineData("contract " + Station.Printer, "1", "Nowhere", "1")]
    [InlineData("contract", "0", "Nowhere", "0")]
    public void PrintsTheOriginalToThePrinterTheSettingsChoose(string name, string autoPrint, string printer, string dynPrint)
    {
        foreach (string old in Directory.GetFiles(Station.Printed))
            File.Delete(old);
        using (Station st = new Station(false, "WatcherSystem=0", "AutoPrint=" + autoPrint, "Printer=" + printer, "DynPrint=" + dynPrint))
        using (Timer answer = new Timer { Interval = 500 })
        {
            st.Open(Station.MakePdf(name, 3), 13, Boxes);
            answer.Tick += (s, e) => { answer.Stop(); Application.OpenForms[Application.OpenForms.Count - 1].AcceptButton.PerformClick(); };
            answer.Enabled = autoPrint == "0";
            st.Click("tsbPrint_Click");
            using (Bitmap printed = Station.Render(WaitPrinted(), 1))
                Assert.True(printed.GetPixel(300, 130).R < 200);
        }
    }

    [Fact]
    public void SignsBoxByBoxStampsInkInsideTheBoxAndPrintsTheSignedDocument()
    {
        foreach (string old in Directory.GetFiles(Station.Printed))
            File.Delete(old);
        using (Station st = new Station(true, "WatcherSystem=0", "SignTimeout=0", "Print=1", "AutoPrint=1", "Printer=" + Station.Printer))
        {
            string path = Station.MakePdf("sign", 3);
            DocForm f = st.Open(path, 31, Boxes);
            int closed = 0;
            f.CloseDoc += id => closed++;
            IPadContract pad = st.Pad;

            Tap(pad, pad.OKButton);
            Assert.Equal(0, Field<int>(f, "curSign"));
            Assert.Equal("0", Station.Status(31));

            Stroke(pad);
            Assert.True(f.GetInSignProc());
            using (Bitmap screen = PadSimulator.Screen(pad))
                Assert.True(Ink(screen, Area(pad.SignArea)) > 100);
            PictureBox page = Field<PictureBox>(f, "picPage");
            using (Bitmap view = new Bitmap(page.Width, page.Height))
            {
                page.DrawToBitmap(view, new Rectangle(0, 0, view.Width, view.Height));
                Assert.True(Ink(view, Rectangle.Round(new RectangleF(100 * Px, 100 * Px, 160 * Px, 100 * Px))) > 50);
            }

            Tap(pad, pad.OKButton);
            Assert.Equal("3 of 3", PageText(st));
            Rectangle box = new Rectangle(100, 100, 160, 100);
            Assert.True(InkInSavedPdf(path, 1, box) > 50);
            Assert.Equal(0, InkInSavedPdf(path, 1, box, false));

            Tap(pad, pad.OKButton);
            Assert.Equal("1001", Station.Status(31));
            Assert.Equal(1, closed);
            Assert.Equal(0, st.Tabs.TabCount);
            Assert.True(InkInSavedPdf(WaitPrinted(), 1, Rectangle.Inflate(box, 2, 2)) > 50);
        }
    }

    [Fact]
    public void PadClearWipesTheStrokesAndPadCancelRaisesCancelDoc()
    {
        using (Station st = new Station(true, "WatcherSystem=0"))
        {
            DocForm f = st.Open(Station.MakePdf("cancel", 3), 32, Boxes);
            int cancelled = 0;
            f.CancelDoc += id => cancelled++;
            Stroke(st.Pad);
            Tap(st.Pad, st.Pad.ClearButton);
            Assert.False(f.GetInSignProc());
            using (Bitmap screen = PadSimulator.Screen(st.Pad))
                Assert.Equal(0, Ink(screen, Area(st.Pad.SignArea)));
            Tap(st.Pad, st.Pad.CancelButton);
            Assert.Equal(1, cancelled);
            Assert.Equal(0, st.Tabs.TabCount);
        }
    }

    [Fact]
    public void WithoutAutomaticNextAndEndTheToolbarMovesAndTheNextOkEnds()
    {
        using (Station st = new Station(true, "WatcherSystem=0", "Automatically jump to the next sign=0", "Automatic termination after the last signature=0"))
        {
            DocForm f = st.Open(Station.MakePdf("manualnext", 3), 33, Boxes);
            Stroke(st.Pad);
            Assert.False(f.GetInSignProc());
            st.Click("tsbSign_Click");
            Stroke(st.Pad);
            Tap(st.Pad, st.Pad.OKButton);
            Assert.Equal(1, f.GetCurPageNo());
            st.Click("tsbNextSign_Click");
            Assert.Equal(3, f.GetCurPageNo());
            st.Click("tsbPrevSign_Click");
            Assert.Equal(1, f.GetCurPageNo());
            st.Click("tsbNextSign_Click");
            Tap(st.Pad, st.Pad.OKButton);
            Assert.Equal("0", Station.Status(33));
            Tap(st.Pad, st.Pad.OKButton);
            Assert.Equal("1001", Station.Status(33));
        }
    }

    [Fact]
    public void SignTimeoutAcceptsTheStrokes()
    {
        using (Station st = new Station(true, "WatcherSystem=0", "SignTimeout=1"))
        {
            string path = Station.MakePdf("timeout", 3);
            DocForm f = st.Open(path, 34, Boxes);
            Stroke(st.Pad);
            Assert.True(Station.PumpUntil(() => f.GetCurPageNo() == 3, 3000));
            Assert.True(InkInSavedPdf(path, 1, new Rectangle(100, 100, 160, 100)) > 50);
        }
    }

    [Theory]
    [InlineData("1", "0", 1, true)]
    [InlineData("0", "1", 3, false)]
    public void FirstBoxAndItsPictureFollowOrderAndPadScreenOnly(string orderByPage, string padScreenOnly, int page, bool document)
    {
        using (Station st = new Station(true, "WatcherSystem=0", "Sign place on pad screen only=" + padScreenOnly, "Signs order by place on page=" + orderByPage))
        {
            DocForm f = st.Open(Station.MakePdf("order", 3), 35, new Sign(40, 260, 160, 100, 3, false), new Sign(100, 100, 160, 100, 1, true));
            Assert.Equal(page, f.GetCurPageNo());
            IPadDevices.Rectangle r = st.Pad.SignArea;
            using (Bitmap screen = PadSimulator.Screen(st.Pad))
                Assert.Equal(document, screen.GetPixel(r.Left + r.Width / 2, r.Top + r.Height / 3).R < 200);
        }
    }

    [Fact]
    public void OnlyTheActiveFormTakesPenSamplesFromAnotherThread()
    {
        using (Station st = new Station(true, "WatcherSystem=0"))
        {
            DocForm first = st.Open(Station.MakePdf("first", 3), 36, Boxes);
            DocForm second = st.Open(Station.MakePdf("second", 3), 37, Boxes);
            Thread pen = new Thread(() => Stroke(st.Pad));
            pen.Start();
            pen.Join();
            Station.Pump(200);
            Assert.True(second.GetInSignProc());
            Assert.False(first.GetInSignProc());
        }
    }

    [Fact]
    public void ManualBoxAddedDraggedAndFinishedIsStampedWhereDropped()
    {
        using (Station st = new Station(true, "WatcherSystem=0"))
        {
            string path = Station.MakePdf("manual", 3);
            DocForm f = st.Open(path, 38, Boxes);
            List<Sign> signs = Field<List<Sign>>(f, "signs");
            st.Click("tsbManualMode_Click");
            st.Click("tsbMMPlus_Click");
            st.Click("tsbMMMinus_Click");
            Assert.Equal(2, signs.Count);
            st.Click("tsbMMPlus_Click");
            Mouse(f, "picPage_MouseDown", 180, 150);
            Mouse(f, "picPage_MouseMove", 280, 300);
            Mouse(f, "picPage_MouseMove", 380, 450);
            Mouse(f, "picPage_MouseUp", 380, 450);
            Stroke(st.Pad);
            st.Click("tsbMMClose_Click");
            Assert.Equal("1001", Station.Status(38));
            Rectangle dropped = new Rectangle(300, 400, 160, 100);
            Assert.True(InkInSavedPdf(path, 1, dropped) > 50);
            Assert.Equal(0, InkInSavedPdf(path, 1, dropped, false));
        }
    }

    /// <summary>A mouse event on the page image at a page point (zoom 100%).</summary>
    static void Mouse(DocForm f, string handler, int x, int y)
    {
        Station.Call(f, handler, null, new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(x * Px), (int)Math.Round(y * Px), 0));
    }
}
