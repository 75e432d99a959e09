/*
 * Loads images by URL on a coroutine and passes them to a callback. Each successful download is
 * cached as a PNG in the writable data folder, so later requests for that URL read the local file
 * instead. The component survives scene changes, so loads already running keep going.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

public class ControlCenter : MonoBehaviour
{
    void Start()
    {
        //防止场景切换时对象被删除
        DontDestroyOnLoad(this);
    }
    public void AddTexture(string url, Action<Texture2D> cb)
    {
        StartCoroutine(load_Image(url,(Texture2D tex)=>
            {
                cb(tex);
            }));
    }
    IEnumerator load_Image(string _img_url,Action<Texture2D> cb)
    {
        if (File.Exists(Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode()))
        {
                string filePath = "file:///" + Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode();
                WWW www = new WWW(filePath);
                yield return www;
                cb(www.texture);
                www.Dispose();
                www = null;
                yield return null;
        }
        else
        {
                WWW www = new WWW(_img_url);
                yield return www;

                // If the download fails, the bundled img/kb_icon texture is passed instead and
                // nothing is cached.
                if (!www.isDone || !String.IsNullOrEmpty(www.error))
                {
                    print(www.error);
                    cb(Resources.Load("img/kb_icon") as Texture2D); 
                    www.Dispose();
                    yield break;
                }
                // The callback runs before the PNG is encoded and written to disk.
                cb(www.texture);
                byte[] pngData = www.texture.EncodeToPNG();
                File.WriteAllBytes(Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode(), pngData);

                www.Dispose();
                www = null;
                yield return null;

        }
    }   
}
