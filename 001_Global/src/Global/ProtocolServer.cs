using System;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Windows.Forms;
using PadConnect;
using System.Reflection;

namespace Global
{
    public class ProtocolServer
    {
        public delegate void getSignedDocHandler(long docId, Socket sock);
        public event getSignedDocHandler GetSignedDoc;

        public delegate void getStateHandler(long docId, Socket sock);
        public event getStateHandler GetState;

        public delegate void freeFileHandler(long docId);
        public event freeFileHandler FreeFile;

        public delegate void cancelFileHandler(long docId);
        public event cancelFileHandler CancelFile;

        public delegate void docReceivedHandler(Doc receivedDoc, Socket sock);
        public event docReceivedHandler DocReceived;

        public delegate void startReceiveHandler(Doc receivedDoc);
        public event startReceiveHandler StartReceive;

        public void InitTimeouts(int connectTimeout, int sendTimeout, int receiveTimeout)
        {
            if (connectTimeout == 0)
                connectTimeout = 60000;
            if (sendTimeout == 0)
                sendTimeout = 60000;
            if (receiveTimeout == 0)
                receiveTimeout = 60000;
            
            this._ConnectTimeout = connectTimeout;
            this._SendTimeout = sendTimeout;
            this._ReceiveTimeout = receiveTimeout;
        }

        protected virtual void OnCancelFile(long docID)
        {
            if (CancelFile != null)
                CancelFile(docID);
        }

        protected virtual void OnFreeFile(long docID)
        {
            if (FreeFile != null)
                FreeFile(docID);
        }

        protected virtual void OnGetState(long docID, Socket sock)
        {
            if (GetState != null)
                GetState(docID,sock);
        }

        protected virtual void OnDocReceived(Doc receivedDoc, Socket sock)
        {
            if (DocReceived != null)
                DocReceived(receivedDoc, sock);
        }

        protected virtual void OnGetSignedDoc(long docID, Socket sock)
        {
            if (GetSignedDoc != null)
                GetSignedDoc(docID, sock);
        }

        protected virtual void OnStartReceive(Doc receivedDoc)
        {
            if (StartReceive != null)
                StartReceive(receivedDoc);
        }
        
        /////////////////////////////////////////////////////////////
        private string _ValidAddress = "";

        public static string localIPAddress()
        {
            IPHostEntry host;
            string localIP = "";

            host = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress ip in host.AddressList)
            {

                localIP = ip.ToString();
                localIP.Split('.');

                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    // single or multiple network connections
                    break;
                }
                else
                {
                    localIP = null;
                }
            }

            return localIP;
        }

        public bool StartServer(int port, string validAddress = "")
        {
            try
            {
                _ValidAddress = validAddress;
                // create listener
                IPAddress ipAdr = IPAddress.Parse(localIPAddress());
                IPEndPoint ie = new IPEndPoint(ipAdr, port);
                Socket newsocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                newsocket.Bind(ie);
                newsocket.Listen(100);

                //accept incoming connections
                t1 = new Thread(new ParameterizedThreadStart(StartListening));
                t1.Start(newsocket);

                return true;
            }
            catch (Exception ex)
            {
                PadConnect.CGlobal.Write2Log("ProtocolServer::StartServer Error : " + ex.Message);
                return false;
            }
        }
       
        // Thread signal.
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        private ManualResetEvent connectDone = new ManualResetEvent(false);
        private ManualResetEvent sendDone = new ManualResetEvent(false);
        private ManualResetEvent receiveDone = new ManualResetEvent(false);

        Thread t1; 
        int _ConnectTimeout = 60000; // 60 seconds
        int _SendTimeout = 60000; // 60 seconds
        int _ReceiveTimeout = 60000; // 60 seconds
        

        private void StartListening(object obj)
        {
            Socket newsocket = (Socket)obj;

            try
            {
                while (true)
                {
                    receiveDone.Reset();
                    newsocket.BeginAccept(new AsyncCallback(AcceptCallback), newsocket);
                    receiveDone.WaitOne();
                    PadConnect.CGlobal.Write2Log("ProtocolServer::StartListening connected");

                }
            }
            catch (Exception e)
            {
                PadConnect.CGlobal.Write2Log("ProtocolServer::StartListening Error: " + e.Message);
            }
        }

        private void AcceptCallback(IAsyncResult ar)
        {
            try
            {
                // Get all connections
                Socket listener = (Socket)ar.AsyncState;
                Socket handler = listener.EndAccept(ar);
                string cPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\PadConnect.ini";
                PadConnect.Configure _CFG = new PadConnect.Configure(cPath);
                if (_CFG._AllowSpecAddress == 1)
                {

                    IPAddress remoteClient = ((IPEndPoint)handler.RemoteEndPoint).Address;
                    IPAddress validIp = System.Net.Dns.Resolve(_CFG._IP).AddressList[0];
                    if (!remoteClient.Address.Equals(validIp.Address))
                    {
                        handler.Close();
                        receiveDone.Set();
                        return;
                    }
                }

                // Create the state object.
                StateObject state = new StateObject();
                state.workSocket = handler;
                handler.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReadCallback), state);
                receiveDone.Set();
            }
            catch (Exception e)
            {
                PadConnect.CGlobal.Write2Log("ProtocolServer::AcceptCallback Error: " + e.Message);
                receiveDone.Set();
            }
        }

        public void ReadCallback(IAsyncResult ar)
        {
            try
            {
                int headerSize = 0;
                int skip = 0;
                String content = String.Empty;

                // Retrieve the state object and the handler socket
                // from the asynchronous state object.
                StateObject state = (StateObject)ar.AsyncState;
                Socket handler = state.workSocket;
                int bytesRead = handler.EndReceive(ar);

                MessageType msgType = MessageType.Invalid;

                if (bytesRead > 0)
                {
                    if (state.flag == 0)
                    {
                        HeaderData hd = (HeaderData)PadConnect.CGlobal.ByteArrayToObject(state.buffer, 0);
                        headerSize = System.Convert.ToInt32(PadConnect.CGlobal.SizeOf(hd));
                        msgType = hd.MsgType;

                        if (msgType == MessageType.GetState)
                        {
                            PadConnect.CGlobal.Write2Log("ProtocolServer::ReadCallback GetState " + hd.DocID);
                            OnGetState(hd.DocID, handler);
                            return;
                        }
                        else
                            if (msgType == MessageType.GetFile)
                            {
                                PadConnect.CGlobal.Write2Log("ProtocolServer::ReadCallback GetFile " + hd.DocID);
                            OnGetSignedDoc(hd.DocID, handler);
                            }
                        else
                            if (msgType == MessageType.FreeFile)
                            {
                                PadConnect.CGlobal.Write2Log("ProtocolServer::ReadCallback FreeFile " + hd.DocID);
                                OnFreeFile(hd.DocID);
                            }
                        else
                            if (msgType == MessageType.CancelFile)
                            {
                                PadConnect.CGlobal.Write2Log("ProtocolServer::ReadCallback CancelFile " + hd.DocID);
                                OnCancelFile(hd.DocID);
                            }

                        if (msgType == MessageType.SendFile)
                        {
                            PadConnect.CGlobal.Write2Log("ProtocolServer::ReadCallback SendFile " + hd.DocID);

                            byte[] buffer = new byte[state.buffer.Length - PadConnect.CGlobal.SizeOf(hd)];
                            System.Buffer.BlockCopy(state.buffer, headerSize, buffer, 0, buffer.Length);



                            FileData fd = new FileData();
                            FileMetaData fmd = new FileMetaData();
                            fmd = (FileMetaData)PadConnect.CGlobal.ByteArrayToObject(buffer, 0);

                            int fSize = fmd.FileSize;
                            int iSize = System.Convert.ToInt32(PadConnect.CGlobal.SizeOf(fmd));
                            int filenameLen = fmd.FileNameLen;
                            skip = headerSize + iSize;
							string cPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\PadConnect.ini";
							PadConnect.Configure _CFG = new PadConnect.Configure(cPath);
                            string folder = _CFG._DocFolder;

                            if (folder.Substring(0, 1) == @"\" && folder.Substring(1, 1) != @"\")
                            {
                                folder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + _CFG._DocFolder;
                            }

                            if (!System.IO.Directory.Exists(folder))
                            {
                                System.IO.Directory.CreateDirectory(folder);
                            }


                            string filename = Path.GetFileName(fmd.FileName);
                            state.receivedPath = folder + @"\" + filename;

                            if (!System.IO.Directory.Exists(folder))
                            {
                                System.IO.Directory.CreateDirectory(folder);
                            }

                            string pathName = folder + "\\" + filename;
                            int copyNumber = 1;
                            while (System.IO.File.Exists(pathName))
                            {

                                string name = Path.GetFileNameWithoutExtension(filename);
                                string ext = Path.GetExtension(filename);
                                int index = name.LastIndexOf("_");

                                if (index == -1 || !int.TryParse(name.Substring(index + 1), out _))
                                {
                                    name = name + "_" + copyNumber.ToString();
                                    filename = name + ext;
                                    pathName = folder + "\\" + filename;
                                }
                                else
                                {
                                    int index1 = name.LastIndexOf("_");
                                    copyNumber = Convert.ToInt32(name.Substring(index1 + 1));
                                    name = name.Substring(0, index1);
                                    copyNumber++;
                                    name = name + "_" + copyNumber.ToString();
                                    filename = name + ext;
                                    pathName = folder + "\\" + filename;
                                }
                            }
                            state.receivedPath = pathName;
                            System.IO.File.Create(pathName).Close();

                            int sigSize = Convert.ToInt32(PadConnect.CGlobal.SizeOf(fmd.Signs));


                            state.receivedDoc = new Doc(hd.DocID,state.receivedPath);
                            state.receivedDoc.Signs = fmd.Signs;

                            OnStartReceive(state.receivedDoc);

                            state.flag = state.flag + 1;
                        }
                    }
                    if (state.flag >= 1)
                    {
                        state.memStream.Write(state.buffer, skip, bytesRead - skip);
                        state.memStream.Seek(0, SeekOrigin.Current);
                        handler.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReadCallback), state);
                    }
                }
                else
                {
                    state.memStream.Position = 0;
                    using (FileStream fs = new FileStream(state.receivedPath, FileMode.Create, FileAccess.Write))
                    {
                        byte[] byteArr = new byte[state.memStream.Length];
                        state.memStream.Read(byteArr, 0, (int)state.memStream.Length);
                        fs.Write(byteArr, 0, byteArr.Length);
                        state.memStream.Close();
                    }

                    PadConnect.CGlobal.Write2Log("ProtocolServer::ReadCallback DocReceived " + state.receivedDoc.DocID.ToString());
                    
                    OnDocReceived(state.receivedDoc, handler);
                    state.flag = 0;
                }

            }
            catch (Exception e)
            {
                PadConnect.CGlobal.Write2Log("ProtocolServer::ReadCallback Error: " + e.Message);
            }
        }


        private static void Send(Socket handler, String data)
        {
            // Convert the string data to byte data using ASCII encoding.
            byte[] byteData = Encoding.ASCII.GetBytes(data);

            // Begin sending the data to the remote device.
            handler.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), handler);
        }

        private static void Send(Socket client, byte[] byteData)
        {
            client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), client);
        }


        private static void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket handler = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.
                int bytesSent = handler.EndSend(ar);
                handler.Shutdown(SocketShutdown.Both);
                handler.Close();

                PadConnect.CGlobal.Write2Log("ProtoclServer:SendCallback Disconnect client: " + handler.Handle);
            }
            catch (Exception e)
            {
                PadConnect.CGlobal.Write2Log("ProtocolServer::SendCallback Error : " + e.ToString());
            }
        }

        public void SendState(int docState, Socket sock)
        {

            PadConnect.CGlobal.Write2Log("ProtoclServer:SendState Send " + docState.ToString());
            Send(sock, docState.ToString());


        }

        public void SendReceivedFile(string filePath, string metaPath, Socket sock)
        {
            try
            {
                GetFileAnswer ans = new GetFileAnswer();
                ans.fileArray = File.ReadAllBytes(filePath);

                FileInfo info = new FileInfo(filePath);
                ans.fileSize = Convert.ToInt32(info.Length);


                if (metaPath != "")
                {
                    ans.metaFileArray = File.ReadAllBytes(metaPath);
                    info = new FileInfo(metaPath);
                    ans.metaFileSize = Convert.ToInt32(info.Length);
                }

                byte[] buffer = PadConnect.CGlobal.ObjectToByteArray(ans);
                PadConnect.CGlobal.Write2Log("ProtoclServer:SendReceivedFile Send");

                Send(sock, buffer);
            }
            catch (Exception e)
            {
                PadConnect.CGlobal.Write2Log("ProtocolServer::SendReceivedFile Error: " + e.Message);
            }

        }



        // State object for reading client data asynchronously
        public class StateObject
        {
            // Client  socket.
            public Socket workSocket;
            // Size of receive buffer.
            public const int BufferSize = 102400;

            public int flag;

            // The document this connection receives, and the path it is written to.
            public Doc receivedDoc;
            public string receivedPath;

            // Receive buffer.
            public byte[] buffer = new byte[BufferSize];
            // Received data string.
            public StringBuilder sb = new StringBuilder();

            // Recieved file stream
            public MemoryStream memStream = new MemoryStream();

        }
    }
}
