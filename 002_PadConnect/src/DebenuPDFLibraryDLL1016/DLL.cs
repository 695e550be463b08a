/*
 * Appends each registered integer instance ID to a list field of this partial class.
 */
using System.Collections.Generic;
using System.Security.AccessControl;

namespace DebenuPDFLibraryDLL1016
{
    internal partial class DLL
    {
        private List<int> shutDownList;

        public void RegisterForShutdown(int instanceID)
        {
            // Duplicates are kept, so registering one ID twice stores it twice.
            shutDownList.Add(instanceID);
        }
    }
}
