using System;

/// <summary>
/// Arguments of the download progress change
/// </summary>
public class ProgressChangeEventArgs : EventArgs
{
    /// <summary>
    /// Gets the percent of download
    /// </summary>
    public string ProgressPercentage { get; set; }
}
