// SKELETON: replaced by the DocForm issue.
namespace DebenuPDFLibraryDLL1016
{
    public class PDFLibrary
    {
        public PDFLibrary(string dllFileName) { }
        public bool LibraryLoaded() { return false; }
        public int UnlockKey(string licenseKey) { return 0; }
        public int Unlocked() { return 0; }
        public int LoadFromFile(string fileName, string password) { return 0; }
        public int PageCount() { return 0; }
    }
}
