using System;
using System.IO;
using System.Threading;

namespace PadConnectExample
{
    /// <summary>
    /// Sends a PDF with one signature box to a signing station, waits until it is signed,
    /// fetches the signed file and frees the document on the station.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: PadConnectExample.exe <station host> <port> <file.pdf>");
                return 1;
            }
            string host = args[0];
            int port = Convert.ToInt32(args[1]);
            string pdfPath = Path.GetFullPath(args[2]);
            long docID = Convert.ToInt64(DateTime.Now.ToString("yyyyMMddHHmmssf"));

            PadConnectDLL.PadConnectDLL connector = new PadConnectDLL.PadConnectDLL();
            connector.InitFile(host, port, docID, pdfPath);
            connector.AddSignature(host, port, docID, 1, 100, 100, 160, 100, true);
            connector.SendFile(host, port, docID);
            Console.WriteLine("Sent " + pdfPath + " as document " + docID);

            int state;
            while ((state = connector.GetState(host, port, docID)) != 1001)
            {
                Console.WriteLine("State: " + state);
                if (state == -1)
                    return 2;
                Thread.Sleep(2000);
            }

            string signedPath = Path.Combine(Path.GetDirectoryName(pdfPath), Path.GetFileNameWithoutExtension(pdfPath) + "_signed.pdf");
            long size = connector.GetSignedFile(host, port, docID, signedPath, signedPath + ".xml");
            Console.WriteLine("Signed file " + signedPath + " (" + size + " bytes)");

            connector.FreeFile(host, port, docID);
            Console.WriteLine("Freed document " + docID);
            return 0;
        }
    }
}
