/*
 * Turns reply byte buffers into typed answer objects. Each subclass of Answer pairs a Deserialize
 * that reads its fields from the buffer with a GetSize that reports how many bytes the caller
 * should expect. Replies with no payload leave Deserialize empty and report a size of zero. The
 * state and file replies read 32-bit integers with BitConverter in the machine's byte order.
 */
using System;

namespace Global
{
    [Serializable]
    public abstract class Answer
    {
        /// <summary>
        /// Fills this answer's properties from a reply buffer whose layout each subclass defines.
        /// </summary>
        public abstract void Deserialize(byte[] buffer);
        public abstract long GetSize();
    }

    public class GetStateAnswer : Answer
    {
        public GetStateAnswer()
        {
        }

        public int State { get; set; }

        public override void Deserialize(byte[] buffer)
        {
            // Reads the first four bytes as the state; a buffer shorter than four bytes makes
            // BitConverter throw.
            State = BitConverter.ToInt32(buffer, 0);
        }

        public override long GetSize()
        {
            return sizeof(int);
        }
    }

    public class FreeFileAnswer : Answer
    {
        public FreeFileAnswer()
        {
        }

        public override void Deserialize(byte[] buffer)
        {
        }

        public override long GetSize()
        {
            return 0;
        }
    }

    public class CancelFileAnswer : Answer
    {
        public CancelFileAnswer()
        {
        }

        public override void Deserialize(byte[] buffer)
        {
        }

        public override long GetSize()
        {
            return 0;
        }
    }

    [Serializable]
    public class GetFileAnswer : Answer
    {
        public byte[] fileArray { get; set; }
        public byte[] metaFileArray { get; set; }
        public int fileSize { get; set; }
        public int metaFileSize { get; set; }
        
        public GetFileAnswer()
        {
            this.fileSize = 0;
            this.metaFileSize = 0;
        }

        /// <summary>
        /// Expects the layout file length, file bytes, meta length, meta bytes, with both lengths
        /// as 32-bit integers. For a file length of 10, the file bytes occupy offsets 4 to 13, the
        /// meta length sits at 14 and the meta bytes start at 18.
        /// </summary>
        public override void Deserialize(byte[] buffer)
        {
            fileSize = BitConverter.ToInt32(buffer, 0);
            fileArray = new byte[fileSize];
            Buffer.BlockCopy(buffer, sizeof(int), fileArray, 0, fileSize);
           
            metaFileSize = BitConverter.ToInt32(buffer, (sizeof(int) + fileSize));
            metaFileArray = new byte[metaFileSize];
            Buffer.BlockCopy(buffer, sizeof(int) + fileArray.Length + sizeof(int), metaFileArray, 0, metaFileSize);
        }

        /// <summary>
        /// Reports only the four bytes of the leading length field, not the variable payload that
        /// follows it.
        /// </summary>
        public override long GetSize()
        {
            return sizeof(int);
        }
    }

    public class SendFileAnswer : Answer
    {
        public SendFileAnswer()
        {
        }

        public override void Deserialize(byte[] buffer)
        {
        }

        public override long GetSize()
        {
            return 0;
        }
    }
}
