/*
 * Builds the byte requests sent to a device, with one Message subclass per request kind. Each
 * constructor stores the target address, port and document ID, then stamps the shared HeaderData
 * with its MessageType and the same document ID. The parameterless GetStateMessage constructor is
 * the one path that leaves these unset. Serialize always starts with the header converted by
 * CGlobal.ObjectToByteArray and appends any kind-specific payload after it. Only the state request
 * has a Deserialize that returns a value; the others return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PadConnect;

namespace Global
{
    public abstract class Message
    {
        public int Port { get; set; }
        public string PadIP { get; set; }
        public long DocID { get; set; }
        /// <summary>
        /// Created with each message so every subclass constructor can write MsgType and DocID into
        /// it before Serialize reads it.
        /// </summary>
        public HeaderData headerData = new HeaderData();

        public Message()
        {
        }

        public Message(string padIP, int port, long docID)
        {
            this.PadIP = padIP;
            this.Port = port;
            this.DocID = docID;
        }

        /// <summary>
        /// Serializes a specific Message object to get the byte[]
        /// </summary>
        /// <returns></returns>
        public abstract byte[] Serialize();

        /// <summary>
        /// Deserializes a specifc Message object from a byte[] 
        /// subclasses need to know how the byte[] looks like to create the correct Message object
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public abstract object Deserialize(byte[] buffer);
    }

    public class GetStateMessage : Message
    {

        /// <summary>
        /// Leaves the header's MsgType and DocID at their defaults; only the three-argument
        /// constructor sets them.
        /// </summary>
        public GetStateMessage()
        {
        }

        public GetStateMessage(string padIP, int port, long docID)
            :
            base(padIP, port, docID)
        {
            this.headerData.MsgType = MessageType.GetState;
            this.headerData.DocID = docID;
        }

        public override byte[] Serialize()
        {
            byte[] headerSer = CGlobal.ObjectToByteArray(this.headerData);

            return headerSer;
        }

        public override object Deserialize(byte[] buffer)
        {
            // Decodes only the first four bytes as UTF-8 text; a shorter buffer makes GetString
            // throw.
            string msg = Encoding.UTF8.GetString(buffer, 0, 4);
            return msg;
        }
    }

    public class FreeFileMessage : Message
    {
        public FreeFileMessage(string padIP, int port, long docID)
            :
            base(padIP, port, docID)
        {
            this.headerData.MsgType = MessageType.FreeFile;
            this.headerData.DocID = docID;
        }

        public override byte[] Serialize()
        {
            byte[] headerSer = CGlobal.ObjectToByteArray(this.headerData);

            return headerSer;
        }

        public override object Deserialize(byte[] buffer)
        {
            return null;
        }
    }

    public class CancelMessage : Message
    {
        public CancelMessage(string padIP, int port, long docID)
            :
            base(padIP, port, docID)
        {
            this.headerData.MsgType = MessageType.CancelFile;
            this.headerData.DocID = docID;
        }

        public override byte[] Serialize()
        {
            byte[] headerSer = CGlobal.ObjectToByteArray(this.headerData);

            return headerSer;
        }

        public override object Deserialize(byte[] buffer)
        {
            return null;
        }
    }

    public class GetFileMessage : Message         
    {
        public FileNameData fileNameData;
        public FileNameData metaFileNameData;

        public GetFileMessage(string padIP, int port, long docID, string fPath, string mPath)
            :
            base(padIP, port, docID)
        {
            this.headerData.MsgType = MessageType.GetFile;
            this.headerData.DocID = docID;
            // Each name block records the path together with its character count, so a null path
            // throws here rather than at send time.
            this.fileNameData = new FileNameData(fPath, fPath.Length);
            this.metaFileNameData = new FileNameData(mPath, mPath.Length);
        }

        /// <summary>
        /// Lays out the header, the file name block and the meta file name block back to back, with
        /// no length prefixes between them. With a 120-byte header and an 80-byte file name block,
        /// the meta block starts at offset 200.
        /// </summary>
        public override byte[] Serialize()
        {
            byte[] headerSer = CGlobal.ObjectToByteArray(this.headerData);
            byte[] fileNameSer = CGlobal.ObjectToByteArray(this.fileNameData);
            byte[] metaFileNameSer = CGlobal.ObjectToByteArray(this.metaFileNameData);

            byte[] temp = new byte[headerSer.Length + fileNameSer.Length + metaFileNameSer.Length];

            headerSer.CopyTo(temp, 0);
            fileNameSer.CopyTo(temp, headerSer.Length);
            metaFileNameSer.CopyTo(temp, fileNameSer.Length + headerSer.Length);
            return temp;
        }

        public override object Deserialize(byte[] buffer)
        {
            return null;
        }
    }

    public class SendFileMessage : Message
    {
        public Doc doc;
        public FileData fileData = new FileData();

        public SendFileMessage(string padIP, int port, long docID, Doc d)
            :
            base(padIP, port, docID)
        {
            this.headerData.MsgType = MessageType.SendFile;
            this.headerData.DocID = docID;
            this.doc = d;
        }

        /// <summary>
        /// Serialize all Message objects to prepare to send over network.
        /// </summary>
        /// <returns></returns>
        public override byte[] Serialize()
        {
            // The metadata holds the file's name, the name's length in characters, its size in
            // bytes and the document's sign areas. All of it is read from disk when Serialize
            // runs, so the file at DocPath must exist at that moment.
            FileMetaData fileMetaData = new FileMetaData();
            fileMetaData.FileName = System.IO.Path.GetFileName(doc.DocPath);
            System.IO.FileInfo fi = new System.IO.FileInfo(doc.DocPath);
            // Convert.ToInt32 throws OverflowException for files larger than int.MaxValue bytes.
            fileMetaData.FileSize = Convert.ToInt32(fi.Length);
            fileMetaData.FileNameLen = System.IO.Path.GetFileName(doc.DocPath).Length;

            fileMetaData.Signs = doc.Signs;

            FileData fileData = new FileData();
            fileData.Data = System.IO.File.ReadAllText(doc.DocPath);

            byte[] fileMetaSer = CGlobal.ObjectToByteArray(fileMetaData);
            // The raw file bytes, read straight from disk, form the payload.
            byte[] fileSer = System.IO.File.ReadAllBytes(doc.DocPath);

            byte[] headerSer = CGlobal.ObjectToByteArray(this.headerData);
            // The final layout is header, then metadata, then file bytes. For a 100-byte header,
            // 300 bytes of metadata and a 5000-byte file, the buffer is 5400 bytes, with the
            // metadata at offset 100 and the file at offset 400.
            byte[] temp = new byte[headerSer.Length + fileMetaSer.Length + fileSer.Length];
            headerSer.CopyTo(temp, 0);
            fileMetaSer.CopyTo(temp, headerSer.Length);
            fileSer.CopyTo(temp, fileMetaSer.Length + headerSer.Length);

            return temp;
        }

        /// <summary>
        /// Deserialize SendFileMessages
        /// Not implemented, as SendFileMessage shold only be used host side.
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public override object Deserialize(byte[] buffer)
        {
            return null;
        }
    }
}
