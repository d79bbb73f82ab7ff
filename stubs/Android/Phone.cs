// Stand-in for the phone itself: its main thread, the launcher that starts the MainLauncher
// activity, the foreground activity's pause and resume, the app's databases folder, and the
// browser, maps and dialer that Device.OpenUri hands a URI to. One line on stdout per event.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;

namespace Android
{
    public static class Phone
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly Thread mainThread;

        static Phone()
        {
            mainThread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true, Name = "main" };
            mainThread.Start();
        }

        public static string DatabasesFolder { get; set; } = Path.Combine(Path.GetTempPath(), "norraro-" + Environment.ProcessId, "databases");

        public static Activity ForegroundActivity { get; private set; }

        /// <summary>
        /// The last URI handed to the browser, maps or dialer.
        /// </summary>
        public static Uri LastOpenedUri { get; set; }

        public static bool IsMainThread => Thread.CurrentThread == mainThread;

        public static void Post(Action action) => queue.Add(action);

        public static void Log(string line) => Console.WriteLine(line);

        /// <summary>
        /// Starts the activity of the assembly marked MainLauncher, as the phone's launcher does.
        /// </summary>
        public static void Launch(Assembly app)
        {
            StartActivity(app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        }

        internal static void StartActivity(Type type)
        {
            Post(() =>
            {
                var activity = (Activity)Activator.CreateInstance(type);
                ForegroundActivity = activity;
                Log("started " + type.Name);
                activity.Create();
            });
        }

        public static Task Pause() => Run(() => ForegroundActivity.Pause());

        public static Task Resume() => Run(() => ForegroundActivity.Resume());

        internal static void Open(Uri uri)
        {
            LastOpenedUri = uri;
            Log("open " + uri);
        }

        /// <summary>
        /// Runs on the main thread, as a touch on the screen does.
        /// </summary>
        public static Task Run(Action action) => Run(() => { action(); return true; });

        public static Task<T> Run<T>(Func<T> read)
        {
            var done = new TaskCompletionSource<T>();
            Post(() =>
            {
                try
                {
                    done.SetResult(read());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));
        }
    }
}
