/*
 * Passes messages and exceptions straight to Unity's Debug log, as plain, error and exception
 * entries.
 */
using System;
using UnityEngine;

namespace ValsaTor
{
    public static class LogHelper
    {
        public static void Log(string msg)
        {
            Debug.Log(msg);
        }

        public static void LogError(string msg)
        {
            Debug.LogError(msg);
        }

        public static void LogException(Exception e)
        {
            Debug.LogException(e);
        }
    }
}
