// Stand-in for the phone's Java side as the scripts reach it through AndroidJNI: classes, fields
// and methods are handles to their names; the current activity is an instance of the game's own
// activity class, which is any class outside Unity's com/unity3d/ package, and a void call on it
// prints the method and its int argument.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct jvalue
    {
        public int i;
    }

    public static class AndroidJNI
    {
        private static readonly List<string[]> handles = new List<string[]>();

        private static IntPtr Handle(params string[] entry)
        {
            for (int i = 0; i < handles.Count; i++)
            {
                if (string.Join("\n", handles[i]) == string.Join("\n", entry))
                    return new IntPtr(i + 1);
            }
            handles.Add(entry);
            return new IntPtr(handles.Count);
        }

        private static string[] Entry(IntPtr handle)
        {
            int i = handle.ToInt32() - 1;
            return i >= 0 && i < handles.Count ? handles[i] : new string[] { "", "", "" };
        }

        public static int AttachCurrentThread()
        {
            return 0;
        }

        public static IntPtr FindClass(string name)
        {
            return Handle("class", name, "");
        }

        public static IntPtr GetStaticFieldID(IntPtr cls, string name, string sig)
        {
            return Handle("field", Entry(cls)[1], name);
        }

        public static IntPtr GetStaticObjectField(IntPtr cls, IntPtr field)
        {
            if (Entry(field)[2] == "currentActivity")
                return Handle("activity", "", "");
            return IntPtr.Zero;
        }

        public static IntPtr GetMethodID(IntPtr cls, string name, string sig)
        {
            return Handle("method", name, sig);
        }

        public static bool IsInstanceOf(IntPtr obj, IntPtr cls)
        {
            return Entry(obj)[0] == "activity" && Entry(cls)[0] == "class" && !Entry(cls)[1].StartsWith("com/unity3d/");
        }

        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            string[] method = Entry(methodID);
            Engine.Output("android " + method[1] + (method[2].StartsWith("(I)") ? " " + args[0].i : ""));
        }
    }
}
