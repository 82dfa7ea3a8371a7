// Stand-in for the vendor's native tab control (DevExpress.Android.Navigation.Tabcontrol, .Tabs.Models, .Tabs.Views, .Common):
// the TabControl asks its adapter for the header models and page views, shows the selected page in its pager (the other
// pages are gone), keeps its settings, and raises TabItemTapped and TabItemSelected as a finger on a header or a swipe
// on the pager would (SimulateHeaderTap, SimulateSwipe; on the host's screen `tap NAME HEADER`, `swipe NAME left|right`).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using DevExpress.Android.Navigation.Common;
using DevExpress.Android.Navigation.Tabs.Models;
using DevExpress.Android.Navigation.Tabs.Views;

namespace DevExpress.Android.Navigation.Common {
    public enum HeaderElements { Default, Text, Icon, TextAndIcon }
    public enum Position { Default, Top, Bottom, Left, Right }
}

namespace DevExpress.Android.Navigation.Tabs.Models {
    /// <summary>A header size: an absolute size, or star or auto, with its bounds.</summary>
    public partial class TabSize : Java.Lang.Object {
        public TabSize(float size, float minSize, float maxSize, bool isStar, bool isAuto) {
            Size = size; MinSize = minSize; MaxSize = maxSize; IsStar = isStar; IsAuto = isAuto;
        }
        public float Size { get; }
        public float MinSize { get; }
        public float MaxSize { get; }
        public bool IsStar { get; }
        public bool IsAuto { get; }
    }

    /// <summary>How headers look; an item's own appearance keeps only what was set on it (a Reset drops it).</summary>
    public partial class HeaderItemAppearance : Java.Lang.Object {
        public int? ItemHeaderColor { get; set; }
        public int? IconColor { get; set; }
        public int? SelectedItemHeaderColor { get; set; }
        public int? SelectedIconColor { get; set; }
        public int? SelectedItemHeaderBackgroundColor { get; set; }
        public global::Android.Graphics.Typeface ItemHeaderFont { get; set; }
        public float? ItemHeaderFontSize { get; set; }
        public float? ItemHeaderIconSpacing { get; set; }
        public Padding ItemHeaderPadding { get; set; }
        public float ItemCornerRadius { get; set; } = -1f;
        public void ResetItemHeaderColor() => ItemHeaderColor = null;
        public void ResetIconColor() => IconColor = null;
        public void ResetSelectedItemHeaderColor() => SelectedItemHeaderColor = null;
        public void ResetSelectedIconColor() => SelectedIconColor = null;
        public void ResetSelectedItemHeaderBackgroundColor() => SelectedItemHeaderBackgroundColor = null;
        public void ResetItemHeaderFont() => ItemHeaderFont = null;
        public void ResetItemHeaderFontSize() => ItemHeaderFontSize = null;
        public void ResetItemHeaderIconSpacing() => ItemHeaderIconSpacing = null;
    }

    /// <summary>One tab's header: its text and icon, or a view of its own, and its settings.</summary>
    public partial class HeaderItemModel : Java.Lang.Object {
        public HeaderItemModel(string text, global::Android.Graphics.Drawables.Drawable icon) { Text = text; Icon = icon; }
        public string Text { get; set; }
        public global::Android.Graphics.Drawables.Drawable Icon { get; set; }
        public View View { get; set; }
        public HeaderElements HeaderVisibleElements { get; set; }
        public Position HeaderIconPosition { get; set; }
        public HeaderItemAppearance HeaderItemAppearance { get; } = new HeaderItemAppearance();
        public TabSize HeaderHeight { get; private set; }
        public TabSize HeaderWidth { get; private set; }
        public void SetHeaderHeight(TabSize size) => HeaderHeight = size;
        public void SetHeaderWidth(TabSize size) => HeaderWidth = size;
    }
}

namespace DevExpress.Android.Navigation.Tabs.Views {
    /// <summary>The row of headers; a header model that brings a view of its own shows that view.</summary>
    public partial class HeaderPanel : global::Android.Widget.FrameLayout {
        public HeaderPanel(Context context) : base(context) { }
        public IList<HeaderItemModel> Headers { get; private set; } = new List<HeaderItemModel>();
        public void SetHeaders(IList<HeaderItemModel> headers) {
            RemoveAllViews();
            Headers = headers ?? new List<HeaderItemModel>();
            foreach(var header in Headers)
                if(header?.View != null)
                    AddView(header.View);
        }
    }
}

namespace DevExpress.Android.Navigation.Tabcontrol {
    /// <summary>What the tab control asks for its tabs; it listens to the adapter's changes.</summary>
    public interface ITabControlAdapter {
        int ItemsCount { get; }
        bool IsFragmentAdapter { get; }
        Java.Lang.Object FragmentManager { get; set; }
        void AddItemsSetChangedListener(IItemsChangedListener listener);
        void ClearItemsSetChangedListener();
        Java.Lang.Object GetFragment(int index);
        HeaderItemModel GetHeaderView(ViewGroup container, int index);
        IList<HeaderItemModel> GetHeaderViews(ViewGroup container);
        View GetView(ViewGroup container, int index);

        public interface IItemsChangedListener {
            void OnAddItem(int index);
            void OnRemoveItem(int index);
            void OnSetItem(int index);
            void OnClearItems();
            void OnContentTemplateChanged();
            void OnHeaderTemplateChanged();
            void OnContentChanged(int index);
            void OnHeaderContentChanged(int index);
        }
    }

    public partial class TabControlAppearance : Java.Lang.Object {
        public HeaderItemAppearance HeaderItemAppearance { get; } = new HeaderItemAppearance();
        public Padding HeaderPanelPadding { get; set; }
        public int HeaderIndicatorColor { get; set; }
        public float HeaderIndicatorHeight { get; set; }
        public bool HeaderIndicatorVisibility { get; set; } = true;
        public float HeaderPanelItemSpacing { get; set; }
        public float HeaderPanelIndent { get; set; }
        public int HeaderPanelBackgroundColor { get; set; }
        public float HeaderPanelShadowHeight { get; set; }
        public int HeaderPanelShadowColorStart { get; set; }
        public int HeaderPanelShadowRadius { get; set; }
        public bool HeaderPanelShadowVisibility { get; set; } = true;
    }

    public partial class TabControlHeaderSettings : Java.Lang.Object {
        public HeaderElements ItemHeaderVisibleElements { get; set; }
        public Position ItemHeaderIconPosition { get; set; }
        public TabSize ItemHeaderHeight { get; set; }
        public TabSize ItemHeaderWidth { get; set; }
    }

    /// <summary>A header tap that a listener may cancel, so the tab is not selected.</summary>
    public partial class TabItemTapInfo : Java.Lang.Object {
        public bool Cancel { get; set; }
    }

    public partial class TabControl : global::Android.Widget.FrameLayout, global::Android.Stubs.IScreenView {
        readonly ItemsListener listener;
        readonly HeaderPanel headerPanel;
        readonly AndroidX.ViewPager.Widget.ViewPager pager;
        ITabControlAdapter adapter;
        int selectedItemIndex;

        public TabControl(Context context) : base(context) {
            listener = new ItemsListener(this);
            headerPanel = new HeaderPanel(context);
            pager = new AndroidX.ViewPager.Widget.ViewPager(context);
            pager.AddOnPageChangeListener(new PageListener(this));
            AddView(headerPanel);
            AddView(pager);
        }

        public TabControlAppearance Appearance { get; } = new TabControlAppearance();
        public TabControlHeaderSettings HeaderSettings { get; } = new TabControlHeaderSettings();
        public int IndicatorScrollAlignment { get; set; }
        public Position HeaderPanelPosition { get; set; }
        public int HeaderPanelContentAlignment { get; set; }
        public float HeaderPanelHeight { get; set; }
        public float HeaderPanelMinHeight { get; set; }
        public float HeaderPanelMaxHeight { get; set; }
        public float HeaderPanelWidth { get; set; }
        public float HeaderPanelMinWidth { get; set; }
        public float HeaderPanelMaxWidth { get; set; }
        public bool ScrollAnimationEnabled { get; set; } = true;
        public bool SwipeEnabled { get; set; } = true;

        /// <summary>A new adapter is listened to and its tabs are shown; the old one is no longer listened to.</summary>
        public ITabControlAdapter Adapter {
            get => adapter;
            set {
                adapter?.ClearItemsSetChangedListener();
                adapter = value;
                adapter?.AddItemsSetChangedListener(listener);
                Reload();
            }
        }
        int Count => adapter?.ItemsCount ?? 0;

        /// <summary>
        /// Selecting another tab raises TabItemSelected and shows its page. While there are no tabs the index is
        /// kept for when they come; with tabs, an index outside them is not taken.
        /// </summary>
        public int SelectedItemIndex {
            get => selectedItemIndex;
            set {
                if(Count > 0 && (value < 0 || value >= Count))
                    return;
                Select(value);
            }
        }

        public event EventHandler<TabItemSelectedEventArgs> TabItemSelected;
        public event EventHandler<TabItemTappedEventArgs> TabItemTapped;

        void Select(int index) {
            int old = selectedItemIndex;
            selectedItemIndex = index;
            pager.CurrentItem = index;
            if(old != index)
                TabItemSelected?.Invoke(this, new TabItemSelectedEventArgs(index, old));
        }

        /// <summary>Asks the adapter for every header and page again; a selection past the last tab moves to it.</summary>
        void Reload() {
            headerPanel.SetHeaders(Count > 0 ? adapter.GetHeaderViews(headerPanel) : null);
            pager.SetPages(Enumerable.Range(0, Count).Select(i => adapter.GetView(pager, i)).ToList());
            if(Count > 0 && selectedItemIndex >= Count)
                Select(Count - 1);
            else if(Count > 0 && selectedItemIndex < 0)
                Select(0);
            else
                pager.CurrentItem = selectedItemIndex;
        }

        /// <summary>A finger on the header of the tab: the listeners hear the tap and, unless one cancels it, the tab is selected.</summary>
        public void SimulateHeaderTap(int index) {
            var info = new TabItemTapInfo();
            TabItemTapped?.Invoke(this, new TabItemTappedEventArgs(index, info));
            if(!info.Cancel)
                SelectedItemIndex = index;
        }
        /// <summary>A swipe on the pager (when swiping is enabled): to the next tab (left) or the previous one (right).</summary>
        public void SimulateSwipe(bool toNext) {
            if(SwipeEnabled)
                pager.SimulateSwipe(toNext);
        }

        public HeaderItemModel GetHeader(int index) => index >= 0 && index < headerPanel.Headers.Count ? headerPanel.Headers[index] : null;

        IEnumerable<string> global::Android.Stubs.IScreenView.ScreenLines {
            get {
                var headers = headerPanel.Headers.Select((h, i) => (h?.Text is { Length: > 0 } t ? t : $"#{i + 1}") is var text && i == selectedItemIndex ? $"[{text}]" : text);
                yield return "tabs: " + string.Join(" | ", headers);
            }
        }
        bool global::Android.Stubs.IScreenView.ShowsContent => true;
        bool global::Android.Stubs.IScreenView.Act(string action, string[] words) {
            string text = string.Join(" ", words);
            switch(action) {
                case "tap" or "pick":
                    int index = headerPanel.Headers.ToList().FindIndex(h => string.Equals(h?.Text, text, StringComparison.OrdinalIgnoreCase));
                    if(index < 0 && text.StartsWith("#") && int.TryParse(text.Substring(1), out int number))
                        index = number - 1;
                    if(index < 0 || index >= Count)
                        return false;
                    SimulateHeaderTap(index);
                    return true;
                case "swipe" when text is "left" or "right":
                    SimulateSwipe(text == "left");
                    return true;
            }
            return false;
        }

        sealed class PageListener : Java.Lang.Object, AndroidX.ViewPager.Widget.ViewPager.IOnPageChangeListener {
            readonly TabControl owner;
            public PageListener(TabControl owner) { this.owner = owner; }
            public void OnPageSelected(int position) {
                if(position != owner.selectedItemIndex)
                    owner.Select(position);
            }
        }

        /// <summary>Any change of the tabs is shown by asking the adapter again.</summary>
        sealed class ItemsListener : Java.Lang.Object, ITabControlAdapter.IItemsChangedListener {
            readonly TabControl owner;
            public ItemsListener(TabControl owner) { this.owner = owner; }
            public void OnAddItem(int index) => owner.Reload();
            public void OnRemoveItem(int index) => owner.Reload();
            public void OnSetItem(int index) => owner.Reload();
            public void OnClearItems() => owner.Reload();
            public void OnContentTemplateChanged() => owner.Reload();
            public void OnHeaderTemplateChanged() => owner.Reload();
            public void OnContentChanged(int index) => owner.Reload();
            public void OnHeaderContentChanged(int index) => owner.Reload();
        }

        public class TabItemSelectedEventArgs : EventArgs {
            public TabItemSelectedEventArgs(int newPosition, int oldPosition) { NewPosition = newPosition; OldPosition = oldPosition; }
            public int NewPosition { get; }
            public int OldPosition { get; }
        }
        public class TabItemTappedEventArgs : EventArgs {
            public TabItemTappedEventArgs(int p0, TabItemTapInfo p1) { P0 = p0; P1 = p1; }
            public int P0 { get; }
            public TabItemTapInfo P1 { get; }
        }
    }
}
