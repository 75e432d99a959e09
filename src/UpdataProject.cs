/*
 * Downloads a file to local storage and hands its path to an Android Java class for installing.
 * Downlocal starts the FPointDown coroutine. That coroutine asks the server for the total length,
 * resumes from the size of any existing local file with a range request, and writes one 8192-byte
 * chunk per frame while updating the label and slider. When the download is done, or when the file
 * is already complete, it calls CallAndroid, which gets the current Activity and calls the Java
 * class's static setUrl and install methods. The fs and countLength fields carry state between
 * FPointDown and its progress display.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using UnityEngine;
public class UpdataProject : MonoBehaviour
{
    /// <summary>
    /// FPointDown writes to this slider and the progress label on every chunk, so both must be
    /// assigned before a download starts.
    /// </summary>
    public UISlider UIProess;
    public UILabel progress;
    /// <summary>
    /// Opened and closed by FPointDown; it holds the open save file across yields.
    /// </summary>
    private FileStream fs;
    /// <summary>
    /// Total remote length in bytes, taken from a separate request before the download begins.
    /// </summary>
    long countLength;
    private string downloadInfo = string.Empty;

    // Use this for initialization
    void Start()
    {
    }
    public void Downlocal(string url, string localurl)
    {
        StartCoroutine(FPointDown(url, localurl));
    }
    void OnApplicationQuit()
    {
        StopCoroutine("FPointDown");
    }

    /// <summary>
    /// Reads 1024-byte blocks with blocking calls and yields after each block, so each frame
    /// handles one block. The percent is set only when the running total is an exact multiple of
    /// 1024. For example, 2048 of 8192 bytes gives 25.
    /// </summary>
    IEnumerator downfile(string url, string LocalPath)
    {
        Uri u = new Uri(url);
        HttpWebRequest mRequest = (HttpWebRequest)WebRequest.Create(u);
        mRequest.Method = "GET";
        mRequest.ContentType = "application/x-www-form-urlencoded";
        HttpWebResponse wr = (HttpWebResponse)mRequest.GetResponse();
        Stream sIn = wr.GetResponseStream();
        FileStream fs = new FileStream(LocalPath, FileMode.Create, FileAccess.Write);
        long length = wr.ContentLength;
        long downloaded = 0;
        decimal percent = 0;
        while (downloaded < length)
        {
            byte[] buffer = new byte[1024];
            int read = sIn.Read(buffer, 0, buffer.Length);
            if (read <= 0) break;
            downloaded += read;
            fs.Write(buffer, 0, read);
            if (downloaded % 1024 == 0)
            {
                percent = Math.Round(Convert.ToDecimal((Convert.ToDouble(downloaded) / Convert.ToDouble(length)) * 100), 4); //保留4位小数，格式化需要显示
                downloadInfo = "当前下载文件大小:" + length + "字节   当前下载大小:" + downloaded + "字节" + " 下载进度" + percent + "%";
            }
            else
                downloadInfo = "当前下载文件大小:" + length + "字节   当前下载大小:" + downloaded + "字节"; ;
            yield return false;
        }
        sIn.Close();
        wr.Close();
        fs.Close();
    }

    /// <summary>
    /// Uses two requests for the same URI: requestGetCount only supplies the total length, and
    /// request streams the data, with a range header added when resuming.
    /// </summary>
    IEnumerator FPointDown(string uri, string saveFile)
    {
        HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
        HttpWebRequest requestGetCount = (HttpWebRequest)HttpWebRequest.Create(uri);
        countLength = requestGetCount.GetResponse().ContentLength;
        long lStartPos = 0;
        if (File.Exists(saveFile))
        {
            // OpenWrite keeps the existing bytes, so the file length tells how much is already
            // downloaded.
            fs = File.OpenWrite(saveFile);
            lStartPos = fs.Length;
            // If the local file is already as long as the remote one, nothing is fetched and
            // installing starts at once.
            if (countLength - lStartPos <= 0)
            {
                fs.Close();
                downloadInfo = "已经";
                CallAndroid(saveFile);
                yield break;
            }
            // The file opens at position 0, so seeking lStartPos from Current moves the write
            // position to the end of the existing data.
            fs.Seek(lStartPos, SeekOrigin.Current);
        }
        else
        {

            fs = new FileStream(saveFile, FileMode.Create);
        }
        if (lStartPos > 0)
        {
            // Asks the server only for bytes from lStartPos on, so new data is appended to what is
            // already there.
            request.AddRange((int)lStartPos);
            print(lStartPos);
        }
        Stream ns = request.GetResponse().GetResponseStream();
        int len = 8192;
        byte[] nbytes = new byte[len];
        int nReadSize = 0;
        // The first read happens before the loop and each later read is at the end of the loop
        // body, so the loop ends on a read of zero bytes.
        nReadSize = ns.Read(nbytes, 0, len);
        while (nReadSize > 0)
        {
            fs.Write(nbytes, 0, nReadSize);
            nReadSize = ns.Read(nbytes, 0, len);
            // Progress is based on the file length, which includes any resumed part. For example,
            // 4,194,304 of 8,388,608 bytes shows 4096 of 8192 kb and puts the slider at 0.5.
            progress.text = "已下载:" + fs.Length / 1024 + "kb /" + countLength / 1024 + "kb";
            UIProess.sliderValue = (float)fs.Length / (float)countLength;
            print(downloadInfo);
            yield return false;
        }
        ns.Close();
        fs.Close();
        // Runs only after the stream and file are closed, so the installer receives a complete
        // file.
        CallAndroid(saveFile);
    }
    #region 调用安卓内部方法
    /// <summary>
    /// Gets the current Activity from UnityPlayer, passes parms to setUrl, and then passes the
    /// Activity to install.
    /// </summary>
    public static void CallAndroid(string parms)
    {
        //通过类名调用安卓方法
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //获取Android的Activity
            using (AndroidJavaObject up = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                //创建要调用的方法的类
                AndroidJavaClass so = new AndroidJavaClass("updata.com.updataproject.AutoInstall");
                so.CallStatic("setUrl", parms);
                so.CallStatic("install", up);
            }
        }
    }
    /// Android端填写程序包名称，打开程序
    private void openPackage(string pkgName)
    {
        // getLaunchIntentForPackage returns null when no launchable package has that name, so an
        // activity is started only when an intent is found.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject packMag = jo.Call<AndroidJavaObject>("getPackageManager"))
                {
                    using (AndroidJavaObject intent = packMag.Call<AndroidJavaObject>("getLaunchIntentForPackage", pkgName))
                    {
                        //填写的是包名称
                        if (intent != null)
                        {
                            jo.Call("startActivity", intent);
                        }
                    }
                }
            }
        }
    }
    #endregion

}
