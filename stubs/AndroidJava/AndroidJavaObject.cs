// Stand-in for Unity's Java bridge on the Android device. There is no Java side here: its statics
// are a table, by class and member, that whoever plays the device fills. A member missing from
// the table throws, as a missing Java member would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// "class.member" to its value; a void method is listed with null.
        /// </summary>
        public static readonly Dictionary<string, object> Statics = new Dictionary<string, object>();

        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Statics[className + "." + fieldName];
        }

        public void CallStatic(string methodName, params object[] args)
        {
            CallStatic<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Console.WriteLine("Java " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return (T)Statics[className + "." + methodName];
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
