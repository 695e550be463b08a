using System;
using System.Collections.Generic;

namespace PadConnect
{
    public enum MessageType
    {
        Invalid,
        SendFile,
        GetState,
        GetFile,
        FreeFile,
        CancelFile
    }

    /// <summary>
    /// The head of every message: what is asked and for which document.
    /// </summary>
    [Serializable]
    public class HeaderData
    {
        public MessageType MsgType { get; set; }
        public long DocID { get; set; }
    }

    [Serializable]
    public class FileNameData
    {
        public string FileName { get; set; }
        public int FileNameLen { get; set; }

        public FileNameData(string fileName, int fileNameLen)
        {
            FileName = fileName;
            FileNameLen = fileNameLen;
        }
    }

    /// <summary>
    /// What precedes the file's bytes in a SendFile message.
    /// </summary>
    [Serializable]
    public class FileMetaData
    {
        public string FileName { get; set; }
        public int FileSize { get; set; }
        public int FileNameLen { get; set; }
        public List<Sign> Signs { get; set; }
    }

    [Serializable]
    public class FileData
    {
        public string Data { get; set; }
    }
}
