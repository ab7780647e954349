using System;
using System.Collections;
using UnityEngine;

namespace ValsaTor
{
    public class WWWTools
    {
        public bool IsFinished;

        /// <summary>
        /// Downloads url, then hands the bytes to task and reports true; an error only reports
        /// false.
        /// </summary>
        public IEnumerator DowdLoad(string url, Action<byte[]> task, Action<bool> callback)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                task?.Invoke(www.bytes);
                callback?.Invoke(true);
            }
            else
            {
                LogHelper.LogError("下载失败：" + url + " " + www.error);
                callback?.Invoke(false);
            }
            IsFinished = true;
        }
    }
}
