using System;
using System.Collections.Generic;
using System.Linq;
using PadConnect;
using Global;
using System.IO;
using System.Net.Sockets;

namespace PadConnectDLL
{
    /// <summary>
    /// Interface for the PadConnect DLL
    /// </summary>
    public class PadConnectDLL
    {
        /// <summary>
        /// The list of the Pads which are connected
        /// </summary>
        private List<Pad> _pads = new List<Pad>();

        /// <summary>
        /// The protocol server
        /// </summary>
        private ProtocolServer protocolServer  = new ProtocolServer();
        /// <summary>
        /// The protocol client
        /// </summary>
        private ProtocolClient protocolClient = new ProtocolClient();
        /// <summary>
        /// The true timeout for connection, 
        /// in milliSec, default is 1 min
        /// </summary>
        public int _ConnectTimeout { get; set; }

        /// <summary>
        /// The true timeout for sending, 
        /// in milliSec, default is 1 min
        /// </summary>
        public int _SendTimeout { get; set; }

        /// <summary>
        /// The true timeout for receieving, 
        /// in milliSec, default is 1 min
        /// </summary>
        public int _ReceiveTimout { get; set; }

        /// <summary>
        /// An ordered list of the docs received from the Pad
        /// </summary>
        public List<Doc> receivedDocs = new List<Doc>();

        /// <summary>
        /// The event to be raised when a doc is received
        /// </summary>
        public event Global.ProtocolServer.docReceivedHandler OnDocReceived;
        /// <summary>
        /// The event to be raised when a request for a signed doc is received
        /// </summary>
        public event Global.ProtocolServer.getSignedDocHandler OnGetSignedDoc;
        /// <summary>
        /// The event to be raised when a request for a doc state is received.
        /// </summary>
        public event Global.ProtocolServer.getStateHandler OnGetState;
        /// <summary>
        /// The event to be raised when a request for a free file is received.
        /// </summary>
        public event Global.ProtocolServer.freeFileHandler OnFreeFile;
        /// <summary>
        /// The event to be raised when a request for cancel a doc is received
        /// </summary>
        public event Global.ProtocolServer.cancelFileHandler OnCancelFile;
        /// <summary>
        /// The event to be raised when a request for a start receive a file is received
        /// </summary>
        public event Global.ProtocolServer.startReceiveHandler OnStartReceive;

        public PadConnectDLL()
        {
            this._ConnectTimeout = 60000;
            this._SendTimeout = 60000;
            this._ReceiveTimout = 60000;
        }

        /// <summary>
        /// Starts the Protocol server and prepares it to attach the relevant events 
        /// </summary>
        /// <param name="port">The port on which the client is connecting</param>
        /// <param name="validAddress">The valid Pad IP address that is permitted to connect. If an invalid string is passed,
        /// any Pad address will be valid</param>
        /// <returns>True in case of a successful operation, otherwise False</returns>
        public bool StartServer(int port, string validAddress = "")
        {
            protocolServer.DocReceived += new ProtocolServer.docReceivedHandler(protocolServer_DocReceived);
            protocolServer.GetSignedDoc += new ProtocolServer.getSignedDocHandler(protocolServer_GetSignedDoc);
            protocolServer.GetState += new ProtocolServer.getStateHandler(protocolServer_GetState);
            protocolServer.FreeFile += new ProtocolServer.freeFileHandler(protocolServer_FreeFile);
            protocolServer.CancelFile += new ProtocolServer.cancelFileHandler(protocolServer_CancelFile);
            protocolServer.StartReceive += new ProtocolServer.startReceiveHandler(protocolServer_StartReceive);
            protocolServer.StartServer(port, validAddress);
            return true;
        }

        /// <summary>
        /// Handles the FreeFile event of the protocol server.
        /// </summary>
        /// <param name="docID">The doc ID.</param>
        void protocolServer_FreeFile(long docID)
        {
            //raise the DLL's event
            if (OnFreeFile != null)
            {
                OnFreeFile(docID);
            }
        }

        /// <summary>
        /// Handles the GetState event of the protocol server.
        /// </summary>
        /// <param name="docID">The doc ID.</param>
        /// <param name="sock">The sock.</param>
        void protocolServer_GetState(long docID, Socket sock)
        {
            //raise the DLL's event
            if (OnGetState != null)
            {
                OnGetState(docID, sock);
            }
        }

        /// <summary>
        /// Handles the CancelFile event of the protocol server.
        /// </summary>
        /// <param name="docID">The doc ID.</param>
        void protocolServer_CancelFile(long docID)
        {
            //raise the DLL's event
            if (OnCancelFile != null)
            {
                OnCancelFile(docID);
            }
        }
        
        /// <summary>
        /// Handles the GetSignedDoc event of the protocol server.
        /// </summary>
        /// <param name="docID">The ID of the doc.</param>
        /// <param name="sock">The communication socket.</param>
        void protocolServer_GetSignedDoc(long docID, Socket sock)
        {
            //raise the DLL's event
            if (OnGetSignedDoc != null)
            {
                OnGetSignedDoc(docID, sock);
            }
        }

        /// <summary>
        /// Handles the DocReceived event of the protocol server.
        /// </summary>
        /// <param name="receivedDoc">The received doc.</param>
        void protocolServer_DocReceived(Doc receivedDoc, Socket sock)
        {
            //raise the DLL's event
            if (OnDocReceived != null)
            {
                OnDocReceived(receivedDoc, sock);
            }
        }

        /// <summary>
        /// Handles the StartReceive event of the protocol server.
        /// </summary>
        /// <param name="receivedDoc">The received doc.</param>
         void protocolServer_StartReceive(Doc receivedDoc)
         {
             //raise the DLL's event
             if (OnStartReceive != null)
             {
                 OnStartReceive(receivedDoc);
             }
         }

        /// <summary>
        /// Adds the specified Pad to the list
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <returns>True in case of a successful operation, otherwise False</returns>
        public bool AddPad(string padIP, int port)
        {
            //create a new Pad and add it to the list
            Pad newPad = new Pad(padIP, port);
            _pads.Add(newPad);
            return true;
        }

        /// <summary>
        /// Gets the pad by its address
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <returns>The relevant Pad, a newly added one if not found</returns>
        public Pad GetPadByAddress(string padIP, int port)
        {
            //search for the required Pad by its IP address and port
            foreach (Pad aPad in _pads)
                if (aPad.PadIP == padIP && aPad.Port == port)
                    return aPad;
            //if wasn't found... try to add it
            Pad newPad = new Pad(padIP, port);
            _pads.Add(newPad);
            return newPad;
        }

        /// <summary>
        /// Prepares the file to be sent to the Pad - adds the file ID and path to that file to the Pad's list
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <param name="docID">The document id.</param>
        /// <param name="docPath">The document path.</param>
        /// <returns>True in case of a successful operation, otherwise False</returns>
        /// <exception cref="System.Exception">Pad with the specified address not found, and trying to add it to the system failed</exception>
        public bool InitFile(string padIP, int port, long docID, string docPath )
        {
            Pad aPad = GetPadByAddress(padIP, port);
            if (aPad == null)
            {
                if (!AddPad(padIP,port))
                    throw new Exception("Pad with the specified address not found, and trying to add it to the system failed");
            }

            aPad.AddDoc(docID, docPath);

            return true;
        }

        /// <summary>
        /// Adds a signature rectangle to a specific file with an methodical number.
        /// The signature is added to this doc with the specified indices.
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <param name="docID">The document id.</param>
        /// <param name="page">The page number.</param>
        /// <param name="left">The left boundry of the signature.</param>
        /// <param name="top">The top boundry of the signature image</param>
        /// <param name="width">The width of the signature image.</param>
        /// <param name="height">The height of the signature image.</param>
        /// <param name="mandatory">Designates whether this field is mandatory or not</param>
        /// <returns>True in case of a successful operation</returns>
        /// <exception cref="System.Exception">
        /// The Pad with specific Address not found
        /// or
        /// The specific Document not found
        /// </exception>
        public bool AddSignature(string padIP, int port, long docID, int page, int left, int top, int width, int height, bool mandatory)
        {
            Pad aPad = GetPadByAddress(padIP, port);
            if (aPad == null)
            {
                throw new Exception("The Pad with specific Address not found");
            }

            Doc aDoc = aPad.GetDocByID(docID);
            if (aDoc == null)
            {
                throw new Exception("The specific Document not found");
            }
            aDoc.AddSignature(left, top, width, height, page, mandatory);
            return true;
        } 

        /// <summary>
        /// Sends the specified file to the Pad and request for signature from the user
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <param name="docID">The document id.</param>
        /// <exception cref="System.Exception">
        /// The Pad with specific Address not found
        /// or
        /// The specific Document not found
        /// </exception>
        public void SendFile(string padIP, int port, long docID)
        {
            Pad aPad = GetPadByAddress(padIP, port);
            if (aPad == null)
            {
                throw new Exception("The Pad with specific Address not found");
            }

            Doc aDoc = aPad.GetDocByID(docID);
            if (aDoc == null)
            {
                throw new Exception("The specific Document not found");
            }

            Message msg = new SendFileMessage(padIP, port, docID, aDoc);
            PadConnect.CGlobal.Write2Log("PadConnectDll::SendFile " + docID);
            ProtocolClient protocolClient = new ProtocolClient();
            protocolClient.InitTimeouts(this._ConnectTimeout, this._SendTimeout, this._ReceiveTimout);
            protocolClient.SendFile(msg);
        }

        /// <summary>
        /// Gets the requested document state.
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <param name="docID">ID of the document.</param>
        /// <returns>The state in case of a successful operation, otherwise -1</returns>
        /// <exception cref="System.Exception">The Pad with specific Address not found</exception>
        public int GetState(string padIP, int port, long docID)
        {
            Pad aPad = GetPadByAddress(padIP, port);
            if (aPad == null)
            {
                throw new Exception("The Pad with specific Address not found");
            }

            Message msg = new GetStateMessage(padIP, port, docID);
            PadConnect.CGlobal.Write2Log("PadConnectDll::GetState " + docID);
            ProtocolClient protocolClient = new ProtocolClient();
            protocolClient.InitTimeouts(this._ConnectTimeout, this._SendTimeout, this._ReceiveTimout);

            // request the state of the document
            GetStateAnswer cmd = (GetStateAnswer)protocolClient.SendAndReceive(msg);
            if (cmd == null)
                return -1;

            // returns the state of the document
            return cmd.State;
        }

        /// <summary>
        /// Gets the requested signed document.
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <param name="docID">ID of the document.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="MetadataFilePath">The MetaData File path.</param>
        /// <returns>The Document size in case of a successful operation, otherwise -1</returns>
        /// <exception cref="System.Exception">The Pad with specific Address not found</exception>
        public Int64 GetSignedFile(string padIP, int port, long docID, string filePath, string MetadataFilePath)
        {
            Pad aPad = GetPadByAddress(padIP, port);
            if (aPad == null)
            {
                throw new Exception("The Pad with specific Address not found");
            }

            Message msg = new GetFileMessage(padIP, port, docID, filePath, MetadataFilePath);
            ProtocolClient protocolClient = new ProtocolClient();
            protocolClient.InitTimeouts(this._ConnectTimeout, this._SendTimeout, this._ReceiveTimout);

            // request to get the signed file
            GetFileAnswer cmd = (GetFileAnswer)protocolClient.SendAndReceive(msg);
            if (cmd == null)
                return -1;

            // build the singed file from the bytes that we got from the receive
            PadConnect.CGlobal.ByteArrayToFile(filePath, cmd.fileArray);
            if ( cmd.metaFileSize > 0 )
                PadConnect.CGlobal.ByteArrayToFile(MetadataFilePath, cmd.metaFileArray);
            return cmd.fileSize;
        }

        /// <summary>
        /// Frees the file.
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <param name="docID">ID of the document.</param>
        /// <returns>True in case of a successful operation, otherwise False</returns>
        /// <exception cref="System.Exception">
        /// The Pad with specific Address not found
        /// or
        /// The specific Document not found
        /// </exception>
        public bool FreeFile(string padIP, int port, long docID)
        {
            Pad aPad = GetPadByAddress(padIP, port);
            if (aPad == null)
            {
                throw new Exception("The Pad with specific Address not found");
            }

            Doc aDoc = aPad.GetDocByID(docID);
            if (aDoc == null)
            {
                throw new Exception("The specific Document not found");
            }

            Message msg = new FreeFileMessage(padIP, port, docID);
            ProtocolClient protocolClient = new ProtocolClient();
            protocolClient.InitTimeouts(this._ConnectTimeout, this._SendTimeout, this._ReceiveTimout);
            protocolClient.SendFile(msg);
            return true;
        }

        /// <summary>
        /// Cancel's a file.
        /// </summary>
        /// <param name="padIP">The Pad's IP address</param>
        /// <param name="port">The Pad's port</param>
        /// <param name="docID">ID of the document.</param>
        /// <returns>True in case of a successful operation</returns>
        /// <exception cref="System.Exception">
        /// The Pad with specific Address not found
        /// or
        /// The specific Document not found
        /// </exception>
        public bool CancelFile(string padIP, int port, long docID)
        {
            Pad aPad = GetPadByAddress(padIP, port);
            if (aPad == null)
            {
                throw new Exception("The Pad with specific Address not found");
            }

            Doc aDoc = aPad.GetDocByID(docID);
            if (aDoc == null)
            {
                throw new Exception("The specific Document not found");
            }

            Message msg = new CancelMessage(padIP, port, docID);
            protocolClient.InitTimeouts(this._ConnectTimeout, this._SendTimeout, this._ReceiveTimout);
            protocolClient.SendMsg(msg);
            return true;
        }
    
        /// <summary>
        /// Gets the doc by its ID
        /// </summary>
        /// <param name="docID">The signed doc ID.</param>
        /// <returns>The received doc, null if wasn't found.</returns>
        public Doc GetReceivedDocByID( long docID)
        {
            foreach (Doc aDoc in receivedDocs)
            {
                if (aDoc.DocID == docID)
                    return aDoc;
            }
            return null;
        }

        /// <summary>
        /// Sends the signed doc to a Pad as a response for a request
        /// </summary>
        /// <param name="signedDoc">The signed doc.</param>
        /// <param name="sock">The communication socket.</param>
        public void SendSignedDoc(Doc signedDoc, Socket sock)
        {
            //response for a request 
            protocolServer.SendReceivedFile(signedDoc.DocPath, "", sock);
        }

        /// <summary>
        /// Sends the signed doc by path to a Pad as a response for a request
        /// </summary>
        /// <param name="DocPath">The signed doc path.</param>
        /// <param name="sock">The communication socket.</param>
        public void SendSignedDocByPath(string DocPath, Socket sock)
        {
            //response for a request 
            protocolServer.SendReceivedFile(DocPath, "", sock);
        }

        /// <summary>
        /// Sends the state of the doc to the ecom as a response for a request
        /// </summary>
        /// <param name="docState">The doc state</param>
        /// <param name="sock">The communication socket.</param>
        public void SendState(int docState, Socket sock)
        {
            //send state as a response for a request 
            protocolServer.SendState(docState, sock);
        }
    }
}
