/*
 * Groups four caller-supplied delegates for download progress (given a float), completion,
 * cancellation and failure, and Valid reports whether all were set.
 */
using System;

public class BundleDonwloadCallbacks
{
    public Action<float> OnUpdateProgress = null;
    public Action OnDownloadFinished = null;
    public Action OnDownloadCancelled = null;
    public Action OnDownloadFailed = null;

    public BundleDonwloadCallbacks(Action<float> progress,
    Action finished,
    Action cancelled,
    Action failed)
    {
        OnUpdateProgress = progress;
        OnDownloadFinished = finished;
        OnDownloadCancelled = cancelled;
        OnDownloadFailed = failed;
    }

    public bool Valid()
    {
        // A single null handler makes the whole set invalid.
        return OnUpdateProgress != null
            && OnDownloadFinished != null
            && OnDownloadCancelled != null
            && OnDownloadFailed != null;
    }

}
