/*
 * Wraps WebClient to download one URL to a local file synchronously while exposing progress and
 * elapsed time. Instances come only from CreateHttpClient. Download resets the timing fields and
 * forwards WebClient progress through InvokeDownloadProgressChanged. On success it raises
 * DownloadCompleted, which stamps the end time.
 */
using System;
using System.Net;
using System.IO;

// Client for HTTP related methods
public class HttpClient
{
    #region Public events

    // Called when download progress is changed
    public delegate void DownloadProgressChangedEventHandler(ProgressChangeEventArgs args);
    public event DownloadProgressChangedEventHandler DownloadProgressChanged;

    // Called when download is complete
    public delegate void DownloadCompletedEventHandler();
    public event DownloadCompletedEventHandler DownloadCompleted;

    #endregion

    #region Private variables

    // WebClient
    private WebClient _client;
    // Download end time
    private DateTime? _downloadEnd = null;
    // Download start time
    private DateTime? _downloadStart = null;
    // Percent of download
    private string _downloadPercent;

    #endregion

    #region Public properties

    // Gets the download time elapsed
    public string DownloadElapsed
    {
        get
        {
            if (!_downloadStart.HasValue)
                return "00:00";

            var ts = (_downloadEnd.HasValue) ? _downloadEnd - _downloadStart : DateTime.Now - _downloadStart;

            // Shows only the minutes and seconds components, so 1 h 2 min 5 s prints as "02:05".
            // While a download runs, the end is null and the time is measured up to now.
            return string.Format("{0}:{1}", ts.Value.Minutes.ToString("00"), ts.Value.Seconds.ToString("00"));
        }
    }

    // Gets the percent of download
    public string DownloadPercentage { get { return _downloadPercent; } }

    #endregion

    #region Private methods

    // Constructor
    private HttpClient() { }

    #endregion

    #region Public methods

    // Creates new instance of this class
    public static HttpClient CreateHttpClient()
    {
        return new HttpClient();
    }

    // Download file from a URL and save it locally
    public long Download(string url, string localPath)
    {
        if (string.IsNullOrEmpty(url)) throw new ArgumentException("URL should not be empty");
        if (string.IsNullOrEmpty(localPath)) throw new ArgumentException("local file path should not be empty");

        _downloadStart = DateTime.Now;
        _downloadEnd = null;

        _client = new WebClient();
        // Progress percentages are forwarded as strings and cached for DownloadPercentage, which
        // stays null until the first event.
        _client.DownloadProgressChanged += (sender, e) => InvokeDownloadProgressChanged(new ProgressChangeEventArgs { ProgressPercentage = e.ProgressPercentage.ToString() });
        try
        {
            // Wait blocks until the asynchronous download ends, which makes Download a synchronous
            // call. A failure surfaces here as an exception.
            _client.DownloadFileTaskAsync(new Uri(url), localPath).Wait();
        }
        catch
        {
            // Any failure stamps the end time and returns 0 without raising DownloadCompleted.
            _downloadEnd = DateTime.Now;
            return 0;
        }
        finally
        {
            _client.Dispose();
        }

        // A missing file also yields 0, with no completion event and the end time left unset.
        if (!File.Exists(localPath))
            return 0;

        long length;

        using (FileStream fs = new FileStream(localPath, FileMode.Open))
        {
            length = fs.Length;
            fs.Close();
        }

        // The length is read and the file closed before handlers run.
        InvokeDownloadCompleted();

        return length;
    }

    #endregion

    #region Private methods

    private void InvokeDownloadCompleted()
    {
        _downloadEnd = DateTime.Now;
        if (DownloadCompleted != null)
            DownloadCompleted();
    }

    // Event handler for Download progress change
    private void InvokeDownloadProgressChanged(ProgressChangeEventArgs args)
    {
        _downloadPercent = args.ProgressPercentage;
        if (DownloadProgressChanged != null)
            DownloadProgressChanged(args);
    }

    #endregion
}
