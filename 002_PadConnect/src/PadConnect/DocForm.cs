using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using IPadDevices;

namespace PadConnect
{
    /// <summary>
    /// One document in a tab: the page image with its signature boxes, the boxes signed one by one on
    /// the pad and stamped into the PDF, manual placing of boxes, printing.
    /// </summary>
    public partial class DocForm : Form
    {
        public delegate void CloseDocHandler(long docID);
        public delegate void DocSetPageHandler(int page);
        public delegate void CancelDocHandler(long docID);
        public event CloseDocHandler CloseDoc;
        public event DocSetPageHandler SetPage;
        public event CancelDocHandler CancelDoc;

        /// <summary>Only the active tab's form listens to the pad (SetFocus / LostFocus).</summary>
        public bool bActive = true;

        /// <summary>The page is rendered at this resolution and scaled for the zoom.</summary>
        private const int PageDPI = 150;
        /// <summary>Pixels per point of the signature image stamped into the PDF.</summary>
        private const int StampScale = 4;
        private const float InkWidth = 1.5f;

        private MainForm mainForm;
        private Configure config = new Configure(Application.StartupPath + "\\PadConnect.ini");
        private DebenuPDFLibraryDLL1016.PDFLibrary QP;
        private string sFileName;
        private Doc doc;
        private int curPage = 1;
        private int pageCount;
        private double pageWidth;
        private double pageHeight;
        private Bitmap pageImage;
        private double zoom = 100;

        private List<Sign> signs = new List<Sign>();
        private List<bool> done = new List<bool>();
        private int curSign = -1;
        private bool bSigning;
        private bool bAllSigned;
        private bool bFinished;
        private List<List<PointF>> strokes = new List<List<PointF>>();
        private List<PointF> stroke;
        private bool bPenDown;
        private IPadContract pad;
        private Color signColor;
        private int signTimeout;

        private bool bAbleToMove;
        private int selSign = -1;
        private bool bDragging;
        private Point dragStart;
        private Point dragOrigin;
        private bool bResizing;

        public DocForm(MainForm mainForm)
        {
            InitializeComponent();
            this.mainForm = mainForm;
        }

        /// <summary>Box coordinates (points) to screen pixels at the current zoom.</summary>
        private float ViewScale
        {
            get { return (float)(zoom / 100 * 96 / 72); }
        }

        #region Document and view

        public bool OpenFile(string fileName)
        {
            QP = new DebenuPDFLibraryDLL1016.PDFLibrary(Application.StartupPath + "\\DebenuPDFLibraryDLL1016.dll");
            if (!QP.LibraryLoaded() || QP.LoadFromFile(fileName, "") == 0)
            {
                CGlobal.Write2Log("DocForm::OpenFile failed to load " + fileName);
                return false;
            }
            sFileName = fileName;
            pageCount = QP.PageCount();
            zoom = config._StartZoom;
            signColor = ColorTranslator.FromHtml(config._SignColor);
            signTimeout = config._SignTimeout;
            return RenderPage(1);
        }

        public void InitReceivedDoc(Doc doc, bool bOldDoc)
        {
            this.doc = doc;
            signs = doc.Signs;
            if (config._OrderByPage == 1)
                signs.Sort((a, b) => a.Page != b.Page ? a.Page.CompareTo(b.Page)
                                   : a.Top != b.Top ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left));
            done = new List<bool>(new bool[signs.Count]);
            if (config._WatcherSystem == 1 && !bOldDoc)
                WriteFollowedFile();

            if (signs.Count > 0)
                curSign = 0;
            DocSetPage(1);
            if (bActive)
                SetFocus();
            if (config._AutoNextSign == 1 && curSign >= 0)
                StartSign(curSign);
        }

        private bool RenderPage(int page)
        {
            string png = Path.GetTempFileName();
            try
            {
                if (QP.RenderPageToFile(PageDPI, page, 5, png) == 0)
                    return false;
                if (pageImage != null)
                    pageImage.Dispose();
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(png)))
                using (Image img = Image.FromStream(ms))
                    pageImage = new Bitmap(img);
                QP.SelectPage(page);
                pageWidth = QP.PageWidth();
                pageHeight = QP.PageHeight();
                curPage = page;
                ApplyZoom();
                return true;
            }
            finally
            {
                File.Delete(png);
            }
        }

        private void ApplyZoom()
        {
            Size size = new Size((int)(pageWidth * ViewScale), (int)(pageHeight * ViewScale));
            Image old = picPage.Image;
            picPage.Image = new Bitmap(pageImage, size);
            picPage.Size = size;
            if (old != null)
                old.Dispose();
        }

        public void ResizeSplit()
        {
            bResizing = true;
            int width = config._CurDocSplitterWidth;
            if (width > splitDoc.Panel1MinSize && width < splitDoc.Width - splitDoc.Panel2MinSize - splitDoc.SplitterWidth)
                splitDoc.SplitterDistance = width;
            bResizing = false;
        }

        private void splitDoc_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!bResizing)
                config._CurDocSplitterWidth = splitDoc.SplitterDistance;
        }

        public int GetCurPageNo()
        {
            return curPage;
        }

        public int GetPageCount()
        {
            return pageCount;
        }

        public void DocFirstPage()
        {
            DocSetPage(1);
        }

        public void DocPrevPage()
        {
            DocSetPage(curPage - 1);
        }

        public void DocNextPage()
        {
            DocSetPage(curPage + 1);
        }

        public void DocLastPage()
        {
            DocSetPage(pageCount);
        }

        /// <summary>Shows the page (a page out of range keeps the current one) and tells the toolbar.</summary>
        public void DocSetPage(int page)
        {
            if (page >= 1 && page <= pageCount && page != curPage)
                RenderPage(page);
            if (SetPage != null)
                SetPage(curPage);
        }

        public void DocZoomIn()
        {
            zoom = Math.Min(zoom + 25, 400);
            ApplyZoom();
        }

        public void DocZoomOut()
        {
            zoom = Math.Max(zoom - 25, 25);
            ApplyZoom();
        }

        public void ActualSize()
        {
            zoom = 100;
            ApplyZoom();
        }

        public void FitPage()
        {
            zoom = 100 * Math.Min(pnlPage.Width / (pageWidth * 96 / 72), pnlPage.Height / (pageHeight * 96 / 72));
            ApplyZoom();
        }

        public void FitWidth()
        {
            zoom = 100 * (pnlPage.Width - SystemInformation.VerticalScrollBarWidth) / (pageWidth * 96 / 72);
            ApplyZoom();
        }

        private void picPage_Paint(object sender, PaintEventArgs e)
        {
            float k = ViewScale;
            for (int i = 0; i < signs.Count; i++)
            {
                Sign s = signs[i];
                if (s.Page != curPage)
                    continue;
                Color color = i == curSign ? Color.Red : (i == selSign ? Color.Green : Color.Gray);
                using (Pen pen = new Pen(color, 2))
                    e.Graphics.DrawRectangle(pen, s.Left * k, s.Top * k, s.Width * k, s.Height * k);
            }
            if (curSign >= 0 && signs[curSign].Page == curPage)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                DrawStrokes(e.Graphics, k, k, signs[curSign].Left * k, signs[curSign].Top * k);
            }
        }

        /// <summary>Draws the strokes (box points) scaled by sx, sy from the origin ox, oy.</summary>
        private void DrawStrokes(Graphics g, float sx, float sy, float ox, float oy)
        {
            using (Pen pen = new Pen(signColor, InkWidth * sx))
            using (Brush brush = new SolidBrush(signColor))
            {
                pen.StartCap = pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                foreach (List<PointF> st in strokes)
                {
                    PointF[] pts = st.ConvertAll(p => new PointF(ox + p.X * sx, oy + p.Y * sy)).ToArray();
                    if (pts.Length > 1)
                        g.DrawLines(pen, pts);
                    else
                        g.FillEllipse(brush, pts[0].X - pen.Width / 2, pts[0].Y - pen.Width / 2, pen.Width, pen.Width);
                }
            }
        }

        private void InvalidateSign(int i)
        {
            float k = ViewScale;
            Sign s = signs[i];
            picPage.Invalidate(new System.Drawing.Rectangle((int)(s.Left * k) - 4, (int)(s.Top * k) - 4,
                                                            (int)(s.Width * k) + 8, (int)(s.Height * k) + 8));
        }

        #endregion

        #region Signing

        public void SetFocus()
        {
            bActive = true;
            if (pad == null && mainForm._pad != null)
            {
                pad = mainForm._pad;
                pad.OnPenData += Pad_OnPenData;
            }
            if (bSigning)
                ShowOnPad();
        }

        public new void LostFocus()
        {
            bActive = false;
            if (pad != null)
                pad.OnPenData -= Pad_OnPenData;
            pad = null;
        }

        public void Disconnect()
        {
            tmrSign.Stop();
            LostFocus();
        }

        private void DocForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Disconnect();
        }

        public bool GetInSignProc()
        {
            return strokes.Count > 0;
        }

        private void StartSign(int i)
        {
            curSign = i;
            bSigning = true;
            strokes.Clear();
            stroke = null;
            tmrSign.Stop();
            if (signs[i].Page != curPage)
                DocSetPage(signs[i].Page);
            picPage.Invalidate();
            ShowOnPad();
        }

        /// <summary>
        /// Shows the current box on the pad and beside the page: the document under the box, or a blank
        /// box with "Sign place on pad screen only", and the strokes so far.
        /// </summary>
        private void ShowOnPad()
        {
            if (curSign < 0)
                return;
            Sign s = signs[curSign];
            IPadDevices.Rectangle area = mainForm._pad != null ? mainForm._pad.SignArea : null;
            int w = area != null ? area.Width : s.Width * 2;
            int h = area != null ? area.Height : s.Height * 2;
            Bitmap place = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(place))
            {
                g.Clear(Color.White);
                float k = PageDPI / 72f;
                if (config._PadScreenOnly == 0 && s.Page == curPage)
                    g.DrawImage(pageImage, new RectangleF(0, 0, w, h),
                                new RectangleF(s.Left * k, s.Top * k, s.Width * k, s.Height * k), GraphicsUnit.Pixel);
                else
                    g.DrawRectangle(Pens.Black, 0, 0, w - 1, h - 1);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                DrawStrokes(g, (float)w / s.Width, (float)h / s.Height, 0, 0);
            }
            Image old = picSign.Image;
            picSign.Image = place;
            if (old != null)
                old.Dispose();
            if (pad != null)
                pad.ShowSignPlace(new Bitmap(place));
        }

        private void Pad_OnPenData(int x, int y, int pressure)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new PenDelegate(Pad_OnPenData), x, y, pressure);
                return;
            }
            if (pad == null || bFinished)
                return;
            Point pt = new Point(x, y);
            if (pressure == 0)
            {
                bPenDown = false;
                if (stroke != null)
                {
                    stroke = null;
                    ShowOnPad();
                }
                return;
            }
            if (!bPenDown)
            {
                bPenDown = true;
                if (pt.IsInside(pad.OKButton))
                {
                    SignOK();
                    return;
                }
                if (pt.IsInside(pad.ClearButton))
                {
                    SignClear();
                    return;
                }
                if (pt.IsInside(pad.CancelButton))
                {
                    if (CancelDoc != null)
                        CancelDoc(doc.DocID);
                    return;
                }
            }
            IPadDevices.Rectangle area = pad.SignArea;
            if (!bSigning || !pt.IsInside(area))
                return;
            Sign s = signs[curSign];
            if (stroke == null)
            {
                stroke = new List<PointF>();
                strokes.Add(stroke);
            }
            stroke.Add(new PointF((x - area.Left) * (float)s.Width / area.Width, (y - area.Top) * (float)s.Height / area.Height));
            if (signTimeout > 0)
            {
                tmrSign.Stop();
                tmrSign.Interval = signTimeout * 1000;
                tmrSign.Start();
            }
            if (s.Page == curPage)
                InvalidateSign(curSign);
        }

        private void tmrSign_Tick(object sender, EventArgs e)
        {
            tmrSign.Stop();
            if (strokes.Count > 0)
                SignOK();
        }

        /// <summary>
        /// Accepts the current box: its strokes are stamped into the PDF; with none, a mandatory box
        /// stays current and an optional one is passed. After the last box the document ends now
        /// ("Automatic termination after the last signature") or at the next OK.
        /// </summary>
        public void SignOK()
        {
            if (bAllSigned)
            {
                Finish();
                return;
            }
            if (!bSigning)
                return;
            if (strokes.Count == 0)
            {
                if (signs[curSign].Mandatory)
                    return;
            }
            else if (!Stamp(curSign))
                return;
            done[curSign] = true;
            bSigning = false;
            strokes.Clear();
            stroke = null;
            tmrSign.Stop();
            int next = NextOpenSign(curSign);
            if (next < 0)
            {
                if (config._AutoStop == 1)
                {
                    Finish();
                    return;
                }
                bAllSigned = true;
            }
            else if (config._AutoNextSign == 1)
            {
                StartSign(next);
                return;
            }
            picPage.Invalidate();
            ShowOnPad();
        }

        public void SignClear()
        {
            Clear(bSigning);
        }

        /// <summary>Wipes the strokes; bShow shows the empty box on the pad again, else the pad is cleared.</summary>
        public void Clear(bool bShow)
        {
            strokes.Clear();
            stroke = null;
            tmrSign.Stop();
            picPage.Invalidate();
            if (bShow)
            {
                ShowOnPad();
                return;
            }
            if (pad != null)
                pad.Clear();
        }

        private int NextOpenSign(int from)
        {
            for (int k = 1; k <= signs.Count; k++)
            {
                int j = (from + k) % signs.Count;
                if (!done[j])
                    return j;
            }
            return -1;
        }

        /// <summary>Moves to the previous / next box and starts it.</summary>
        private void MoveSign(int step)
        {
            if (bFinished)
                return;
            int i = curSign + step;
            if (i < 0 || i >= signs.Count)
                return;
            StartSign(i);
        }

        public void DocPrevSign()
        {
            MoveSign(-1);
        }

        public void DocSign()
        {
            if (curSign >= 0 && !bFinished)
                StartSign(curSign);
        }

        public void DocNextSign()
        {
            MoveSign(1);
        }

        /// <summary>Draws the strokes into a transparent PNG and stamps it into the PDF inside the box.</summary>
        private bool Stamp(int i)
        {
            Sign s = signs[i];
            string png = Path.GetTempFileName();
            try
            {
                using (Bitmap bmp = new Bitmap(s.Width * StampScale, s.Height * StampScale, PixelFormat.Format32bppArgb))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        DrawStrokes(g, StampScale, StampScale, 0, 0);
                    }
                    bmp.Save(png, ImageFormat.Png);
                }
                QP.SelectPage(s.Page);
                if (QP.SelectImage(QP.AddImageFromFile(png, 0)) == 0
                    || QP.DrawImage(s.Left, QP.PageHeight() - s.Top, s.Width, s.Height) == 0
                    || QP.SaveToFile(sFileName) == 0)
                {
                    CGlobal.Write2Log("DocForm::Stamp failed on " + sFileName);
                    return false;
                }
                return RenderPage(curPage);
            }
            finally
            {
                File.Delete(png);
            }
        }

        private void Finish()
        {
            if (bFinished)
                return;
            bFinished = true;
            string fn = Application.StartupPath + "\\documents.xml";
            if (!File.Exists(fn))
                XMLUtility.CreateStatusTable(fn);
            XMLUtility.ChangeStatus(fn, doc.DocID.ToString(), "1001", doc.DocPath);
            if (CloseDoc != null)
                CloseDoc(doc.DocID);
        }

        #endregion

        #region Manual mode

        public void SetAbleToMove(bool b)
        {
            bAbleToMove = b;
        }

        /// <summary>Adds a box of the default size on the current page and starts it, or removes the selected box.</summary>
        public void AddSignature(bool bAdd)
        {
            if (bAdd)
            {
                doc.AddSignature(config._DefLeft, config._DefTop, config._DefWidth, config._DefHeight, curPage, false);
                done.Add(false);
                bAllSigned = false;
                selSign = signs.Count - 1;
                StartSign(selSign);
            }
            else
            {
                if (selSign < 0)
                    return;
                signs.RemoveAt(selSign);
                done.RemoveAt(selSign);
                if (selSign == curSign)
                {
                    bSigning = false;
                    Clear(false);
                    curSign = Math.Min(curSign, signs.Count - 1);
                }
                else if (selSign < curSign)
                    curSign--;
                selSign = -1;
                picPage.Invalidate();
            }
            if (config._WatcherSystem == 1)
                WriteFollowedFile();
        }

        /// <summary>Stamps the current box's strokes, if any, and ends the document.</summary>
        public void FinishDoc()
        {
            if (bSigning && strokes.Count > 0 && !Stamp(curSign))
                return;
            Finish();
        }

        private void picPage_MouseDown(object sender, MouseEventArgs e)
        {
            if (!bAbleToMove)
                return;
            float k = ViewScale;
            selSign = -1;
            for (int i = signs.Count - 1; i >= 0; i--)
            {
                Sign s = signs[i];
                if (s.Page == curPage && new RectangleF(s.Left * k, s.Top * k, s.Width * k, s.Height * k).Contains(e.Location))
                {
                    selSign = i;
                    bDragging = true;
                    dragStart = e.Location;
                    dragOrigin = new Point(s.Left, s.Top);
                    break;
                }
            }
            picPage.Invalidate();
        }

        private void picPage_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bDragging)
                return;
            signs[selSign].Left = dragOrigin.X + (int)Math.Round((e.X - dragStart.X) / ViewScale);
            signs[selSign].Top = dragOrigin.Y + (int)Math.Round((e.Y - dragStart.Y) / ViewScale);
            picPage.Invalidate();
        }

        private void picPage_MouseUp(object sender, MouseEventArgs e)
        {
            if (!bDragging)
                return;
            bDragging = false;
            if (selSign == curSign && bSigning)
                ShowOnPad();
            if (config._WatcherSystem == 1)
                WriteFollowedFile();
        }

        /// <summary>The companion &lt;name&gt;.xml beside a watched document keeps its boxes for Clear Signs.</summary>
        private void WriteFollowedFile()
        {
            string xmlPath = Path.GetDirectoryName(doc.DocPath) + "\\" + Path.GetFileNameWithoutExtension(doc.DocPath) + ".xml";
            XMLUtility.CreateXMLFollowedFile(xmlPath);
            XMLUtility.AppendDocument(xmlPath, doc, true);
        }

        #endregion

        #region Printing

        public void PrintDocument(string printer)
        {
            Print(QP, printer);
        }

        public void PrintOriginalDocument()
        {
            DebenuPDFLibraryDLL1016.PDFLibrary original = new DebenuPDFLibraryDLL1016.PDFLibrary(Application.StartupPath + "\\DebenuPDFLibraryDLL1016.dll");
            if (original.LoadFromFile(sFileName + ".back", "") == 0)
            {
                CGlobal.Write2Log("DocForm::PrintOriginalDocument failed to load " + sFileName + ".back");
                return;
            }
            Print(original, "");
        }

        /// <summary>
        /// Prints to the given printer, else as the settings say: "Automatic" uses the configured printer,
        /// or with "Print to dynamic printer" the installed printer named in the file name;
        /// "Choose Printer" asks in the print dialog.
        /// </summary>
        private void Print(DebenuPDFLibraryDLL1016.PDFLibrary lib, string printer)
        {
            if (printer == "")
            {
                if (config._AutoPrint == 1)
                {
                    printer = config._Printer;
                    if (config._DynPrint == 1)
                    {
                        foreach (string name in PrinterSettings.InstalledPrinters)
                        {
                            if (Path.GetFileNameWithoutExtension(sFileName).Contains(name))
                            {
                                printer = name;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (dlgPrint.ShowDialog() != DialogResult.OK)
                        return;
                    printer = dlgPrint.PrinterSettings.PrinterName;
                }
            }
            if (lib.PrintDocument(printer, 1, lib.PageCount(), 0) == 0)
                CGlobal.Write2Log("DocForm::Print failed on printer " + printer);
        }

        #endregion
    }
}
