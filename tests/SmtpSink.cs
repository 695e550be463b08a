using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// A loopback SMTP listener for tests: accepts any sender, recipient and login, and keeps each message's
/// raw text (headers and MIME body) in Messages before it answers the DATA.
/// </summary>
public sealed class SmtpSink : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly List<string> Messages = new List<string>();

    public SmtpSink()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public void Dispose() { listener.Stop(); }

    void Serve()
    {
        try
        {
            while (true)
                using (TcpClient client = listener.AcceptTcpClient())
                    Talk(client.GetStream());
        }
        catch (Exception) { }
    }

    void Talk(Stream stream)
    {
        var reader = new StreamReader(stream, Encoding.UTF8);
        var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
        writer.WriteLine("220 sink");
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            string verb = line.Split(' ')[0].ToUpperInvariant();
            if (verb == "EHLO")
                writer.WriteLine("250-sink\r\n250 AUTH PLAIN");
            else if (verb == "AUTH")
                writer.WriteLine("235 ok");
            else if (verb == "DATA")
            {
                writer.WriteLine("354 go on");
                var text = new StringBuilder();
                while ((line = reader.ReadLine()) != null && line != ".")
                    text.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                lock (Messages)
                    Messages.Add(text.ToString());
                writer.WriteLine("250 ok");
            }
            else if (verb == "QUIT")
            {
                writer.WriteLine("221 bye");
                return;
            }
            else
                writer.WriteLine("250 ok");
        }
    }

    /// <summary>
    /// A raw message with each MIME part's body decoded (base64, quoted-printable) as UTF-8, headers kept.
    /// </summary>
    public static string Decode(string raw)
    {
        var text = new StringBuilder();
        foreach (string part in Regex.Split(raw, "\r\n--[^\r\n]*\r\n"))
        {
            int split = part.IndexOf("\r\n\r\n");
            string head = split < 0 ? part : part.Substring(0, split), body = split < 0 ? "" : part.Substring(split + 4);
            if (Regex.IsMatch(head, @"Content-Transfer-Encoding:\s*base64", RegexOptions.IgnoreCase))
                body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", "")));
            else if (Regex.IsMatch(head, @"Content-Transfer-Encoding:\s*quoted-printable", RegexOptions.IgnoreCase))
                body = Encoding.UTF8.GetString(QuotedPrintable(body.Replace("=\r\n", "")));
            text.Append(head).Append("\r\n\r\n").Append(body).Append("\r\n");
        }
        return text.ToString();
    }

    static byte[] QuotedPrintable(string body)
    {
        var bytes = new List<byte>();
        for (int i = 0; i < body.Length; i++)
            if (body[i] == '=' && i + 2 < body.Length)
            {
                bytes.Add(Convert.ToByte(body.Substring(i + 1, 2), 16));
                i += 2;
            }
            else
                bytes.AddRange(Encoding.UTF8.GetBytes(body[i].ToString()));
        return bytes.ToArray();
    }
}
