using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Global;
using PadConnect;
using Xunit;

/// <summary>
/// The integrator's calls over TCP: PadConnectDLL as client against PadConnectDLL.StartServer as the station side.
/// </summary>
public class ProtocolTests : IDisposable
{
    static int nextPort = 19100;
    readonly int port = Interlocked.Increment(ref nextPort);
    readonly string host = ProtocolServer.localIPAddress();
    readonly string dir = Path.Combine(Path.GetTempPath(), "protocol-" + Guid.NewGuid().ToString("N"));
    readonly Configure config = new Configure(Application.StartupPath + "\\PadConnect.ini");
    readonly PadConnectDLL.PadConnectDLL station = new PadConnectDLL.PadConnectDLL();
    readonly PadConnectDLL.PadConnectDLL client = new PadConnectDLL.PadConnectDLL();

    public ProtocolTests()
    {
        Directory.CreateDirectory(dir);
        config._DocFolder = Path.Combine(dir, "received");
        config._AllowSpecAddress = 0;
        client._ConnectTimeout = client._SendTimeout = client._ReceiveTimout = 5000;
        Assert.True(station.StartServer(port));
    }

    /// <summary>
    /// The server's listening thread is a foreground thread: let the test process end without it.
    /// </summary>
    internal static void ReleaseServer(PadConnectDLL.PadConnectDLL connector)
    {
        object server = typeof(PadConnectDLL.PadConnectDLL).GetField("protocolServer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(connector);
        ((Thread)typeof(ProtocolServer).GetField("t1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server)).IsBackground = true;
    }

    public void Dispose()
    {
        ReleaseServer(station);
        config._AllowSpecAddress = 0;
        Directory.Delete(dir, true);
    }

    string MakeFile(string name, int size)
    {
        byte[] data = new byte[size];
        new Random(size).NextBytes(data);
        string path = Path.Combine(dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, data);
        return path;
    }

    Doc Send(string path, long docID)
    {
        Doc received = null;
        ManualResetEvent done = new ManualResetEvent(false);
        ProtocolServer.docReceivedHandler handler = (doc, sock) => { received = doc; done.Set(); };
        station.OnDocReceived += handler;
        client.InitFile(host, port, docID, path);
        client.AddSignature(host, port, docID, 1, 100, 120, 160, 80, true);
        client.AddSignature(host, port, docID, 3, 50, 600, 200, 90, false);
        client.SendFile(host, port, docID);
        done.WaitOne(5000);
        station.OnDocReceived -= handler;
        return received;
    }

    [Fact]
    public void SendFileArrivesByteForByteUnderAUniqueNameWithItsBoxes()
    {
        string path = MakeFile("contract.pdf", 250000);
        Doc first = Send(path, 11);
        Doc second = Send(path, 12);

        Assert.Equal(Path.Combine(config._DocFolder, "contract.pdf"), first.DocPath.Replace('\\', '/'));
        Assert.Equal(Path.Combine(config._DocFolder, "contract_1.pdf"), second.DocPath.Replace('\\', '/'));
        Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(first.DocPath));
        Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(second.DocPath));
        Assert.Equal(12, second.DocID);
        Assert.Collection(first.Signs,
            s => Assert.Equal("1 100 120 160 80 True", $"{s.Page} {s.Left} {s.Top} {s.Width} {s.Height} {s.Mandatory}"),
            s => Assert.Equal("3 50 600 200 90 False", $"{s.Page} {s.Left} {s.Top} {s.Width} {s.Height} {s.Mandatory}"));

        // A taken name whose last "_" part is no counter gets one, which then counts on.
        string underscored = MakeFile("my_doc.pdf", 1000);
        foreach (string expected in new[] { "my_doc.pdf", "my_doc_1.pdf", "my_doc_2.pdf" })
            Assert.Equal(Path.Combine(config._DocFolder, expected), Send(underscored, 13).DocPath.Replace('\\', '/'));
    }

    [Fact]
    public void DocumentsSentBackToBackArriveEachUnderItsOwnNameWithItsOwnIdAndBoxes()
    {
        string[] names = { "contract.pdf", "note.pdf", "invoice.ps", "a/invoice.pdf", "b/invoice.pdf" };
        string[] arrived = { "contract.pdf", "note.pdf", "invoice.ps", "invoice.pdf", "invoice_1.pdf" };
        var received = new System.Collections.Concurrent.ConcurrentDictionary<long, Doc>();
        CountdownEvent all = new CountdownEvent(names.Length);
        station.OnDocReceived += (doc, sock) => { received[doc.DocID] = doc; all.Signal(); };
        // The station notes each start in documents.xml on its window's thread while that connection waits.
        station.OnStartReceive += doc => Thread.Sleep(200);
        for (int n = 0; n < names.Length; n++)
        {
            client.InitFile(host, port, 901 + n, MakeFile(names[n], 300000 - n * 50000));
            client.AddSignature(host, port, 901 + n, n + 1, 100, 120, 160, 80, true);
            client.SendFile(host, port, 901 + n);
        }

        Assert.True(all.Wait(10000));
        for (int n = 0; n < names.Length; n++)
        {
            Doc doc = received[901 + n];
            Assert.Equal(Path.Combine(config._DocFolder, arrived[n]), doc.DocPath.Replace('\\', '/'));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, names[n])), File.ReadAllBytes(doc.DocPath));
            Assert.Equal(n + 1, Assert.Single(doc.Signs).Page);
        }
    }

    [Fact]
    public void GetStateAnswersTheStationsStateAndMinusOneWithoutStation()
    {
        long asked = 0;
        station.OnGetState += (docID, sock) => { asked = docID; station.SendState(1001, sock); };

        Assert.Equal(1001, client.GetState(host, port, 21));
        Assert.Equal(21, asked);
        Assert.Equal(-1, client.GetState(host, port + 500, 21));
    }

    [Fact]
    public void GetSignedFileWritesTheFileTheStationSends()
    {
        string signed = MakeFile("signed.pdf", 180000);
        station.OnGetSignedDoc += (docID, sock) => station.SendSignedDoc(new Doc(docID, signed), sock);
        string target = Path.Combine(dir, "fetched.pdf");

        Assert.Equal(180000, client.GetSignedFile(host, port, 31, target, target + ".xml"));
        Assert.Equal(File.ReadAllBytes(signed), File.ReadAllBytes(target));
        Assert.False(File.Exists(target + ".xml"));
    }

    [Fact]
    public void FreeFileAndCancelFileReachTheStationWithTheDocument()
    {
        long freed = 0, cancelled = 0;
        CountdownEvent both = new CountdownEvent(2);
        station.OnFreeFile += id => { freed = id; both.Signal(); };
        station.OnCancelFile += id => { cancelled = id; both.Signal(); };
        client.InitFile(host, port, 41, MakeFile("a.pdf", 10));
        client.InitFile(host, port, 42, MakeFile("b.pdf", 10));

        Assert.True(client.FreeFile(host, port, 41));
        Assert.True(client.CancelFile(host, port, 42));
        Assert.True(both.Wait(5000));
        Assert.Equal(41, freed);
        Assert.Equal(42, cancelled);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OnlyTheAllowedAddressGetsThrough(bool senderAllowed)
    {
        config._AllowSpecAddress = 1;
        config._IP = senderAllowed ? host : "127.0.0.2";
        station.OnGetState += (docID, sock) => station.SendState(1001, sock);

        Assert.Equal(senderAllowed ? 1001 : -1, client.GetState(host, port, 51));
        Assert.Equal(senderAllowed, Send(MakeFile("c.pdf", 1000), 52) != null);
    }

    [Fact]
    public void ConfigureReadsBackWhatItWroteAndDefaultsForMissingKeys()
    {
        Configure ini = new Configure(Path.Combine(dir, "PadConnect.ini"));
        Assert.Equal(9050, ini._Port);
        Assert.Equal("Wacom STU", ini._PadType);
        Assert.Equal("\\Temp", ini._DocFolder);

        ini._Port = 9100;
        ini._PadType = "Topaz T-L460-HSB-R";
        ini._IP = "10.1.2.3";
        ini._Port = 9200;

        Configure again = new Configure(ini._INIPath);
        Assert.Equal(9200, again._Port);
        Assert.Equal("Topaz T-L460-HSB-R", again._PadType);
        Assert.Equal("10.1.2.3", again._IP);
        Assert.Equal(1, again._Lifo);
        Assert.Single(File.ReadAllLines(ini._INIPath), l => l.StartsWith("Port="));
    }
}
