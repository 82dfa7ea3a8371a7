/*
 * Fills an auto-complete editor's items from work that a subscriber supplies and that runs on a
 * task. When the user types text at or above CharacterCountThreshold, the provider runs the
 * request at once or after a one-shot timer of RequestDelay milliseconds. Every text change and
 * every submit first stops that timer and cancels the running request. RunRequest raises
 * ItemsRequested to get a delegate, and RequestItem runs that delegate and hands its result to the
 * editor. The provider and RequestItem share the running-request counter and the current
 * CancellationTokenSource under one lock, and these decide when the loading indicator goes off.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    public class AsyncItemsSourceProvider : ItemsSourceProviderBase {
        public static readonly BindableProperty CharacterCountThresholdProperty;
        public static readonly BindableProperty RequestDelayProperty;
        static readonly BindableRegistrar<AsyncItemsSourceProvider> registrar;
        /// <summary>
        /// Guards creating and disposing waitTimer, because the timer callback runs on a
        /// thread-pool thread while text changes arrive from the editor.
        /// </summary>
        object waitTimerLock = new object();
        Timer waitTimer;
        object runningRequestCountLock = new object();
        /// <summary>
        /// Counts RequestItem runs that have started and not yet finished their task, and is read
        /// only under runningRequestCountLock.
        /// </summary>
        int runningRequestsCount;
        [Obsolete]
        bool useSuggestionsRequested;
        [Obsolete]
        EventHandler<SuggestionsRequestEventArgs> suggestionsRequested;
        static AsyncItemsSourceProvider() {
            registrar = BindableRegistrar.New<AsyncItemsSourceProvider>();
            // With the default of 1, any non-empty typed text is long enough to start a request.
            CharacterCountThresholdProperty = registrar.Create(p => p.CharacterCountThreshold).WithDefaultValue(1).AsProperty();
            RequestDelayProperty = registrar.Create(p => p.RequestDelay).AsProperty();
        }
        public int CharacterCountThreshold {
            get => (int)GetValue(CharacterCountThresholdProperty);
            set => SetValue(CharacterCountThresholdProperty, value);
        }
        public int RequestDelay {
            get => (int)GetValue(RequestDelayProperty);
            set => SetValue(RequestDelayProperty, value);
        }
        CancellationTokenSource CancellationTokenSource { get; set; }

        public event EventHandler<ItemsRequestEventArgs> ItemsRequested;

        protected override void OnEditorSet() {
            base.OnEditorSet();
            // Manual mode leaves IsLoadingInProgress to this class, which sets it in
            // RequestItem.Run and clears it on submit, on empty or short text, or when the last
            // request finishes.
            Editor.LoadingProgressMode = LoadingProgressMode.Manual;
        }
        protected override void OnEditorSubmitted(object sender, EventArgs e) {
            StopTimer();
            CancelRequest();
            Editor.IsLoadingInProgress = false;
            if (Editor.IsDropDownOpen) {
                Editor.IsDropDownOpen = false;
            }
        }
        /// <summary>
        /// Stopping and cancelling first means that only the latest text can produce items,
        /// whatever the reason for the change.
        /// </summary>
        protected override void OnEditorTextChanged(object sender, AutoCompleteEditTextChangedEventArgs e) {
            StopTimer();
            CancelRequest();
            if (string.IsNullOrEmpty(Editor.Text)) {
                if (Editor.IsLoadingInProgress || Editor.IsDropDownOpen) {
                    Editor.IsLoadingInProgress = false;
                    Editor.IsDropDownOpen = false;
                }
                return;
            }
            // Changes not caused by input return here after the cancel above, so no new request
            // starts for them.
            if (e.Reason != TextChangedReason.Input) {
                return;
            }
            // For example, with a threshold of 3, "ab" clears the items and closes the drop-down,
            // while "abc" starts a request.
            if (Editor.Text?.Length >= CharacterCountThreshold) {
                if (RequestDelay > 0) {
                    StartTimer();
                }
                else {
                    RunRequest();
                }
            }
            else {
                Editor.ItemsSource = null;
                Editor.IsLoadingInProgress = false;
                Editor.IsDropDownOpen = false;
            }
        }

        void StartTimer() {
            lock(waitTimerLock) {
                // The due time is RequestDelay milliseconds and the period is 0, so the callback
                // fires once; callers stop the previous timer first.
                waitTimer = new Timer(SearchTimerCallback, null, RequestDelay, 0);
            }
        }
        void StopTimer() {
            lock(waitTimerLock) {
                if (waitTimer == null)
                    return;
                waitTimer.Dispose();
                waitTimer = null;
            }
        }
        /// <summary>
        /// Disposes the timer that has just fired, then replaces any running request with one for
        /// the current editor text.
        /// </summary>
        void SearchTimerCallback(object state) {
            StopTimer();
            CancelRequest();
            RunRequest();
        }
        void CancelRequest() {
            lock(runningRequestCountLock) {
                if (CancellationTokenSource == null)
                    return;
                // The source is cancelled and dropped only while a request is counted as running;
                // otherwise it is kept until RunRequest replaces it.
                if (runningRequestsCount != 0) {
                    CancellationTokenSource.Cancel();
                    CancellationTokenSource.Dispose();
                    CancellationTokenSource = null;
                }
            }
        }
        void RunRequest() {
            CancellationToken token;
            lock(runningRequestCountLock) {
                // Each run gets a new source under the lock, so CancelRequest and RequestItem
                // always see the source that belongs to the latest run.
                CancellationTokenSource = new CancellationTokenSource();
                token = CancellationTokenSource.Token;
            }
            Func<IEnumerable> request = RaiseCreateAsyncItemsSourceRequest(token);
            // If there is no subscriber, or no subscriber set Request, nothing runs and the
            // loading state is left as it is.
            if (request == null)
                return;
            RequestItem.Run(this, request, token);
        }
        Func<IEnumerable> RaiseCreateAsyncItemsSourceRequest(CancellationToken cancellationToken) {
            if (ItemsRequested == null)
                return null;
            // The handler receives the current text and this run's token, and returns its work
            // through e.Request instead of running it here.
            var e = new ItemsRequestEventArgs(Editor.Text, cancellationToken);
            ItemsRequested(this, e);
            return e.Request;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use ItemsRequested instead.")]
        public event EventHandler<SuggestionsRequestEventArgs> SuggestionsRequested {
            add {
                // The first legacy subscriber adds one bridge to ItemsRequested that copies text
                // and token into the old args and copies their Request back. Later subscribers
                // only join the legacy delegate.
                if (!useSuggestionsRequested) {
                    useSuggestionsRequested = true;
                    ItemsRequested += (s, e) => {
                        var args = new SuggestionsRequestEventArgs(e.Text, e.CancellationToken);
                        suggestionsRequested?.Invoke(s, args);
                        e.Request = args.Request;
                    };
                }
                suggestionsRequested += value;
            }
            remove => suggestionsRequested -= value;
        }

        /// <summary>
        /// Holds one run's delegate and token, and takes the editor at creation so the result goes
        /// to the editor that was current when the run started.
        /// </summary>
        class RequestItem {
            readonly AsyncItemsSourceProvider provider;
            readonly AutoCompleteEditBase editor;

            public static void Run(AsyncItemsSourceProvider behavior, Func<IEnumerable> request, CancellationToken token) {
                var item = new RequestItem(behavior, request, token);
                // Passes Run to the editor dispatcher's DispatchIfRequered.
                item.editor.Dispatcher.DispatchIfRequered(item.Run);
            }
            RequestItem(AsyncItemsSourceProvider behavior, Func<IEnumerable> request, CancellationToken token) {
                provider = behavior;
                editor = behavior.Editor;
                Request = request;
                Token = token;
            }

            public Func<IEnumerable> Request { get; }
            public CancellationToken Token { get; }

            public async void Run() {
                // The count is raised before the task starts, so a CancelRequest made meanwhile
                // treats this run as running and cancels it.
                lock(provider.runningRequestCountLock)
                    provider.runningRequestsCount++;
                editor.IsLoadingInProgress = true;
                var task = new Task<IEnumerable>(() => {
                    var source = Request();
                    // A result produced after cancellation is replaced with null.
                    if (Token.IsCancellationRequested)
                        return null;
                    return source;
                });
                task.Start();
                var items = await task;
                lock(provider.runningRequestCountLock)
                    provider.runningRequestsCount--;
                // A cancelled run leaves ItemsSource and the loading flag alone; the newer run
                // that cancelled it sets them.
                if (Token.IsCancellationRequested)
                    return;
                editor.ItemsSource = items;
                // Only the last run to finish disposes the source and clears loading. For example,
                // A is running with a count of 1. A text change cancels A and starts B, so the
                // count is 2. A then finishes with a count of 1 and returns as cancelled. B
                // finishes with a count of 0, sets the items and clears the state.
                lock(provider.runningRequestCountLock) {
                    if (provider.runningRequestsCount == 0 && provider.CancellationTokenSource != null) {
                        provider.CancellationTokenSource.Dispose();
                        provider.CancellationTokenSource = null;
                    }
                    if (provider.runningRequestsCount == 0)
                        editor.IsLoadingInProgress = false;
                }
            }
        }
    }
}
