/*
 * Serves a generated 300000-byte file from an HttpListener on a free loopback port and checks
 * HttpClient.Download against it. A full download should return the byte count, write identical
 * bytes, raise progress events and exactly one completion, and report 100 percent with an elapsed
 * time of two digit pairs joined by a colon. An empty URL or path should throw ArgumentException,
 * and a missing file should return 0 without completing. xUnit builds a new instance for each
 * test, so every test gets its own server and temporary file, released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

public class HttpClientTests : IDisposable
{
    /// <summary>
    /// The bytes repeat every 251 positions, so a copy with bytes dropped or moved would usually
    /// fail the equality check.
    /// </summary>
    private readonly byte[] _content = Enumerable.Range(0, 300000).Select(i => (byte)(i * 7 % 251)).ToArray();
    private readonly HttpListener _listener = new HttpListener();
    private readonly string _server;
    private readonly string _localPath = Path.GetTempFileName();

    public HttpClientTests()
    {
        // Port 0 lets the system pick a free port; the probe is stopped so that HttpListener can
        // bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        _server = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)probe.LocalEndpoint).Port);
        probe.Stop();
        _listener.Prefixes.Add(_server);
        _listener.Start();
        Task.Run(() => Serve());
    }

    public void Dispose()
    {
        _listener.Close();
        File.Delete(_localPath);
    }

    private void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            // GetContext throws once Dispose closes the listener, and returning then ends the
            // serving thread.
            try { context = _listener.GetContext(); }
            catch (Exception) { return; }
            if (context.Request.Url.AbsolutePath == "/file.bin")
            {
                context.Response.ContentLength64 = _content.Length;
                context.Response.OutputStream.Write(_content, 0, _content.Length);
            }
            else
                context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }

    [Fact]
    public void AFileDownloadsWithItsProgress()
    {
        HttpClient client = HttpClient.CreateHttpClient();
        var progress = new List<string>();
        int completed = 0;
        // The lock guards the list in case progress events arrive on another thread.
        client.DownloadProgressChanged += args => { lock (progress) progress.Add(args.ProgressPercentage); };
        client.DownloadCompleted += () => completed++;

        Assert.Equal(_content.Length, client.Download(_server + "file.bin", _localPath));

        Assert.Equal(_content, File.ReadAllBytes(_localPath));
        Assert.Equal(1, completed);
        Assert.NotEmpty(progress);
        Assert.Equal("100", client.DownloadPercentage);
        Assert.Matches(@"^\d\d:\d\d$", client.DownloadElapsed);
    }

    [Fact]
    public void AFailedDownloadReturnsZeroAndDoesNotComplete()
    {
        HttpClient client = HttpClient.CreateHttpClient();
        int completed = 0;
        client.DownloadCompleted += () => completed++;

        Assert.Throws<ArgumentException>(() => client.Download(string.Empty, _localPath));
        Assert.Throws<ArgumentException>(() => client.Download(_server + "file.bin", string.Empty));
        // Only this call reaches the server; the two calls before it throw on their arguments.
        Assert.Equal(0, client.Download(_server + "missing.bin", _localPath));
        Assert.Equal(0, completed);
    }
}
