// Stand-in for the vendor's native chip and chip group views (DevExpress.Android.Editors.Chip and ChipGroup), their
// gesture and layout listeners (IChipAction, IChipGroupAction) and the item view provider a chip group shows
// (IChipItemViewProvider, ChipItemsProviderViewType). The views keep their settings; the group shows a view of its
// provider for every item, asked again when told its items need an update, and then reports a layout change; a chip tells
// its listener of taps, double taps, long presses and taps on its remove (close) icon as the native chip does.
//
// How the host acts as the person at the phone (on the handler's PlatformView):
//   Chip.SimulateTap(), SimulateDoubleTap(), SimulateLongPress()   a gesture on an enabled chip;
//   Chip.SimulateRemoveIconTap()   a tap on the remove icon while it is shown.
// On the host's screen: "tap NAME TEXT" taps the group's chip with the text TEXT, "tap NAME TEXT remove" its remove icon;
// "type"/"done" go to a group's input view (an input chip group's editor).
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace DevExpress.Android.Editors {
    public interface IChipAction {
        bool OnCloseIconTap();
        bool OnSingleTapConfirmed();
        bool OnDoubleTap();
        bool OnLongPress();
        bool OnSingleTapUp();
        void OnLayoutChanged();
    }
    public interface IChipGroupAction {
        void OnLayoutChanged();
    }
    public enum ChipItemsProviderViewType { Chip, InputView }
    public interface IChipItemViewProvider {
        int ItemCount { get; }
        View GetViewByIndex(int index);
        void UpdateView(View view, int index);
        ChipItemsProviderViewType GetViewTypeByIndex(int index);
        void RecycleView(View view, int index, int viewType);
    }

    public partial class Chip : ViewGroup, global::Android.Stubs.IScreenView {
        public Chip(Context context) : base(context) {
            TextSize = 14 * context.Density;
        }

        public IChipAction ChipAction { get; set; }
        public string Text { get; set; }
        public Typeface Typeface { get; set; } = Typeface.Default;
        /// <summary>The text size in pixels.</summary>
        public float TextSize { get; set; }
        public bool Checked { get; set; }
        public bool RoundedIcon { get; set; }
        public bool UseRippleEffect { get; set; }
        public bool ChipIconVisible { get; set; }
        public bool CheckedIconVisible { get; set; }
        public bool CloseIconVisible { get; set; }
        public Drawable ChipIcon { get; set; }
        public Drawable CheckedIcon { get; set; }
        public Drawable CloseIcon { get; set; }
        /// <summary>The templated content shown instead of the text, or null.</summary>
        public View ContentView { get; set; }
        /// <summary>1 center, 2 start, 3 end.</summary>
        public int HorizontalContentAlignment { get; set; }
        public int VerticalContentAlignment { get; set; }
        /// <summary>Sizes and indents in pixels.</summary>
        public int IconWidth { get; private set; }
        public int IconHeight { get; private set; }
        public float IconIndent { get; set; }
        public float CloseIconIndent { get; set; }
        public float BorderThickness { get; set; }
        /// <summary>Top-left, top-right, bottom-left, bottom-right, in pixels.</summary>
        public float[] CornerRadii { get; private set; } = new float[4];
        public int EnabledBackgroundColor { get; set; }
        public int PressedBackgroundColor { get; set; }
        public int DisabledBackgroundColor { get; set; }
        public int SelectedBackgroundColor { get; set; }
        public int SelectedDisabledBackgroundColor { get; set; }
        public int EnabledTextColor { get; set; }
        public int PressedTextColor { get; set; }
        public int DisabledTextColor { get; set; }
        public int SelectedTextColor { get; set; }
        public int SelectedDisabledTextColor { get; set; }
        public int EnabledBorderColor { get; set; }
        public int PressedBorderColor { get; set; }
        public int DisabledBorderColor { get; set; }
        public int SelectedBorderColor { get; set; }
        public int SelectedDisabledBorderColor { get; set; }
        public int EnabledIconColor { get; set; }
        public int PressedIconColor { get; set; }
        public int DisabledIconColor { get; set; }
        public int SelectedIconColor { get; set; }
        public int SelectedDisabledIconColor { get; set; }
        public int EnabledCheckIconColor { get; set; }
        public int PressedCheckIconColor { get; set; }
        public int DisabledCheckIconColor { get; set; }
        public int EnabledCloseIconColor { get; set; }
        public int PressedCloseIconColor { get; set; }
        public int DisabledCloseIconColor { get; set; }
        public int SelectedCloseIconColor { get; set; }
        public int SelectedDisabledCloseIconColor { get; set; }

        public void UpdateIconSize(int width, int height) { IconWidth = width; IconHeight = height; }
        public void SetCornerRadii(float topLeft, float topRight, float bottomLeft, float bottomRight) {
            CornerRadii = new[] { topLeft, topRight, bottomLeft, bottomRight };
        }

        /// <summary>A single tap: the listener may confirm it at once, else it hears the tap up.</summary>
        public bool SimulateTap() => Enabled && (ChipAction?.OnSingleTapConfirmed() == true || ChipAction?.OnSingleTapUp() == true);
        public bool SimulateDoubleTap() => Enabled && ChipAction?.OnDoubleTap() == true;
        public bool SimulateLongPress() => Enabled && ChipAction?.OnLongPress() == true;
        public bool SimulateRemoveIconTap() => Enabled && CloseIconVisible && ChipAction?.OnCloseIconTap() == true;

        public IEnumerable<string> ScreenLines {
            get {
                yield return $"({(Checked ? "*" : " ")} {Text}{(CloseIconVisible ? " x" : "")}){(Enabled ? "" : " (disabled)")}";
            }
        }
        public bool ShowsContent => false;
        /// <summary>"tap": a tap on the chip; "tap remove": on its remove icon.</summary>
        public bool Act(string action, string[] words) => (action, words.Length) switch {
            ("tap", 0) => SimulateTap(),
            ("tap", 1) when words[0] == "remove" => SimulateRemoveIconTap(),
            _ => false,
        };
    }

    public partial class ChipGroup : ViewGroup, global::Android.Stubs.IScreenView {
        IChipItemViewProvider provider;
        readonly List<View> itemViews = new List<View>();

        public ChipGroup(Context context) : base(context) { }

        public IChipGroupAction ChipGroupAction { get; set; }
        /// <summary>Setting a provider shows its items.</summary>
        public IChipItemViewProvider Provider {
            get => provider;
            set { provider = value; SetItemsNeedUpdate(); }
        }
        public bool Multiline { get; set; }
        public bool ScrollBarVisible { get; set; }
        /// <summary>Spacing in pixels.</summary>
        public int HorizontalItemSpacing { get; set; }
        public int VerticalItemSpacing { get; set; }
        /// <summary>The views shown now, one per item of the provider.</summary>
        public IReadOnlyList<View> ItemViews => itemViews;

        /// <summary>Asks the provider again for every item's view, shows them and reports the layout change.</summary>
        public void SetItemsNeedUpdate() {
            itemViews.Clear();
            RemoveAllViews();
            for(int i = 0; i < (provider?.ItemCount ?? 0); i++) {
                var view = provider.GetViewByIndex(i);
                provider.UpdateView(view, i);
                itemViews.Add(view);
                AddView(view);
            }
            ChipGroupAction?.OnLayoutChanged();
        }

        /// <summary>The native chip shown by an item view (itself or inside its container).</summary>
        static Chip FindChip(View view) => view as Chip ?? (view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).Select(i => FindChip(group.GetChildAt(i))).FirstOrDefault(c => c != null) : null);

        /// <summary>The input view among the item views (an input chip group's editor), or null.</summary>
        global::Android.Stubs.IScreenView Input => Enumerable.Range(0, itemViews.Count).Where(i => provider.GetViewTypeByIndex(i) == ChipItemsProviderViewType.InputView).Select(i => itemViews[i]).FirstOrDefault() as global::Android.Stubs.IScreenView;

        /// <summary>"chips:", with the input view's text when the group has one.</summary>
        public IEnumerable<string> ScreenLines { get { yield return Input is { } input ? "chips: " + input.ScreenLines.First() : "chips:"; } }
        public bool ShowsContent => true;
        /// <summary>"tap TEXT" on the chip with that text, "tap TEXT remove" on its remove icon; other actions go to the input view.</summary>
        public bool Act(string action, string[] words) {
            if(action != "tap")
                return Input?.Act(action, words) == true;
            bool remove = words.Length > 1 && words[^1] == "remove";
            string text = string.Join(" ", remove ? words[..^1] : words);
            var chip = itemViews.Where(v => v.Visibility == ViewStates.Visible).Select(FindChip).FirstOrDefault(c => c != null && c.Text == text);
            return chip != null && (remove ? chip.SimulateRemoveIconTap() : chip.SimulateTap());
        }
    }
}
