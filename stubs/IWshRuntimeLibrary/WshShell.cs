// SKELETON: replaced by the station gaps issue.
namespace IWshRuntimeLibrary
{
    public interface IWshShortcut { string TargetPath { get; set; } string Description { get; set; } void Save(); }
    public class WshShell { public object CreateShortcut(string pathLink) { throw new System.NotImplementedException(); } }
    public class WshShellClass : WshShell { }
}
