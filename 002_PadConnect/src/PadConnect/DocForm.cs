// SKELETON: replaced by the DocForm issue.
using System;
using System.Windows.Forms;
using Global;

namespace PadConnect
{
    public partial class DocForm : Form
    {
        public delegate void CloseDocHandler(long docID);
        public delegate void DocSetPageHandler(int page);
        public delegate void CancelDocHandler(long docID);
        public event CloseDocHandler CloseDoc;
        public event DocSetPageHandler SetPage;
        public event CancelDocHandler CancelDoc;
        public bool bActive;
        public DocForm(MainForm mainForm) { Name = "DocForm"; }
        public bool OpenFile(string fileName) { throw new NotImplementedException(); }
        public void InitReceivedDoc(Doc doc, bool bOldDoc) { throw new NotImplementedException(); }
        public void ResizeSplit() { throw new NotImplementedException(); }
        public void Clear(bool b) { throw new NotImplementedException(); }
        public void Disconnect() { throw new NotImplementedException(); }
        public void PrintDocument(string printer) { throw new NotImplementedException(); }
        public void PrintOriginalDocument() { throw new NotImplementedException(); }
        public void SetFocus() { throw new NotImplementedException(); }
        public new void LostFocus() { throw new NotImplementedException(); }
        public int GetCurPageNo() { throw new NotImplementedException(); }
        public int GetPageCount() { throw new NotImplementedException(); }
        public bool GetInSignProc() { throw new NotImplementedException(); }
        public void SignOK() { throw new NotImplementedException(); }
        public void SignClear() { throw new NotImplementedException(); }
        public void DocZoomIn() { throw new NotImplementedException(); }
        public void DocZoomOut() { throw new NotImplementedException(); }
        public void DocFirstPage() { throw new NotImplementedException(); }
        public void DocPrevPage() { throw new NotImplementedException(); }
        public void DocNextPage() { throw new NotImplementedException(); }
        public void DocLastPage() { throw new NotImplementedException(); }
        public void DocSetPage(int page) { throw new NotImplementedException(); }
        public void FitPage() { throw new NotImplementedException(); }
        public void ActualSize() { throw new NotImplementedException(); }
        public void FitWidth() { throw new NotImplementedException(); }
        public void SetAbleToMove(bool b) { throw new NotImplementedException(); }
        public void AddSignature(bool bAdd) { throw new NotImplementedException(); }
        public void FinishDoc() { throw new NotImplementedException(); }
        public void DocPrevSign() { throw new NotImplementedException(); }
        public void DocSign() { throw new NotImplementedException(); }
        public void DocNextSign() { throw new NotImplementedException(); }
    }
}
