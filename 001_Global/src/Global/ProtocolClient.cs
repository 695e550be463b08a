using System;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Management;
using System.Threading;
using System.Security.Principal;
using System.Windows.Forms;
using PadConnect;


namespace Global
{
    public class StateObject
    {
        public const int BufferSize = 102400;
        public byte[] buffer;
        public StateObject()
        {
            buffer = new byte[BufferSize];
        }
        public Socket workSocket = null;
        public StringBuilder sb = new StringBuilder();
        public MemoryStream memStream = new MemoryStream();
        public int flag = 0;
    }

    public class ProtocolClient
    {
        // The port number for the remote device.
        private const int port = 11000;

        // ManualResetEvent instances signal completion.
        private ManualResetEvent connectDone =
            new ManualResetEvent(false);
        private ManualResetEvent sendDone =
            new ManualResetEvent(false);
        private ManualResetEvent receiveDone =
            new ManualResetEvent(false);

        // The response from the remote device.
        private String response = String.Empty;
        private String filePath = string.Empty;
        private string signedFilePath = string.Empty;
        private string signedMetaDataPath = string.Empty;
        private byte[] arrResp;

        private Answer Ans;

        #region Public Members
        int _ConnectTimeout = 60000;
        int _SendTimeout = 60000;
        int _ReceiveTimeout = 60000;

        // Задаем таймауты для сокета в милисекундах
        // Если задали 0, то устанавливаем значение 1 минута
        public void InitTimeouts(int connectTimeout, int sendTimeout, int receiveTimeout)
        {
            if (connectTimeout == 0) connectTimeout = 60 * 1000;
            if (sendTimeout == 0) sendTimeout = 60 * 1000;
            if (receiveTimeout == 0) receiveTimeout = 60 * 1000;
            _ConnectTimeout = connectTimeout;
            _SendTimeout = sendTimeout;
            _ReceiveTimeout = receiveTimeout;
        }
        // Устанавливаем коннект в серверу
        // remoteEP       - адрес, к ккоторому коннектимся
        // client         - клиентский сокет
        public void Connect(EndPoint remoteEP, Socket client)
        {
            CGlobal.Write2Log("Try to connect to server");
            IAsyncResult result = client.BeginConnect(
                remoteEP, new AsyncCallback(ConnectCallback), client);

            bool success = result.AsyncWaitHandle.WaitOne(_ConnectTimeout, true);
            if (!success)
            {
                throw new ApplicationException("Failed to connect server.");
            }
            CGlobal.Write2Log("Client connected!");
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete the connection.
                client.EndConnect(ar);

                CGlobal.Write2Log("Socket connected to " +
                    client.RemoteEndPoint.ToString());

                // Signal that the connection has been made.
                connectDone.Set();
            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : ConnectCallback error : " + e.ToString());
                connectDone.Set();
            }
        }




        public void SendMsg(Message msg)
        {
            try
            {
                CGlobal.Write2Log("Establish the remote endpoint for the socket");
                IPAddress Ipaddr = Dns.Resolve(msg.PadIP).AddressList[0];
                IPEndPoint remoteEP = new IPEndPoint(Ipaddr, msg.Port);
                // Create a TCP/IP socket.
                Socket client = new Socket(AddressFamily.InterNetwork,
                    SocketType.Stream, ProtocolType.Tcp);

                // Connect to the remote endpoint.
                Connect(remoteEP, client);

                byte[] byteData = msg.Serialize();
                Send(client, byteData);
                sendDone.WaitOne();        // Wait until the data is sent

                CGlobal.Write2Log("Message sent");

                client.Shutdown(SocketShutdown.Both);
                client.Close();
                CGlobal.Write2Log("Socket released");

            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient::SendMsg Error: " + e.Message);
            }
        }

        // используется transferChannel
        public Answer SendAndReceive(Message msg)
        {

            CGlobal.Write2Log("Establish the remote endpoint for the socket");
            IPAddress Ipaddr = Dns.Resolve(msg.PadIP).AddressList[0];
            IPEndPoint remoteEP = new IPEndPoint(Ipaddr, msg.Port);
            // Create a TCP/IP socket.
            Socket client = new Socket(AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp);
            try
            {
                Connect(remoteEP, client);
                if (!client.Connected)
                {
                    return null;
                }
                byte[] byteData = msg.Serialize();
                bool eventResult;
                byte[] arrTmpResp;
                if (msg.headerData.MsgType == MessageType.GetState) // Getstate
                {
                    CGlobal.Write2Log("ProtocolClient : SendAndReceive MessageType.GetState send message");
                    sendDone.Reset();
                    Send(client, byteData);
                    eventResult = sendDone.WaitOne(_SendTimeout);   // Wait until the data is sent
                    if (!eventResult)
                    {
                        CGlobal.Write2Log("ProtocolClient : SendAndReceive error timeout occurred in send data");
                        client.Shutdown(SocketShutdown.Both);
                        client.Close();
                        return null;
                    }
                    CGlobal.Write2Log("ProtocolClient : SendAndReceive : message sent");
                    receiveDone.Reset();
                    Receive(client);
                    eventResult = receiveDone.WaitOne(_ReceiveTimeout);
                    if (!eventResult)
                    {
                        CGlobal.Write2Log("ProtocolClient : SendAndReceive error timeout occurred in receive data");
                        client.Shutdown(SocketShutdown.Both);
                        client.Close();
                        return null;
                    }
                    CGlobal.Write2Log("ProtocolClient : SendAndReceive : response received");
                    arrTmpResp = BitConverter.GetBytes(System.Convert.ToInt32(response));
                    Ans = new GetStateAnswer();
                    Ans.Deserialize(arrTmpResp);
                }
                else if (msg.headerData.MsgType == MessageType.GetFile) // GetFile
                {
                    CGlobal.Write2Log("ProtocolClient : SendAndReceive MessageType.GetFile send message");
                    GetFileMessage gfMessage = (GetFileMessage)msg;
                    signedFilePath = gfMessage.fileNameData.FileName; // to delete
                    signedMetaDataPath = gfMessage.metaFileNameData.FileName; // to delete
                    sendDone.Reset();
                    Send(client, byteData);
                    eventResult = sendDone.WaitOne(_SendTimeout);   // Wait until the data is sent
                    if (!eventResult)
                    {
                        CGlobal.Write2Log("ProtocolClient : SendAndReceive MessageType timeout occurred in send message");
                        client.Shutdown(SocketShutdown.Both);
                        client.Close();
                        return null;
                    }
                    CGlobal.Write2Log("ProtocolClient : SendAndReceive : message sent");
                    Ans = new GetFileAnswer();
                    receiveDone.Reset();
                    ReceiveFile(client);
                    eventResult = receiveDone.WaitOne(_ReceiveTimeout);
                    if (!eventResult)
                    {
                        CGlobal.Write2Log("ProtocolClient : SendAndReceive MessageType timeout occurred in receive file");
                        client.Shutdown(SocketShutdown.Both);
                        client.Close();
                        return null;
                    }

                    CGlobal.Write2Log("ProtocolClient : SendAndReceive : response received");
                    Ans = (GetFileAnswer)CGlobal.ByteArrayToObject(arrResp, 0);
                }
                else
                {
                    CGlobal.Write2Log("ProtocolClient : SendAndReceive MessageType is not supported by this function");
                    return null; // все остальные типы сообщений отрабатывают в функции SendMsg
                }

                client.Shutdown(SocketShutdown.Both);
                client.Close();
                CGlobal.Write2Log("ProtocolClient : SendAndReceive : socket released");

                return Ans;
                
            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : SendAndReceive error : " + e.Message);
                if (client.Connected) client.Shutdown(SocketShutdown.Both);
                client.Close();
                return null;
            }
        }

        // приемка файла для SendMsg
        public long Receive(Socket sock, Message msg)
        {
            try
            {
                // Create the state object.
                StateObject state = new StateObject();
                state.workSocket = sock;
                CGlobal.Write2Log("ProtocolClient : Receive : BeginReceive");
                sock.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);

            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : Receive error : " + e.ToString());
            }
            int bufferSize = 1024;
            byte[] filearr = new byte[bufferSize]; //array of bytes
            sock.Receive(filearr);
            GetFileMessage gfMessage = (GetFileMessage)msg;
            string signedFile = gfMessage.fileNameData.FileName;
            long totalBytes = 0;
            long fileLength = BitConverter.ToInt64(filearr, 0);
            using (FileStream fStream = new FileStream(signedFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                while (totalBytes < fileLength)
                {
                    int bytes = sock.Receive(filearr);
                    fStream.Write(filearr, 0, bytes);
                    fStream.Flush();
                    totalBytes += bytes;
                }
                fStream.Close();
            }
            return fileLength;
        }
        #endregion

        // функция для отправки небольших сообщений с оболочкой ( без контроля за MessageData)
        public void SendFile(Message msg)
        {
            try
            {
                CGlobal.Write2Log("Establish the remote endpoint for the socket");
                IPAddress Ipaddr = Dns.Resolve(msg.PadIP).AddressList[0];
                IPEndPoint remoteEP = new IPEndPoint(Ipaddr, msg.Port);
                // Create a TCP/IP socket.
                Socket client = new Socket(AddressFamily.InterNetwork,
                    SocketType.Stream, ProtocolType.Tcp);

                CGlobal.Write2Log("ProtocolClient : SendFile : Connect");
                Connect(remoteEP, client);

                byte[] byteData = msg.Serialize();
                sendDone.Reset();
                Send(client, byteData);
                bool eventResult = sendDone.WaitOne(_SendTimeout);   // Wait until the data is sent
                if (!eventResult)
                {
                    CGlobal.Write2Log("ProtocolClient : SendAndReceive error timeout occurred in send data");
                }
                else
                {
                    CGlobal.Write2Log("ProtocolClient : SendFile : file sent");
                }

                client.Shutdown(SocketShutdown.Both);
                client.Close();
                CGlobal.Write2Log("ProtocolClient : SendFile : Socket released");
            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : SendFile error : " + e.ToString());
            }
        }

        private void Receive(Socket client)
        {
            try
            {
                // Create the state object.
                StateObject state = new StateObject();
                state.workSocket = client;
                CGlobal.Write2Log("ProtocolClient : Receive : BeginReceive");
                client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : Receive error : " + e.ToString());
            }
        }

        // приемка файла для SendAndReceive
        private void ReceiveFile(Socket client)
        {
            try
            {
                // Create the state object.
                StateObject state = new StateObject();
                state.workSocket = client;
                CGlobal.Write2Log("ProtocolClient : ReceiveFile : BeginReceive");
                client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveFileCallback), state);
            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : ReceiveFile error : " + e.ToString());
            }
        }

        private void ReceiveFileCallback(IAsyncResult ar)
        {
            try
            {
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;
                int bytesRead = client.EndReceive(ar);
                CGlobal.Write2Log("ProtocolClient : ReceiveFileCallback : EndReceive");

                if (bytesRead > 0)
                {
                    if (state.flag == 0)
                    {
                        if (File.Exists(signedFilePath)) File.Delete(signedFilePath); // на случай неудачного скачивания
                        if (File.Exists(signedMetaDataPath)) File.Delete(signedMetaDataPath);

                        state.flag += 1;
                    }
                    if (state.flag >= 1)
                    {
                        state.memStream.Write(state.buffer, 0, bytesRead);
                        state.memStream.Seek(0, SeekOrigin.Current); // чтобы пихать в конец потока заполняя текущую позицию
                        CGlobal.Write2Log("ProtocolClient : RectiveFileCallback " + bytesRead + ": Get the rest of the data");
                        //  Get the rest of the data.
                        client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveFileCallback), state);
                    }
                }
                else
                {
                    state.flag = 0; // возможно не надо сбрасывать так как собираемся закрывать сокет.
                    state.memStream.Position = 0; // сбросим поток в начало
                    arrResp = state.memStream.ToArray();
                    receiveDone.Set();
                    CGlobal.Write2Log("ProtocolClient::ReceiveFileCallback File Received");
                }
            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : ReceiveFileCallback error : " + e.ToString());
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;
                int bytesRead = client.EndReceive(ar);
                CGlobal.Write2Log("ProtocolClient : ReceiveCallback : EndReceive");
                
                if (bytesRead > 0)
                {
                    state.sb.Append(Encoding.ASCII.GetString(state.buffer, 0, bytesRead));
                    CGlobal.Write2Log("ProtocolClient : ReceiveCallback : Get the rest of data");
                    //  Get the rest of the data.
                    client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    if (state.sb.Length > 0) response = state.sb.ToString(); // only if we had response
                    receiveDone.Set();
                    CGlobal.Write2Log("ProtocolClient : ReceiveCallback : All bytes have been received");
                }
            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : ReceiveCallback error : " + e.ToString());
            }
        }

        private void Send(Socket client, byte[] byteData)
        {
            CGlobal.Write2Log("ProtocolClient : Send : Begin sending the data to the remote device");
            // Begin sending the data to the remote device.
            client.BeginSend(byteData, 0, byteData.Length, 0,
                new AsyncCallback(SendCallback), client);
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.
                int bytesSent = client.EndSend(ar);
                CGlobal.Write2Log("ProtocolClient : SendCallback : Sent " + bytesSent + " bytes to server.");

                // Signal that all bytes have been sent.
                sendDone.Set();
            }
            catch (Exception e)
            {
                CGlobal.Write2Log("ProtocolClient : SendCallback error : " + e.ToString());
            }
        }


    }
}
