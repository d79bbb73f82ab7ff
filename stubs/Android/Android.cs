// Stand-in for the Android types that the head calls: activities and their attribute, the
// context's databases, the cookie store, bundles and the manifest enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Content.Context
    {
        /// <summary>
        /// The layout that SetContentView was given.
        /// </summary>
        public int ContentView { get; private set; }

        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        /// <summary>
        /// Only records the id and logs it. Unlike Android, which inflates the layout into the
        /// activity's window, nothing is shown.
        /// </summary>
        public void SetContentView(int layoutResID)
        {
            ContentView = layoutResID;
            Phone.Log($"{GetType().Name} shows layout 0x{layoutResID:x8}");
        }

        internal void Create() => OnCreate(null);
        internal void Pause() => OnPause();
        internal void Resume() => OnResume();
    }

    public class Application : Content.Context
    {
        public static Content.Context Context { get; } = new Application();
    }
}

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// Deletes the file of that name from the app's databases folder.
        /// </summary>
        public bool DeleteDatabase(string name)
        {
            // Deletes just this one file, whereas Android's DeleteDatabase also removes the
            // database's journal and WAL side files.
            var path = Path.Combine(Phone.DatabasesFolder, name);
            if (!File.Exists(path))
                return false;
            File.Delete(path);
            return true;
        }

        public void StartActivity(Type type) => Phone.StartActivity(type);
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Webkit
{
    public class CookieManager
    {
        public static CookieManager Instance { get; } = new CookieManager();

        readonly List<string> cookies = new List<string>();

        public void SetCookie(string url, string value)
        {
            lock (cookies)
                cookies.Add(url + " " + value);
        }

        public bool HasCookies()
        {
            lock (cookies)
                return cookies.Count > 0;
        }

        public void RemoveAllCookie()
        {
            lock (cookies)
                cookies.Clear();
        }
    }
}
