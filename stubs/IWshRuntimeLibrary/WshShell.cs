// Stands in for Windows Script Host's shortcut object (COM library IWshRuntimeLibrary: WshShell,
// WshShellClass, IWshShortcut). Save writes the shortcut file at the path given as a plain desktop
// entry naming its target, instead of a Windows .lnk.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    public class WshShellClass : WshShell
    {
    }

    class WshShortcut : IWshShortcut
    {
        readonly string fullName;

        public WshShortcut(string pathLink)
        {
            fullName = pathLink;
        }

        public string TargetPath { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            File.WriteAllText(fullName, "[Desktop Entry]\nType=Application\nName=" + Description
                + "\nExec=\"" + TargetPath + "\"\n");
        }
    }
}
