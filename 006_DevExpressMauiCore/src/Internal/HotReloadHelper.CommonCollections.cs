/*
 * Reports an owner element's children to MAUI's VisualDiagnostics. Single children go through
 * OnChildChanged, which sets or clears Parent, records the child for GetVisualChildren and reports
 * the change. Child collections are reported through OnChildrenCollectionChanged and, for clears,
 * through a Clearing subscription. Every report passes through VisualDiagnosticsHelper, which a
 * test can redirect to its own IVisualDiagnostics.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {

    public class HotReloadHelper {
        readonly Element owner;

        /// <summary>
        /// Holds only children passed to OnChildChanged; collection children are reported but not
        /// stored.
        /// </summary>
        List<IVisualTreeElement> children = new List<IVisualTreeElement>(1);

        public HotReloadHelper(Element owner) {
            this.owner = owner;
        }

        void AddChild(View child, bool setParent = true) {
            if(setParent)
                child.Parent = owner;

            children.Add(child);
            VisualDiagnosticsHelper.OnChildAdded(owner, child);
        }

        void RemoveChild(View child, bool clearParent = true) {
            children.Remove(child);

            if(clearParent)
                child.Parent = null;

            // The child is reported at logical index 0 whatever its position was.
            VisualDiagnosticsHelper.OnChildRemoved(owner, child, 0);
        }

        /// <summary>
        /// A standard ObservableCollection clear raises Reset with no OldItems, so
        /// OnChildrenCollectionChanged cannot report those children. This handler reports each item
        /// the list still holds when it runs, with its index.
        /// </summary>
        void OnChildrenClearing<TItem>(object sender, System.EventArgs e) where TItem : IVisualTreeElement {
            var list = (IList<TItem>)sender;
            for(int i = 0; i < list.Count; i++) {
                VisualDiagnosticsHelper.OnChildRemoved(owner, list[i], i);
            }
        }

        /// <summary>
        /// Removal runs before addition, so when a child is replaced the old one is reported gone
        /// before the new one is added.
        /// </summary>
        public void OnChildChanged(View oldChild, View newChild) {
            if(oldChild != null)
                RemoveChild(oldChild);

            if(newChild != null)
                AddChild(newChild);
        }

        public IReadOnlyList<IVisualTreeElement> GetVisualChildren() {
            return children;
        }

        public void OnChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if(!Debugger.IsAttached && !VisualDiagnosticsHelper.IsInTest)
                return;

            if(e.OldItems != null) {
                for(int i = 0; i < e.OldItems.Count; i++) {
                    // Removed items are reported at OldStartingIndex plus their offset; added
                    // items are reported without an index.
                    VisualDiagnosticsHelper.OnChildRemoved(owner, (IVisualTreeElement)e.OldItems[i], e.OldStartingIndex + i);
                }
            }
            if(e.NewItems != null) {
                foreach(IVisualTreeElement element in e.NewItems) {
                    VisualDiagnosticsHelper.OnChildAdded(owner, element);
                }
            }
        }
        public void SubscribeChildren<TItem>(ObservableCollection<TItem> children) where TItem : IVisualTreeElement {
            if(!Debugger.IsAttached && !VisualDiagnosticsHelper.IsInTest)
                return;

            if(children is DXObservableCollection<TItem> collection) {
                collection.Clearing += OnChildrenClearing<TItem>;
            } else if(children is ObservableCollectionCore<TItem> core) {
                core.Clearing += OnChildrenClearing<TItem>;
            }
        }
        /// <summary>
        /// This has no debugger gate, so it runs even when SubscribeChildren returned early. The
        /// generic method group matches the handler added for the same TItem.
        /// </summary>
        public void UnsubscribeChildren<TItem>(ObservableCollection<TItem> children) where TItem : IVisualTreeElement {
            if(children is DXObservableCollection<TItem> collection) {
                collection.Clearing -= OnChildrenClearing<TItem>;
            } else if(children is ObservableCollectionCore<TItem> core) {
                core.Clearing -= OnChildrenClearing<TItem>;
            }
        }

        public interface IVisualDiagnostics {
            void OnChildAdded(IVisualTreeElement parent, IVisualTreeElement child);
            void OnChildRemoved(IVisualTreeElement parent, IVisualTreeElement child, int oldLogicalIndex);
        }

        public class VisualDiagnosticsHelper {
            internal static bool IsInTest { get; set; }

            /// <summary>
            /// Set only through TestSetService; while it is null, reports go to MAUI's
            /// VisualDiagnostics.
            /// </summary>
            static IVisualDiagnostics service;
            internal static void TestSetService(IVisualDiagnostics value) => service = value;
            internal static void TestClearService() => service = null;

            public static void OnChildAdded(IVisualTreeElement parent, IVisualTreeElement child) {
                if(service is null) {
                    VisualDiagnostics.OnChildAdded(parent, child);
                    return;
                }
                service.OnChildAdded(parent, child);
            }
            public static void OnChildRemoved(IVisualTreeElement parent, IVisualTreeElement child, int oldLogicalIndex) {
                if(service is null) {
                    VisualDiagnostics.OnChildRemoved(parent, child, oldLogicalIndex);
                    return;
                }
                service.OnChildRemoved(parent, child, oldLogicalIndex);
            }
        }
    }
}
