// Stand-in for Android's main looper (the UI thread's message queue) as Xamarin.Forms.Platform.Android uses it:
// BeginInvokeOnMainThread, timers, the animation ticker and await continuations all post here, and the thread
// that runs the loop (the launcher's main thread, or a test's thread) is the UI thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    internal static class MainLoop
    {
        static readonly object s_gate = new object();
        static readonly Queue<Action> s_queue = new Queue<Action>();
        static int s_mainThreadId = -1;
        static bool s_quit;
        static TimeSpan? s_quietFor;
        static int s_running;

        // A new start of the app is a new process on a phone: what the old one had queued is dropped, and its
        // timers stop posting.
        public static int Generation { get; private set; }

        public static bool IsMainThread => Environment.CurrentManagedThreadId == s_mainThreadId;

        public static void Post(Action action)
        {
            lock (s_gate)
            {
                s_queue.Enqueue(action);
                Monitor.PulseAll(s_gate);
            }
        }

        // Posts for the current generation only: a callback of an earlier start is dropped.
        public static void PostForGeneration(int generation, Action action)
        {
            Post(() =>
            {
                if (generation == Generation)
                    action();
            });
        }

        // Makes the calling thread the UI thread, with a synchronization context that posts into the queue.
        public static void BindToCurrentThread()
        {
            s_mainThreadId = Environment.CurrentManagedThreadId;
            if (!(SynchronizationContext.Current is MainThreadSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new MainThreadSynchronizationContext());
        }

        // The main thread's synchronization context is current while the phone's code runs on the calling thread,
        // and the thread's own comes back after (a test's thread has its runner's).
        public static IDisposable Enter()
        {
            var previous = SynchronizationContext.Current;
            BindToCurrentThread();
            return new Restore(previous);
        }

        sealed class Restore : IDisposable
        {
            readonly SynchronizationContext _previous;

            public Restore(SynchronizationContext previous) => _previous = previous;

            public void Dispose() => SynchronizationContext.SetSynchronizationContext(_previous);
        }

        public static void Reset()
        {
            lock (s_gate)
            {
                s_queue.Clear();
                s_quit = false;
                s_quietFor = null;
                Generation++;
            }
        }

        public static void Quit()
        {
            lock (s_gate)
            {
                s_quit = true;
                Monitor.PulseAll(s_gate);
            }
        }

        // Runs queued work on the calling thread until done() holds (true) or the time is up (false).
        // Whether a thread is running the queue now (the launcher's loop, or a RunUntil).
        public static bool IsRunning => Volatile.Read(ref s_running) > 0;

        public static bool RunUntil(Func<bool> done, TimeSpan timeout)
        {
            using (Enter())
            {
                Interlocked.Increment(ref s_running);
                try
                {
                    return Run(done, timeout);
                }
                finally
                {
                    Interlocked.Decrement(ref s_running);
                }
            }
        }

        static bool Run(Func<bool> done, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                if (done())
                    return true;
                var left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return false;
                Action next = null;
                lock (s_gate)
                {
                    if (s_queue.Count == 0)
                        Monitor.Wait(s_gate, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50));
                    if (s_queue.Count > 0)
                        next = s_queue.Dequeue();
                }
                next?.Invoke();
            }
        }

        // Runs queued work until Quit, or until the queue has had nothing to do for the time QuitWhenQuiet gave.
        public static void Loop()
        {
            using (Enter())
            {
                Interlocked.Increment(ref s_running);
                try
                {
                    Run();
                }
                finally
                {
                    Interlocked.Decrement(ref s_running);
                }
            }
        }

        static void Run()
        {
            var lastWork = DateTime.UtcNow;
            while (true)
            {
                Action next = null;
                lock (s_gate)
                {
                    if (s_quit)
                        return;
                    if (s_queue.Count == 0)
                        Monitor.Wait(s_gate, TimeSpan.FromMilliseconds(100));
                    if (s_queue.Count > 0)
                        next = s_queue.Dequeue();
                }
                if (next != null)
                {
                    next();
                    lastWork = DateTime.UtcNow;
                }
                else if (s_quietFor.HasValue && DateTime.UtcNow - lastWork >= s_quietFor.Value)
                    return;
            }
        }

        public static void QuitWhenQuiet(TimeSpan quietFor)
        {
            lock (s_gate)
            {
                s_quietFor = quietFor;
                Monitor.PulseAll(s_gate);
            }
        }
    }

    internal sealed class MainThreadSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => MainLoop.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (MainLoop.IsMainThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                MainLoop.Post(() =>
                {
                    try { d(state); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
