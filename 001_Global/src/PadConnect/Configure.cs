/*
 * Exposes each setting of one INI file as a typed property, all under the section "Common". The
 * constructor only records the file path, and nothing is loaded or cached. Each getter calls
 * INIUtility.INIRead with the path, the section, a key and a literal, and each setter calls
 * INIUtility.INIWrite straight away. Integer properties pass the text they read through
 * Convert.ToInt32 and write back value.ToString(), while string properties pass text through
 * unchanged. Because the state lives only in the file, two instances that point at the same path
 * see each other's writes on their next read.
 */
namespace PadConnect
{
    using System;
    public class Configure
    {
        /// <summary>
        /// Public and settable, so assigning a new path after construction sends every later read
        /// and write to the other file; no property keeps values from the earlier path.
        /// </summary>
        public string _INIPath { get; set; }
        /// <summary>
        /// Stores the path without checking it, so a null or wrong path only surfaces when a
        /// property is first read or written.
        /// </summary>
        public Configure(string iniPath)
        {
            this._INIPath = iniPath;
        }
        /// <summary>
        /// Integer pattern used throughout: the text returned by INIRead goes to Convert.ToInt32,
        /// so a stored "1" gives 1. Text such as "yes" throws FormatException, and "99999999999"
        /// throws OverflowException. Either error repeats on every read until the entry in the file
        /// is changed.
        /// </summary>
        public int _SendEmail
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Send Email","0"));}
            // The setter writes the decimal text at once, so assigning 1 stores "1". The getter
            // and setter must use the identical key string, or a value written here would never be
            // read back.
            set{INIUtility.INIWrite(_INIPath,"Common","Send Email",value.ToString());}
        }
        public int _EMPort
        {
            // Reads "Email Port" with "587" as the literal handed to INIRead. The result is an
            // int, so a stored "587" becomes 587, while a stored empty or non-numeric entry throws
            // instead of giving a port.
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Email Port","587"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Email Port",value.ToString());}
        }
        public string _EMHost
        {
            // String pattern: the getter returns whatever INIRead gives back, adding no parsing or
            // trimming of its own, and the setter writes the given string as it is.
            get{return INIUtility.INIRead(_INIPath,"Common","Email Host","smtp.gmail.com");}
            set{INIUtility.INIWrite(_INIPath,"Common","Email Host",value);}
        }
        public string _EMUser
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Email User","");}
            set{INIUtility.INIWrite(_INIPath,"Common","Email User",value);}
        }
        public int _EMSsl
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Email SSL","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Email SSL",value.ToString());}
        }
        public int _EMType
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Email Type","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Email Type",value.ToString());}
        }
        public int _EMHtmlBody
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","HTML Body","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","HTML Body",value.ToString());}
        }
        public string _EMHtmlPath
        {
            get{return INIUtility.INIRead(_INIPath,"Common","HTML File Path","");}
            set{INIUtility.INIWrite(_INIPath,"Common","HTML File Path",value);}
        }
        public int _Pressed
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Pressed","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Pressed",value.ToString());}
        }
        public string _EMPassword
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Email Password","");}
            set{INIUtility.INIWrite(_INIPath,"Common","Email Password",value);}
        }
        public string _EMFrom
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Email From","");}
            set{INIUtility.INIWrite(_INIPath,"Common","Email From",value);}
        }
        public string _EMBody
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Email Body","");}
            set{INIUtility.INIWrite(_INIPath,"Common","Email Body",value);}
        }
        public string _EMSubject
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Email Subject","");}
            set{INIUtility.INIWrite(_INIPath,"Common","Email Subject",value);}
        }
        /// <summary>
        /// _Lifo and _Fifo are separate keys, read with the literals "1" and "0". Writing one
        /// leaves the other untouched, so a caller that wants them to be opposites must set both.
        /// </summary>
        public int _Lifo
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Lifo","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Lifo",value.ToString());}
        }
        public int _Fifo
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Fifo","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Fifo",value.ToString());}
        }
        public int _TcpIpSystem
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","TcpIpSystem","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","TcpIpSystem",value.ToString());}
        }
        public int _WatcherSystem
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","WatcherSystem","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","WatcherSystem",value.ToString());}
        }
        /// <summary>
        /// The DefTop, DefLeft, DefWidth and DefHeight getters pass "100", "100", "160" and "100".
        /// Each is read on its own, so building one rectangle from them costs four file reads.
        /// </summary>
        public int _DefTop
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DefTop","100"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DefTop",value.ToString());}
        }
        public int _DefLeft
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DefLeft","100"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DefLeft",value.ToString());}
        }
        public int _DefWidth
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DefWidth","160"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DefWidth",value.ToString());}
        }
        public int _DefHeight
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DefHeight","100"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DefHeight",value.ToString());}
        }
        public int _DefIsPage
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DefIsPage","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DefIsPage",value.ToString());}
        }
        public int _DefPage
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DefPage","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DefPage",value.ToString());}
        }
        public int _DefAllPage
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DefAllPage","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DefAllPage",value.ToString());}
        }
        public int _PSFolder
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","PSFolder","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","PSFolder",value.ToString());}
        }
        public int _DefLastPage
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DefLastPage","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DefLastPage",value.ToString());}
        }
        public string _In
        {
            get{return INIUtility.INIRead(_INIPath,"Common","In","c:\\tordalor\\PadConnect\\in");}
            set{INIUtility.INIWrite(_INIPath,"Common","In",value);}
        }
        /// <summary>
        /// _Out's literal "\\out" is returned as a bare string. Nothing in this class joins it with
        /// _In or any other folder, so callers decide how it is resolved.
        /// </summary>
        public string _Out
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Out","\\out");}
            set{INIUtility.INIWrite(_INIPath,"Common","Out",value);}
        }
        public int _Prompt
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Prompt","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Prompt",value.ToString());}
        }
        public string _SignColor
        {
            get{return INIUtility.INIRead(_INIPath,"Common","SignColor","Blue");}
            set{INIUtility.INIWrite(_INIPath,"Common","SignColor",value);}
        }
        public int _SignTimeout
        {
            // Parsed as an int with the literal "30"; no unit, lower bound or upper bound is
            // applied here, so zero or a negative stored value comes back unchanged.
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","SignTimeout","30"));}
            set{INIUtility.INIWrite(_INIPath,"Common","SignTimeout",value.ToString());}
        }
        public int _WriteToLog
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","WriteToLog","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","WriteToLog",value.ToString());}
        }
        /// <summary>
        /// The property is named _OnTop but reads and writes the key "AlwaysOnTop". The key string,
        /// not the property name, is what appears in the file, so renaming the property does not
        /// affect stored data.
        /// </summary>
        public int _OnTop
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","AlwaysOnTop","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","AlwaysOnTop",value.ToString());}
        }
        public string _WindowState
        {
            get{return INIUtility.INIRead(_INIPath,"Common","WindowState","Max");}
            set{INIUtility.INIWrite(_INIPath,"Common","WindowState",value);}
        }
        public int _Force
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Force","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Force",value.ToString());}
        }
        public int _AutoStart
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","AutoStart","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","AutoStart",value.ToString());}
        }
        /// <summary>
        /// This and the Cur* geometry properties are plain integers. Every assignment writes to the
        /// file immediately, so saving left, top, width and height together means four separate
        /// writes.
        /// </summary>
        public int _CurDocSplitterWidth
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","CurDocSplitterWidth","500"));}
            set{INIUtility.INIWrite(_INIPath,"Common","CurDocSplitterWidth",value.ToString());}
        }
        public int _CurLeft
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","CurLeft","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","CurLeft",value.ToString());}
        }
        public int _CurTop
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","CurTop","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","CurTop",value.ToString());}
        }
        public int _CurWidth
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","CurWidth","640"));}
            set{INIUtility.INIWrite(_INIPath,"Common","CurWidth",value.ToString());}
        }
        public int _CurHeight
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","CurHeight","480"));}
            set{INIUtility.INIWrite(_INIPath,"Common","CurHeight",value.ToString());}
        }
        public int _StartZoom
        {
            // Reads "StartZoom" with the literal "100" and returns the parsed int with no range
            // check, so a stored "0" or "5000" is passed on as is.
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","StartZoom","100"));}
            set{INIUtility.INIWrite(_INIPath,"Common","StartZoom",value.ToString());}
        }
        public string _Pass
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Pass","tordalor");}
            set{INIUtility.INIWrite(_INIPath,"Common","Pass",value);}
        }
        public string _PadType
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Pad Type","Wacom STU");}
            set{INIUtility.INIWrite(_INIPath,"Common","Pad Type",value);}
        }
        /// <summary>
        /// Returns an int parsed from the "Port" key with the literal "9050". The range is not
        /// checked here, so a stored 70000 is returned even though it is above 65535.
        /// </summary>
        public int _Port
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Port","9050"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Port",value.ToString());}
        }
        public string _Printer
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Printer","");}
            set{INIUtility.INIWrite(_INIPath,"Common","Printer",value);}
        }
        public int _Print
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Print","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Print",value.ToString());}
        }
        public int _DynPrint
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","DynPrint","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","DynPrint",value.ToString());}
        }
        public int _AutoPrint
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","AutoPrint","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","AutoPrint",value.ToString());}
        }
        /// <summary>
        /// Keys may be whole sentences with spaces, as here, and the exact text is the lookup key.
        /// Changing the wording in only one accessor, or only in the file, splits the setting into
        /// two unrelated entries.
        /// </summary>
        public int _AllowSpecAddress
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Allow receiving messages from specific address only","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Allow receiving messages from specific address only",value.ToString());}
        }
        public string _IP
        {
            get{return INIUtility.INIRead(_INIPath,"Common","IP","");}
            set{INIUtility.INIWrite(_INIPath,"Common","IP",value);}
        }
        public int _StartManual
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Start Application in manual signature mode","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Start Application in manual signature mode",value.ToString());}
        }
        public int _ShowDoc
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Show the document on the screen during the signature","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Show the document on the screen during the signature",value.ToString());}
        }
        public int _AutoNextSign
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Automatically jump to the next sign","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Automatically jump to the next sign",value.ToString());}
        }
        public int _AutoStop
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Automatic termination after the last signature","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Automatic termination after the last signature",value.ToString());}
        }
        public int _PadScreenOnly
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Sign place on pad screen only","0"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Sign place on pad screen only",value.ToString());}
        }
        public int _OrderByPage
        {
            get{return Convert.ToInt32(INIUtility.INIRead(_INIPath,"Common","Signs order by place on page","1"));}
            set{INIUtility.INIWrite(_INIPath,"Common","Signs order by place on page",value.ToString());}
        }
        /// <summary>
        /// Returns the literal "\\Temp" or the stored text as a string. This class does no path
        /// resolution or existence check, so callers must combine and validate it.
        /// </summary>
        public string _DocFolder
        {
            get{return INIUtility.INIRead(_INIPath,"Common","Received Documents Folder","\\Temp");}
            set{INIUtility.INIWrite(_INIPath,"Common","Received Documents Folder",value);}
        }
        /// <summary>
        /// The three timeout properties are strings, unlike the other numeric settings. The getter
        /// does no parsing, so the caller converts "1000" itself, and a non-numeric entry fails
        /// only at that caller.
        /// </summary>
        public string _ConnectTimeout
        {
            get{return INIUtility.INIRead(_INIPath,"Common","ConnectTimeout","1000");}
            set{INIUtility.INIWrite(_INIPath,"Common","ConnectTimeout",value);}
        }
        public string _SendTimeout
        {
            get{return INIUtility.INIRead(_INIPath,"Common","SendTimeout","1000");}
            set{INIUtility.INIWrite(_INIPath,"Common","SendTimeout",value);}
        }
        public string _ReceiveTimeout
        {
            get{return INIUtility.INIRead(_INIPath,"Common","ReceiveTimeout","1000");}
            set{INIUtility.INIWrite(_INIPath,"Common","ReceiveTimeout",value);}
        }
        /// <summary>
        /// Like every accessor here, this one keeps no value in memory. Reading it twice performs
        /// two file reads, and a value edited in the file between those reads is picked up at once.
        /// </summary>
        public string _LicenseEmail
        {
            get{return INIUtility.INIRead(_INIPath,"Common","License Email","");}
            set{INIUtility.INIWrite(_INIPath,"Common","License Email",value);}
        }
    }
}
