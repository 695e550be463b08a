// Stand-in for the PDF library wrapper class PDFLibrary (a licensed native Windows DLL and its .NET
// wrapper), with only the members the station calls. PDFsharp loads, measures, draws images into
// and saves the document; Debian's pdftoppm renders a page; CUPS lp prints. No licence is held
// here: UnlockKey and Unlocked answer locked (0) for every key, and no other member depends on it.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DebenuPDFLibraryDLL1016
{
    public class PDFLibrary
    {
        private DLL dll;
        private int instanceID;
        private PdfDocument document;
        private string documentName;
        private string password;
        private int selectedPage;
        private List<XImage> images = new List<XImage>();
        private int selectedImage;

        public PDFLibrary(string dllFileName)
        {
            dll = new DLL(dllFileName);
            instanceID = dll.CreateLibrary();
        }

        public bool LibraryLoaded()
        {
            return instanceID != 0;
        }

        public int UnlockKey(string licenseKey)
        {
            return 0;
        }

        public int Unlocked()
        {
            return 0;
        }

        public int LoadFromFile(string FileName, string Password)
        {
            try
            {
                document = PdfReader.Open(new MemoryStream(File.ReadAllBytes(FileName)), Password, PdfDocumentOpenMode.Modify);
                password = Password;
                documentName = Path.GetFileName(FileName);
                selectedPage = 1;
                images.Clear();
                selectedImage = 0;
                return 1;
            }
            catch
            {
                document = null;
                return 0;
            }
        }

        public int PageCount()
        {
            return document == null ? 0 : document.PageCount;
        }

        public int SelectPage(int PageNumber)
        {
            if (PageNumber < 1 || PageNumber > PageCount())
                return 0;
            selectedPage = PageNumber;
            return 1;
        }

        /// <summary>Width of the selected page in points.</summary>
        public double PageWidth()
        {
            return document == null ? 0 : document.Pages[selectedPage - 1].Width.Point;
        }

        /// <summary>Height of the selected page in points.</summary>
        public double PageHeight()
        {
            return document == null ? 0 : document.Pages[selectedPage - 1].Height.Point;
        }

        /// <summary>Adds an image (PNG, JPEG, BMP) to the document's image list; answers its ID, 0 on failure.</summary>
        public int AddImageFromFile(string FileName, int Options)
        {
            try
            {
                images.Add(XImage.FromStream(new MemoryStream(File.ReadAllBytes(FileName))));
                return images.Count;
            }
            catch
            {
                return 0;
            }
        }

        public int SelectImage(int ImageID)
        {
            if (ImageID < 1 || ImageID > images.Count)
                return 0;
            selectedImage = ImageID;
            return 1;
        }

        /// <summary>
        /// Draws the selected image on the selected page, stretched to Width x Height points; Left and
        /// Top place its top-left corner, measured from the page's bottom-left corner.
        /// </summary>
        public int DrawImage(double Left, double Top, double Width, double Height)
        {
            if (document == null || selectedImage == 0)
                return 0;
            PdfPage page = document.Pages[selectedPage - 1];
            using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            {
                gfx.DrawImage(images[selectedImage - 1], Left, page.Height.Point - Top, Width, Height);
            }
            return 1;
        }

        public int SaveToFile(string FileName)
        {
            try
            {
                File.WriteAllBytes(FileName, Commit());
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>Renders a page to an image file at DPI; Options 5 (PNG) is the only format here.</summary>
        public int RenderPageToFile(int DPI, int Page, int Options, string FileName)
        {
            if (Options != 5 || Page < 1 || Page > PageCount())
                return 0;
            string pdf = SaveWorkCopy("render.pdf");
            string prefix = Path.Combine(dll.WorkFolder(instanceID), "render");
            if (Run("pdftoppm", "-f " + Page + " -l " + Page + " -r " + DPI + " -png -singlefile \"" + pdf + "\" \"" + prefix + "\"") != 0)
                return 0;
            File.Copy(prefix + ".png", FileName, true);
            return 1;
        }

        /// <summary>Prints pages StartPage..EndPage to the named CUPS queue ("" = the default printer).</summary>
        public int PrintDocument(string PrinterName, int StartPage, int EndPage, int Options)
        {
            if (document == null)
                return 0;
            string pdf = SaveWorkCopy(documentName);
            string args = (PrinterName == "" ? "" : "-d \"" + PrinterName + "\" ") + "-P " + StartPage + "-" + EndPage + " \"" + pdf + "\"";
            return Run("lp", args) == 0 ? 1 : 0;
        }

        private string SaveWorkCopy(string name)
        {
            string path = Path.Combine(dll.WorkFolder(instanceID), name);
            File.WriteAllBytes(path, Commit());
            return path;
        }

        /// <summary>
        /// A PDFsharp document can be saved only once: save it to bytes and go on with a document
        /// opened from them.
        /// </summary>
        private byte[] Commit()
        {
            MemoryStream stream = new MemoryStream();
            document.Save(stream);
            byte[] bytes = stream.ToArray();
            document = PdfReader.Open(new MemoryStream(bytes), password, PdfDocumentOpenMode.Modify);
            return bytes;
        }

        private static int Run(string fileName, string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(fileName, arguments);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                p.StandardError.ReadToEndAsync();
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
