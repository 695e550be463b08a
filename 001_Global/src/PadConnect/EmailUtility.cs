// SKELETON: replaced by the station gaps issue.
namespace PadConnect
{
    public class EmailUtility
    {
        public static bool SendEmail(ref string sError, string sDocPath, string sEmailTo) { throw new System.NotImplementedException(); }
        public static bool SendLicense(string sContent, string sName, string sCompany) { throw new System.NotImplementedException(); }
    }
}
