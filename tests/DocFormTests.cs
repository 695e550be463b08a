using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PadConnect;
using Xunit;

public class DocFormTests
{
    const float Px = 96f / 72f;
    static readonly Sign[] Boxes = { new Sign(100, 100, 160, 100, 1, true), new Sign(300, 500, 160, 100, 3, false) };

    static T F<T>(DocForm f, string field) { return (T)Station.Get(f, field); }

    static string PageText(Station st) { return ((ToolStripTextBox)Station.Get(st.Main, "tstbPage")).Text; }

    [Fact]
    public void ViewerPagesZoomsAndRestoresTheSplitter()
    {
        using (Station st = new Station(false, "WatcherSystem=0", "StartZoom=50", "CurDocSplitterWidth=420"))
        {
            string path = Station.MakePdf("view", 3);
            DocForm f = st.Open(path, 11, Boxes);
            PictureBox page = F<PictureBox>(f, "picPage");
            Panel panel = F<Panel>(f, "pnlPage");
            Assert.Equal("1 of 3", PageText(st));
            Assert.Equal((int)(595 * Px / 2), page.Width);
            Assert.Equal(420, F<SplitContainer>(f, "splitDoc").SplitterDistance);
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
            Assert.Equal(2, F<System.Collections.Generic.List<Sign>>(st.Current, "signs").Count);
            Assert.Equal("0", Station.Status(12));
        }
    }

    /// <summary>The queue's output, once no job is left in it.</summary>
    static string WaitPrinted()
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
}
