/*
 * Downloads an asset bundle from bundleURL through Unity's cache and reports to registered
 * IDownloadListener objects. LoadAssets starts the DownloadAndCache coroutine, which stores the
 * WWW in request. Meanwhile Update forwards request.progress to every listener each frame. The
 * coroutine ends by calling either the finished or the failed notifier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DownloadInfo
    {
        public float CurrentPercentage;
    }

public class LoadAssetBundle : MonoBehaviour {

    public String bundleURL;
    public WWW request;
    private int version;
    private List<IDownloadListener> downloadListeners;

    public LoadAssetBundle()
    {
        // The list is created in the constructor, so callers can Add to it before Start or any
        // other Unity callback runs.
        DownloadListeners = new List<IDownloadListener>();
    }

    public List<IDownloadListener> DownloadListeners
    {
        get
        {
            return downloadListeners;
        }
        set
        {
            downloadListeners = value;
        }
    }

    public void LoadAssets()
    {
        StartCoroutine(DownloadAndCache());
    }

    IEnumerator DownloadAndCache()
    {

        // LoadFromCacheOrDownload is only called once the cache system reports ready, checking
        // again every frame until then.
        while (!Caching.ready)
            yield return null;

        using (request = WWW.LoadFromCacheOrDownload(bundleURL, version))
        {
            yield return request;
            if (request.error != null)
            {
                // Listeners get the error instead of OnDownloadFinished, and Update stops polling progress.
                enabled = false;
                TellListenersAboutDownloadFailed(request.error);
                yield break;
            }
            AssetBundle bundle = request.assetBundle;
            bundle.LoadAll();

            TellListenersAboutDownloadFinished();

        }

    }

    void TellListenersAboutProgress(float downloadPercentage)
    {
        foreach (IDownloadListener downloadListener in DownloadListeners)
        {
            DownloadInfo downloadInfo = new DownloadInfo();
            downloadInfo.CurrentPercentage = downloadPercentage;
            downloadListener.OnDownloadProgress(downloadInfo);
        }
    }

    void TellListenersAboutDownloadFinished()
    {
        foreach (IDownloadListener downloadListener in DownloadListeners)
        {
            DownloadInfo downloadInfo = new DownloadInfo();
            // Finished reports carry 100, while progress reports carry the 0 to 1 fraction taken
            // from request.progress.
            downloadInfo.CurrentPercentage = 100;
            downloadListener.OnDownloadFinished(downloadInfo);
        }
    }

    void TellListenersAboutDownloadFailed(string error)
    {
        foreach (IDownloadListener downloadListener in DownloadListeners)
        {
            downloadListener.OnDownloadFailed(error);
        }
    }

    void Update() {
        try
        {
            // Until the coroutine assigns request it is null here, and the empty catch skips that
            // frame's report.
            TellListenersAboutProgress(request.progress);
        }
        catch
        {

        }
    }
}
