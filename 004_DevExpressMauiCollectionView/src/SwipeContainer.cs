/*
 * Builds swipeable list items: a SwipeContainer holds an item view and two collections of swipe
 * items, one for the start edge and one for the end edge, plus a full-swipe mode. The container
 * makes itself the parent of its item view and every swipe item, and pushes its binding context
 * down to them. It does this when the context changes, when the container gets a parent, and for
 * items added later. CustomSwipeItem is a swipe item whose content is any View; it passes its own
 * binding context to that view and reports it as a visual child through a hot reload helper.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace DevExpress.Maui.CollectionView {
    public class SwipeContainer : Element {
        public static readonly BindableProperty ItemViewProperty =
            BindingUtils.Instance.CreateBindableProperty((SwipeContainer o) => o.ItemView);
        public static readonly BindableProperty FullSwipeModeProperty =
            BindingUtils.Instance.CreateBindableProperty((SwipeContainer o) => o.FullSwipeMode, FullSwipeMode.Both);
        /// <summary>
        /// The keys stay private, so the collections can only be assigned here; outside code can
        /// read them and edit their contents but cannot swap the instances.
        /// </summary>
        static readonly BindablePropertyKey StartSwipeItemsPropertyKey =
            BindingUtils.Instance.CreateBindablePropertyReadOnly((SwipeContainer o) => o.StartSwipeItems);
        public static readonly BindableProperty StartSwipeItemsProperty = StartSwipeItemsPropertyKey.BindableProperty;
        static readonly BindablePropertyKey EndSwipeItemsPropertyKey =
            BindingUtils.Instance.CreateBindablePropertyReadOnly((SwipeContainer o) => o.EndSwipeItems);
        public static readonly BindableProperty EndSwipeItemsProperty = EndSwipeItemsPropertyKey.BindableProperty;

        internal static void Init() { }

        public View ItemView {
            get { return (View)GetValue(ItemViewProperty); }
            set { SetValue(ItemViewProperty, value); }
        }
        public FullSwipeMode FullSwipeMode {
            get { return (FullSwipeMode)GetValue(FullSwipeModeProperty); }
            set { SetValue(FullSwipeModeProperty, value); }
        }
        public SwipeItemCollection StartSwipeItems { get { return (SwipeItemCollection)GetValue(StartSwipeItemsProperty); } }
        public SwipeItemCollection EndSwipeItems { get { return (SwipeItemCollection)GetValue(EndSwipeItemsProperty); } }

        public SwipeContainer() {
            // Each container gets its own collections, and the handler is attached right after
            // assignment so that items added to them later are picked up.
            SetValue(StartSwipeItemsPropertyKey, new SwipeItemCollection());
            StartSwipeItems.CollectionChanged += ItemsCollectionChanged;
            SetValue(EndSwipeItemsPropertyKey, new SwipeItemCollection());
            EndSwipeItems.CollectionChanged += ItemsCollectionChanged;
        }

        void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Only Add actions are handled.
            if(e.Action == NotifyCollectionChangedAction.Add) {
                foreach(SwipeItemBase item in e.NewItems) {
                    // Passes the container's current context, so an item added after binding gets
                    // it at once instead of waiting for the next context change.
                    MauiReflection.BindableObject.SetInheritedBindingContext(item, BindingContext);
                    item.Parent = this;
                }
            }
        }

        /// <summary>
        /// Pushes the new context to both item collections and the item view before the base
        /// handling runs.
        /// </summary>
        protected override void OnBindingContextChanged() {
            foreach(var item in StartSwipeItems) {
                MauiReflection.BindableObject.SetInheritedBindingContext(item, BindingContext);
            }
            foreach(var item in EndSwipeItems) {
                MauiReflection.BindableObject.SetInheritedBindingContext(item, BindingContext);
            }
            MauiReflection.BindableObject.SetInheritedBindingContext(ItemView, BindingContext);
            base.OnBindingContextChanged();
        }

        protected override void OnParentSet() {
            base.OnParentSet();
            // ItemView is dereferenced here, so it has to be set before the container is given a
            // parent.
            ItemView.Parent = this;
            foreach(var item in StartSwipeItems) {
                item.Parent = this;
            }
            foreach(var item in EndSwipeItems) {
                item.Parent = this;
            }
        }
    }

    /// <summary>
    /// The content attribute lets child markup inside the element be assigned to View.
    /// </summary>
    [ContentProperty("View")]
    public class CustomSwipeItem : SwipeItemBase, IVisualTreeElement {
        public static readonly BindableProperty ViewProperty = BindingUtils.Instance.CreateBindableProperty((CustomSwipeItem o) => o.View, propertyChanged: ViewPropertyChanged);

        internal static void Init() { }

        /// <summary>
        /// Routes the static property callback to the instance, passing the old and new values as
        /// views.
        /// </summary>
        static void ViewPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
            ((CustomSwipeItem)bindable).OnViewChanged(oldValue as View, newValue as View);
        }

        public View View {
            get { return (View)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        void OnViewChanged(View oldView, View newView) {
            // Tells the helper about the child swap, so the visual children it reports stay
            // current.
            hotReloadHelper.OnChildChanged(oldView, newView);
        }

        HotReloadHelper hotReloadHelper;
        public CustomSwipeItem() {
            hotReloadHelper = new HotReloadHelper(this);
        }
        protected override void OnBindingContextChanged() {
            // Forwards this item's context to its content view, so bindings inside the view
            // resolve against the same data.
            MauiReflection.BindableObject.SetInheritedBindingContext(this.View, BindingContext);
            base.OnBindingContextChanged();
        }

        /// <summary>
        /// The visual children come from the helper, which is kept in sync through OnViewChanged.
        /// </summary>
        IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() {
            return hotReloadHelper.GetVisualChildren();
        }
    }
}
