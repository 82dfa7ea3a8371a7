// Stand-in for the weak event handler of the vendor's data library (DevExpress.Data.Utils).
using System;

namespace DevExpress.Data.Utils {
    /// <summary>
    /// An event handler that holds its owner weakly: while the owner lives, an event runs onEvent
    /// with it; once the owner is collected, the next event runs onDetach to unsubscribe.
    /// </summary>
    public class WeakEventHandler<TOwner, TEventArgs, THandler> where TOwner : class {
        readonly WeakReference<TOwner> owner;
        readonly Action<TOwner, object, TEventArgs> onEvent;
        readonly Action<WeakEventHandler<TOwner, TEventArgs, THandler>, object> onDetach;

        public WeakEventHandler(TOwner owner, Action<TOwner, object, TEventArgs> onEvent,
            Action<WeakEventHandler<TOwner, TEventArgs, THandler>, object> onDetach,
            Func<WeakEventHandler<TOwner, TEventArgs, THandler>, THandler> createHandler) {
            this.owner = new WeakReference<TOwner>(owner);
            this.onEvent = onEvent;
            this.onDetach = onDetach;
            Handler = createHandler(this);
        }
        public THandler Handler { get; }

        public void OnEvent(object sender, TEventArgs e) {
            if(owner.TryGetTarget(out var target))
                onEvent(target, sender, e);
            else
                onDetach(this, sender);
        }
    }
}
