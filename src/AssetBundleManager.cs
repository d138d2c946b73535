/*
 * Drives a loading screen: it registers itself with the loader and starts the bundle download,
 * mirrors each progress report on loadingBar and status, then loads the scene named by LevelToLoad
 * when the bundle finishes, or shows the error text if it fails.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IDownloadListener
    {
        void OnDownloadFinished(DownloadInfo downloadInfo);
        void OnDownloadProgress(DownloadInfo downloadInfo);
        void OnDownloadFailed(string error);
    }

public class AssetBundleManager : MonoBehaviour, IDownloadListener {

    public LoadAssetBundle loader;
    public string LevelToLoad;
    public Slider loadingBar;
    public Text status;

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        loader.DownloadListeners.Add(this);
        loader.LoadAssets();
    }

    void IDownloadListener.OnDownloadFinished(DownloadInfo downloadInfo)
    {
        Application.LoadLevel(LevelToLoad);
    }

    void IDownloadListener.OnDownloadFailed(string error)
    {
        status.text = "Download failed: " + error;
    }

    void IDownloadListener.OnDownloadProgress(DownloadInfo downloadInfo)
    {
        try
        {
            loadingBar.value = downloadInfo.CurrentPercentage;
            // Progress arrives as a fraction, so 0.456 becomes 45.6 and rounds to a displayed 46%.
            status.text = "Loading: " + Mathf.Round((downloadInfo.CurrentPercentage * 100)) + "%";
        }
        catch
        {

        }
    }
}
