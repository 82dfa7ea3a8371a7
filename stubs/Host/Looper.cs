// The host's main (UI) thread, as Android's main looper: one thread runs every posted action in order,
// MAUI's dispatcher and MainThread post to it, and awaits in the app's code come back to it.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Microsoft.Maui.Dispatching;

namespace Host {
    /// <summary>
    /// One background thread runs queued actions in order as both the SynchronizationContext and
    /// MAUI's dispatcher, so posts and timer ticks land there. Run blocks its caller until the
    /// action ends and rethrows its exception. Where Android would end the process, the first
    /// exception a posted action throws is kept in Crash and later actions are skipped.
    /// </summary>
    public sealed class Looper : SynchronizationContext, IDispatcher {
        [ThreadStatic] static Looper current;
        readonly BlockingCollection<Action> queue = new();
        readonly Thread thread;
        int busy;
        DateTime lastRun = DateTime.UtcNow;

        public Looper(string name) {
            thread = new Thread(Loop) { Name = name, IsBackground = true };
            thread.Start();
        }

        public static Looper Current => current;
        /// <summary>Set when an action ended with an exception: the app has crashed.</summary>
        public Exception Crash { get; private set; }
        public bool IsDispatchRequired => current != this;

        void Loop() {
            current = this;
            SetSynchronizationContext(this);
            foreach(var action in queue.GetConsumingEnumerable()) {
                Interlocked.Exchange(ref busy, 1);
                try {
                    if(Crash == null)
                        action();
                } catch(Exception e) {
                    Crash ??= e;
                } finally {
                    lastRun = DateTime.UtcNow;
                    Interlocked.Exchange(ref busy, 0);
                }
            }
        }

        public bool Dispatch(Action action) {
            if(queue.IsAddingCompleted)
                return false;
            queue.Add(action);
            return true;
        }
        public bool DispatchDelayed(TimeSpan delay, Action action) {
            System.Threading.Tasks.Task.Delay(delay).ContinueWith(_ => Dispatch(action));
            return true;
        }
        public IDispatcherTimer CreateTimer() => new Timer(this);

        public override void Post(SendOrPostCallback d, object state) => Dispatch(() => d(state));
        public override void Send(SendOrPostCallback d, object state) {
            if(current == this) d(state);
            else Run(() => d(state));
        }

        /// <summary>Runs the action on the loop and waits for it; its exception is thrown here.</summary>
        public void Run(Action action) {
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Dispatch(() => {
                try { action(); } catch(Exception e) { error = e; } finally { done.Set(); }
            });
            done.Wait();
            if(error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(error);
        }

        /// <summary>Waits until the loop has had nothing to run for the quiet time.</summary>
        public void WaitIdle(TimeSpan quiet) {
            while(queue.Count > 0 || Volatile.Read(ref busy) == 1 || DateTime.UtcNow - lastRun < quiet)
                Thread.Sleep(10);
        }

        public void Quit() => queue.CompleteAdding();

        public sealed class Provider : IDispatcherProvider {
            public IDispatcher GetForCurrentThread() => current;
        }

        sealed class Timer : IDispatcherTimer {
            readonly Looper looper;
            System.Threading.Timer timer;
            public Timer(Looper looper) { this.looper = looper; }
            public TimeSpan Interval { get; set; }
            public bool IsRepeating { get; set; } = true;
            public bool IsRunning => timer != null;
            public event EventHandler Tick;
            public void Start() {
                Stop();
                timer = new System.Threading.Timer(_ => looper.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
            }
            public void Stop() {
                timer?.Dispose();
                timer = null;
            }
            void OnTick() {
                if(!IsRunning) return;
                if(!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
