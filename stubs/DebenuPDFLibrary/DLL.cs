// Stand-in for the half of the PDF library wrapper's DLL class that loads the native library and
// makes its instances (the other half is 002_PadConnect/src/DebenuPDFLibraryDLL1016/DLL.cs).
// Nothing native is loaded here: an instance is a work folder for the files that PDFLibrary hands
// to pdftoppm and lp; every instance is released (its folder removed) at shutdown.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DebenuPDFLibraryDLL1016
{
    internal partial class DLL
    {
        private static int lastInstanceID;

        public DLL(string dllFileName)
        {
            shutDownList = new List<int>();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => ShutDown();
        }

        public int CreateLibrary()
        {
            int instanceID = Interlocked.Increment(ref lastInstanceID);
            Directory.CreateDirectory(WorkFolder(instanceID));
            RegisterForShutdown(instanceID);
            return instanceID;
        }

        public string WorkFolder(int instanceID)
        {
            return Path.Combine(Path.GetTempPath(), "pdflibrary-" + Process.GetCurrentProcess().Id + "-" + instanceID);
        }

        public void ReleaseLibrary(int instanceID)
        {
            if (Directory.Exists(WorkFolder(instanceID)))
                Directory.Delete(WorkFolder(instanceID), true);
            shutDownList.Remove(instanceID);
        }

        private void ShutDown()
        {
            foreach (int instanceID in shutDownList.ToArray())
                ReleaseLibrary(instanceID);
        }
    }
}
