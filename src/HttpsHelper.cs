/*
 * Downloads a file in two ways on a persistent singleton. DownloadFileByHttpWeb streams the
 * response into localPath in 1024-byte chunks, logging progress and yielding a frame per chunk.
 * DownFileByWWW fixes the target file first, then its coroutine writes the whole body in one go
 * once the download succeeds.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using System.Collections;

public class HttpsHelper : SingletonMono<HttpsHelper>
{
    private FileInfo file;

    string urlPath = "http://www........";
    string localPath = @"D:\VR04\ralroro.mp4";
    
    string file_SaveUrl = @"D:\test.rar";


    IEnumerator DownloadFileByHttpWeb(string url)
    {
        // GetResponse blocks the calling frame until the response headers arrive.
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        httpWebRequest.Method = "GET";
        using HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        using Stream stream = httpWebResponse.GetResponseStream();
        using FileStream fileStream = new FileStream(localPath, FileMode.Create, FileAccess.Write);
        long length = httpWebResponse.ContentLength;
        long currentNum = 0;

        decimal currentProgress = 0;
        // Without a content length (-1) it reads until the stream ends, as it does when the
        // connection closes early.
        while (currentNum < length || length < 0)
        {
            byte[] bytesDataBuffer = new byte[1024];
            int readCount = stream.Read(bytesDataBuffer, 0, bytesDataBuffer.Length);
            if (readCount == 0)
            {
                break;
            }
            currentNum += readCount;
            fileStream.Write(bytesDataBuffer, 0, readCount);
            // Progress is logged only when the running total is a multiple of 1024; a 3000-byte
            // file read as 1024, 1024 and 952 bytes logs 34.1333%, 68.2667%, then the else line
            // with 100%.
            if (currentNum % bytesDataBuffer.Length == 0)
            {
                currentProgress = Math.Round(Convert.ToDecimal((Convert.ToDouble(currentNum) / Convert.ToDouble(length)) * 100), 4);
                Debug.Log("当前下载文件大小:" + length.ToString() + "字节   当前下载大小:" + currentNum + "字节下载进度" + currentProgress.ToString() + "%");
            }
            else
            {
                Debug.Log("当前下载文件大小:" + length.ToString() + "字节   当前下载大小:" + currentNum + "字节字节 下载进度" + 100 + "%");
            }
            // Yields one frame after each chunk so the read is spread over frames.
            yield return false;
        }
        httpWebResponse.Close();
        stream.Close();
        fileStream.Close();
    }

    /// <summary>
    /// 下载文件
    /// </summary>
    /// <param name="url"> 文件下载相对路径</param>
    /// <returns></returns>
    public void DownFileByWWW(string url)
    {
        // Must be set before the coroutine starts, because CreateFile writes to this FileInfo.
        file = new FileInfo(file_SaveUrl);
        StartCoroutine(DownloadFileByWWW(url));
    }

    IEnumerator DownloadFileByWWW(string url)
    {
        WWW packageFile = new WWW(url);
        yield return packageFile;
        // A failed download keeps the file as it was.
        if (packageFile.isDone && string.IsNullOrEmpty(packageFile.error))
        {
            byte[] data = packageFile.bytes;
            CreateFile(data);            
        }
        packageFile.Dispose();
    }

    void CreateFile(byte[] bytes)
    {
        // FileInfo.Create overwrites any existing file at file_SaveUrl.
        Stream write = file.Create();
        write.Write(bytes, 0, bytes.Length);
        write.Close();
        write.Dispose();
    }
}
