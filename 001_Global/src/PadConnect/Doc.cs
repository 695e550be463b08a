using System;
using System.Collections.Generic;

namespace PadConnect
{
    /// <summary>
    /// A signature box: PDF points from the page's top-left corner, page numbers from 1.
    /// </summary>
    [Serializable]
    public class Sign
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Page { get; set; }
        public bool Mandatory { get; set; }

        public Sign(int left, int top, int width, int height, int page, bool mandatory)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
            Page = page;
            Mandatory = mandatory;
        }
    }

    /// <summary>
    /// A document to sign, with its boxes and its status in documents.xml.
    /// </summary>
    [Serializable]
    public class Doc
    {
        public long DocID { get; set; }
        public string DocPath { get; set; }
        public int State { get; set; }
        public List<Sign> Signs { get; set; }

        public Doc(long docID, string docPath)
        {
            DocID = docID;
            DocPath = docPath;
            Signs = new List<Sign>();
        }

        public void AddSignature(int left, int top, int width, int height, int page, bool mandatory)
        {
            Signs.Add(new Sign(left, top, width, height, page, mandatory));
        }
    }

    /// <summary>
    /// A signing station the library sends documents to, and the documents prepared for it.
    /// </summary>
    public class Pad
    {
        public string PadIP { get; set; }
        public int Port { get; set; }
        private List<Doc> _docs = new List<Doc>();

        public Pad(string padIP, int port)
        {
            PadIP = padIP;
            Port = port;
        }

        public void AddDoc(long docID, string docPath)
        {
            _docs.RemoveAll(d => d.DocID == docID);
            _docs.Add(new Doc(docID, docPath));
        }

        public Doc GetDocByID(long docID)
        {
            return _docs.Find(d => d.DocID == docID);
        }
    }
}
