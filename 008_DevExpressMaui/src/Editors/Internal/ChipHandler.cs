/*
 * Connects a MAUI chip element to a native Android chip view, and extends a chip group so an input
 * chip group shows an editor after its chips. ChipHandler builds the native chip, subscribes to
 * icon change events on connect, and runs the full set of Assign methods both then and on
 * UpdateAll. After that, each changed property name is routed through UpdateValue to a single
 * Assign method. Most visual values are read from ActualAppearance rather than the element itself,
 * and icons are loaded asynchronously and applied later. The input chip group's view provider
 * reports one item more than its base and serves the inner editor's platform view in that last
 * slot.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Android.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui.Platform;
using Java.Lang;
using DevExpress.Maui.Controls.Android.Internal;
using Microsoft.Maui.Controls;
using TextAlignment = Microsoft.Maui.TextAlignment;

namespace DevExpress.Maui.Editors.Internal {
    using AView = global::Android.Views.View;
    using AChip = global::DevExpress.Android.Editors.Chip;

    /// <summary>
    /// Element is the MAUI chip and Control the native chip. Each Assign method reads from one and
    /// writes to the other, so it can run again at any time once the native view exists.
    /// </summary>
    public class ChipHandler : DXViewHandler<Chip, AChip> {
        Typeface defaultLabelTypeface;
        /// <summary>
        /// Zero means the native defaults have not been captured yet. AssignFontSettings uses this
        /// as its flag and fills both fields the first time a non-default font is applied.
        /// </summary>
        float defaultLabelTextSize;
        /// <summary>
        /// The MAUI element built from ContentTemplate, or null when there is no template. It is
        /// kept so its MeasureInvalidated subscription can be swapped later and so IsEnabled can be
        /// mirrored onto it.
        /// </summary>
        VisualElement content;
        ChipActualAppearance ActualAppearance => Element.ActualAppearance;

        /// <summary>
        /// The action object is built around the MAUI element and handed to the native chip at
        /// construction, before any property is assigned.
        /// </summary>
        protected override AChip CreateNativeView() {
            var action = new ChipActionImplementation(Element);
            return new AChip(Context) { ChipAction = action };
        }

        /// <summary>
        /// Subscribes to icon changes first and then applies every mapped property once, so the
        /// native chip starts out matching the element.
        /// </summary>
        protected override void ConnectHandler(AChip nativeView) {
            base.ConnectHandler(nativeView);
            Element.IconPropertyChanged += OnIconPropertyChanged;
            AssignProperties();
        }
        /// <summary>
        /// Removes the icon handler added in ConnectHandler so the element stops calling into this
        /// handler.
        /// </summary>
        protected override void DisconnectHandler(AChip nativeView) {
            base.DisconnectHandler(nativeView);
            Element.IconPropertyChanged -= OnIconPropertyChanged;
        }
        /// <summary>
        /// Turning off padding and child clipping lets the chip's children draw into its padding
        /// and beyond their own bounds.
        /// </summary>
        protected override void Setup() {
            base.Setup();
            Control.SetClipToPadding(false);
            Control.SetClipChildren(false);
        }
        /// <summary>
        /// Reloads only the icon named by the event. IconType values other than these three do
        /// nothing here.
        /// </summary>
        void OnIconPropertyChanged(object sender, IconPropertyChangedEventArgs<Chip.IconType> e) {
            switch (e.IconType) {
                case Chip.IconType.Icon: AssignIcon(); break;
                case Chip.IconType.Check: AssignCheckIcon(); break;
                case Chip.IconType.Remove: AssignRemoveIcon(); break;
            }
        }
        /// <summary>
        /// Each known property name triggers exactly one Assign method. Names not listed here fall
        /// through to the base handler.
        /// </summary>
        public override void UpdateValue(string property) {
            switch (property) {
                case nameof(Chip.Text): AssignText(); break;
                case nameof(Chip.FontAttributes): case nameof(Chip.FontFamily): case nameof(Chip.FontSize):
                    AssignFontSettings(); break;
                case nameof(VisualElement.IsVisible): UpdateVisibility(); break;
                case nameof(VisualElement.BackgroundColor): AssignBackgroundColor(); break;
                case nameof(Chip.PressedBackgroundColor): AssignPressedBackgroundColor(); break;
                case nameof(Chip.DisabledBackgroundColor): AssignDisabledBackgroundColor(); break;
                case nameof(Chip.SelectedBackgroundColor): AssignSelectedBackgroundColor(); break;
                case nameof(Chip.SelectedDisabledBackgroundColor): AssignSelectedDisabledBackgroundColor(); break;
                case nameof(Chip.TextColor): AssignTextColor(); break;
                case nameof(Chip.PressedTextColor): AssignPressedTextColor(); break;
                case nameof(Chip.DisabledTextColor): AssignDisabledTextColor(); break;
                case nameof(Chip.SelectedTextColor): AssignSelectedTextColor(); break;
                case nameof(Chip.SelectedDisabledTextColor): AssignSelectedDisabledTextColor(); break;
                case nameof(Chip.BorderColor): AssignBorderColor(); break;
                case nameof(Chip.PressedBorderColor): AssignPressedBorderColor(); break;
                case nameof(Chip.DisabledBorderColor): AssignDisabledBorderColor(); break;
                case nameof(Chip.SelectedBorderColor): AssignSelectedBorderColor(); break;
                case nameof(Chip.SelectedDisabledBorderColor): AssignSelectedDisabledBorderColor(); break;
                case nameof(Chip.IconColor): AssignIconColor(); break;
                case nameof(Chip.DisabledIconColor): AssignDisabledIconColor(); break;
                case nameof(Chip.PressedIconColor): AssignPressedIconColor(); break;
                case nameof(Chip.SelectedIconColor): AssignSelectedIconColor(); break;
                case nameof(Chip.SelectedDisabledIconColor): AssignSelectedDisabledIconColor(); break;
                case nameof(Chip.CheckIconColor): AssignCheckIconColor(); break;
                case nameof(Chip.DisabledCheckIconColor): AssignDisabledCheckIconColor(); break;
                case nameof(Chip.PressedCheckIconColor): AssignPressedCheckIconColor(); break;
                case nameof(Chip.RemoveIconColor): AssignRemoveIconColor(); break;
                case nameof(Chip.DisabledRemoveIconColor): AssignDisabledRemoveIconColor(); break;
                case nameof(Chip.PressedRemoveIconColor): AssignPressedRemoveIconColor(); break;
                case nameof(Chip.SelectedRemoveIconColor): AssignSelectedRemoveIconColor(); break;
                case nameof(Chip.SelectedDisabledRemoveIconColor): AssignSelectedDisabledRemoveIconColor(); break;
                case nameof(Chip.BorderThickness): AssignBorderThickness(); break;
                case nameof(Chip.CornerRadius): AssignCornerRadius(); break;
                case nameof(Chip.UseRippleEffect): AssignUseRippleEffect(); break;
                case nameof(Chip.Padding): AssignPadding(); break;
                // BindingContext shares the ContentTemplate branch because AssignContent requests
                // the template view with Element.BindingContext, so a new context needs a newly
                // built view.
                case nameof(Chip.BindingContext):
                case nameof(Chip.ContentTemplate): AssignContent(); break;
                case nameof(Chip.IconIndent): AssignIconIndent(); break;
                case nameof(Chip.Icon): AssignIcon(); break;
                case nameof(Chip.RemoveIcon): AssignRemoveIcon(); break;
                case nameof(Chip.CheckIcon): AssignCheckIcon(); break;
                case nameof(Chip.IsSelected): AssignIsSelected(); break;
                case nameof(Chip.IsIconVisible): AssignIsIconVisible(); break;
                case nameof(Chip.IsRemoveIconVisible): AssignIsRemoveIconVisible(); break;
                case nameof(Chip.IsCheckIconVisible): AssignIsCheckIconVisible(); break;
                case nameof(Chip.VerticalContentAlignment): AssignVerticalContentAlignment(); break;
                case nameof(Chip.HorizontalContentAlignment): AssignHorizontalContentAlignment(); break;
                case nameof(Chip.IconSize): AssignIconSize(); break;
                case nameof(Chip.RoundedIcon): AssignRoundedIcon(); break;
                case nameof(VisualElement.IsEnabled): AssignIsEnabled(); break;
                default: base.UpdateValue(property); break;
            }
        }

        /// <summary>
        /// Both converted sizes are truncated by the int cast, so a converted width of 65.9 becomes
        /// 65 pixels.
        /// </summary>
        void AssignIconSize() {
            Control.UpdateIconSize(
                (int)Context.DXToPixels(ActualAppearance.IconSize.Width),
                (int)Context.DXToPixels(ActualAppearance.IconSize.Height)
            );
        }

        void AssignRoundedIcon() {
            Control.RoundedIcon = Element.RoundedIcon;
        }

        /// <summary>
        /// Templated content gets the same enabled state as the chip. When no template is set,
        /// content is null and only the native chip changes.
        /// </summary>
        void AssignIsEnabled() {
            Control.Enabled = Element.IsEnabled;
            if(content != null)
                content.IsEnabled = Element.IsEnabled;
        }

        /// <summary>
        /// Icon colors are converted with ToAndroidIconColorDX, while background, text and border
        /// colors further down use ToAndroidColor.
        /// </summary>
        void AssignIconColor() {
            Control.EnabledIconColor = ActualAppearance.IconColor.ToAndroidIconColorDX();
        }
        void AssignSelectedIconColor() {
            Control.SelectedIconColor = ActualAppearance.SelectedIconColor.ToAndroidIconColorDX();
        }
        void AssignPressedIconColor() {
            Control.PressedIconColor = ActualAppearance.PressedIconColor.ToAndroidIconColorDX();
        }
        void AssignDisabledIconColor() {
            Control.DisabledIconColor = ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
        }
        void AssignSelectedDisabledIconColor() {
            Control.SelectedDisabledIconColor = ActualAppearance.SelectedDisabledIconColor.ToAndroidIconColorDX();
        }
        void AssignCheckIconColor() {
            Control.EnabledCheckIconColor = ActualAppearance.CheckIconColor.ToAndroidIconColorDX();
        }
        void AssignDisabledCheckIconColor() {
            Control.DisabledCheckIconColor = ActualAppearance.DisabledCheckIconColor.ToAndroidIconColorDX();
        }
        void AssignPressedCheckIconColor() {
            Control.PressedCheckIconColor = ActualAppearance.PressedCheckIconColor.ToAndroidIconColorDX();
        }
        /// <summary>
        /// The element's Remove icon settings map onto the native chip's Close icon properties.
        /// </summary>
        void AssignRemoveIconColor() {
            Control.EnabledCloseIconColor = ActualAppearance.RemoveIconColor.ToAndroidIconColorDX();
        }
        void AssignDisabledRemoveIconColor() {
            Control.DisabledCloseIconColor = ActualAppearance.DisabledRemoveIconColor.ToAndroidIconColorDX();
        }
        void AssignPressedRemoveIconColor() {
            Control.PressedCloseIconColor = ActualAppearance.PressedRemoveIconColor.ToAndroidIconColorDX();
        }
        void AssignSelectedRemoveIconColor() {
            Control.SelectedCloseIconColor = ActualAppearance.SelectedRemoveIconColor.ToAndroidIconColorDX();
        }
        void AssignSelectedDisabledRemoveIconColor() {
            Control.SelectedDisabledCloseIconColor = ActualAppearance.SelectedDisabledRemoveIconColor.ToAndroidIconColorDX();
        }
        /// <summary>
        /// Only asks Android for a new layout pass and does not set the native view's Visibility
        /// itself.
        /// </summary>
        void UpdateVisibility() {
            Control.RequestLayout();
        }
        protected override void UpdateAll() {
            AssignProperties();
        }
        /// <summary>
        /// Order matters here: icons and content are assigned before their visibility flags and
        /// before AssignIsEnabled, which needs content to exist. UpdateVisibility runs last so one
        /// layout request follows all changes. AssignPadding runs once directly and once more from
        /// each icon visibility flag and from the selection flag.
        /// </summary>
        void AssignProperties() {
            AssignText();
            AssignIcon();
            AssignRemoveIcon();
            AssignCheckIcon();
            AssignContent();
            AssignBackgroundColor();
            AssignPressedBackgroundColor();
            AssignDisabledBackgroundColor();
            AssignSelectedBackgroundColor();
            AssignSelectedDisabledBackgroundColor();
            AssignTextColor();
            AssignPressedTextColor();
            AssignDisabledTextColor();
            AssignSelectedTextColor();
            AssignSelectedDisabledTextColor();
            AssignIconColor();
            AssignPressedIconColor();
            AssignDisabledIconColor();
            AssignSelectedIconColor();
            AssignSelectedDisabledIconColor();
            AssignCheckIconColor();
            AssignDisabledCheckIconColor();
            AssignPressedCheckIconColor();
            AssignRemoveIconColor();
            AssignPressedRemoveIconColor();
            AssignDisabledRemoveIconColor();
            AssignSelectedRemoveIconColor();
            AssignSelectedDisabledRemoveIconColor();
            AssignBorderColor();
            AssignPressedBorderColor();
            AssignDisabledBorderColor();
            AssignSelectedBorderColor();
            AssignSelectedDisabledBorderColor();
            AssignCornerRadius();
            AssignBorderThickness();
            AssignPadding();
            AssignIconIndent();
            AssignFontSettings();
            AssignUseRippleEffect();
            AssignIsSelected();
            AssignIsIconVisible();
            AssignIsRemoveIconVisible();
            AssignIsCheckIconVisible();
            AssignVerticalContentAlignment();
            AssignHorizontalContentAlignment();
            AssignIconSize();
            AssignRoundedIcon();
            AssignIsEnabled();
            UpdateVisibility();
        }

        /// <summary>
        /// Start maps to 2, End to 3, and any other alignment, such as Center, to 1. The vertical
        /// mapping below uses the same three values.
        /// </summary>
        void AssignHorizontalContentAlignment() {
            this.Control.HorizontalContentAlignment = (Element.HorizontalContentAlignment == TextAlignment.Start)
                ? 2
                : (Element.HorizontalContentAlignment == TextAlignment.End)
                    ? 3
                    : 1;
        }
        void AssignVerticalContentAlignment() {
            this.Control.VerticalContentAlignment = (Element.VerticalContentAlignment == TextAlignment.Start)
                ? 2
                : (Element.VerticalContentAlignment == TextAlignment.End)
                    ? 3
                    : 1;
        }
        /// <summary>
        /// Padding is applied again after this toggle, as it is after the other two icon flags and
        /// after the selection flag.
        /// </summary>
        void AssignIsCheckIconVisible() {
            Control.CheckedIconVisible = Element.IsCheckIconVisible;
            AssignPadding();
        }

        void AssignIsRemoveIconVisible() {
            Control.CloseIconVisible = Element.IsRemoveIconVisible;
            AssignPadding();
        }

        /// <summary>
        /// The icon is shown only when an icon exists. With Icon null it stays hidden even if
        /// IsIconVisible is true.
        /// </summary>
        void AssignIsIconVisible() {
            Control.ChipIconVisible = Element.Icon != null && Element.IsIconVisible;
            AssignPadding();
        }

        /// <summary>
        /// After the checked state changes and padding is reapplied, the element is told its
        /// platform size changed so MAUI measures it again.
        /// </summary>
        void AssignIsSelected() {
            Control.Checked = Element.IsSelected;
            AssignPadding();
            if(Element != null)
                MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void AssignUseRippleEffect() {
            Control.UseRippleEffect = Element.UseRippleEffect;
        }

        /// <summary>
        /// When an icon is set, loading starts and the method returns at once without awaiting the
        /// task. The callback applies the image later, and only if the native view still exists and
        /// its Java handle is non-zero. A null icon is cleared and hidden right away.
        /// </summary>
        void AssignIcon() {
            if(Element.Icon != null) {
                ImageConverter.SetPlatformImageAsync(Element.Dispatcher, Element.Icon, icon => {
                    if(Control != null && Control.Handle != System.IntPtr.Zero) {
                        Control.ChipIcon = icon;
                        // Once an image has loaded, visibility follows IsIconVisible alone because
                        // the icon is known to exist at this point.
                        Control.ChipIconVisible = Element.IsIconVisible;
                    }
                }).ConfigureAwait(false);
                return;
            }
            Control.ChipIcon = null;
            Control.ChipIconVisible = false;
        }
        /// <summary>
        /// Follows the same asynchronous, handle-checked pattern as AssignIcon but leaves check
        /// icon visibility to AssignIsCheckIconVisible.
        /// </summary>
        void AssignCheckIcon() {
            if(Element.CheckIcon != null) {
                ImageConverter.SetPlatformImageAsync(Element.Dispatcher, Element.CheckIcon, icon => {
                    if(Control != null && Control.Handle != System.IntPtr.Zero) {
                        Control.CheckedIcon = icon;
                    }
                }).ConfigureAwait(false);
                return;
            }
            Control.CheckedIcon = null;
        }
        /// <summary>
        /// Follows the same pattern for the remove icon, which the native chip calls its close
        /// icon. Visibility is left to AssignIsRemoveIconVisible.
        /// </summary>
        void AssignRemoveIcon() {
            if(Element.RemoveIcon != null) {
                ImageConverter.SetPlatformImageAsync(Element.Dispatcher, Element.RemoveIcon, icon => {
                    if(Control != null && Control.Handle != System.IntPtr.Zero) {
                        Control.CloseIcon = icon;
                    }
                }).ConfigureAwait(false);
                return;
            }
            Control.CloseIcon = null;
        }

        /// <summary>
        /// One indent value sets the spacing for both the leading icon and the close icon.
        /// </summary>
        void AssignIconIndent() {
            Control.IconIndent = Context.DXToPixels(ActualAppearance.IconIndent);
            Control.CloseIconIndent = Context.DXToPixels(ActualAppearance.IconIndent);
        }

        /// <summary>
        /// Each side is converted and truncated separately, so the four sides can round
        /// differently.
        /// </summary>
        void AssignPadding() {
            var value = ActualAppearance.Padding;
            Control.SetPadding(
                (int)Context.DXToPixels(value.Left), (int)Context.DXToPixels(value.Top), 
                (int)Context.DXToPixels(value.Right), (int)Context.DXToPixels(value.Bottom)
            );
        }
        void AssignBorderThickness() {
            Control.BorderThickness = Context.DXToPixels(ActualAppearance.BorderThickness);
        }
        void AssignBackgroundColor() {
            Control.EnabledBackgroundColor = ActualAppearance.BackgroundColor.ToAndroidColor();
        }
        void AssignTextColor() {
            Control.EnabledTextColor = ActualAppearance.TextColor.ToAndroidColor();
        }
        void AssignBorderColor() {
            Control.EnabledBorderColor = ActualAppearance.BorderColor.ToAndroidColor();
        }
        void AssignPressedBackgroundColor() {
            Control.PressedBackgroundColor = ActualAppearance.PressedBackgroundColor.ToAndroidColor();
        }
        void AssignPressedTextColor() {
            Control.PressedTextColor = ActualAppearance.PressedTextColor.ToAndroidColor();
        }
        void AssignPressedBorderColor() {
            Control.PressedBorderColor = ActualAppearance.PressedBorderColor.ToAndroidColor();
        }
        void AssignDisabledBackgroundColor() {
            Control.DisabledBackgroundColor = ActualAppearance.DisabledBackgroundColor.ToAndroidColor();
        }
        void AssignDisabledTextColor() {
            Control.DisabledTextColor = ActualAppearance.DisabledTextColor.ToAndroidColor();
        }
        void AssignDisabledBorderColor() {
            Control.DisabledBorderColor = ActualAppearance.DisabledBorderColor.ToAndroidColor();
        }
        void AssignSelectedBackgroundColor() {
            Control.SelectedBackgroundColor = ActualAppearance.SelectedBackgroundColor.ToAndroidColor();
        }
        void AssignSelectedTextColor() {
            Control.SelectedTextColor = ActualAppearance.SelectedTextColor.ToAndroidColor();
        }
        void AssignSelectedBorderColor() {
            Control.SelectedBorderColor = ActualAppearance.SelectedBorderColor.ToAndroidColor();
        }
        void AssignSelectedDisabledBackgroundColor() {
            Control.SelectedDisabledBackgroundColor = ActualAppearance.SelectedDisabledBackgroundColor.ToAndroidColor();
        }
        void AssignSelectedDisabledTextColor() {
            Control.SelectedDisabledTextColor = ActualAppearance.SelectedDisabledTextColor.ToAndroidColor();
        }
        void AssignSelectedDisabledBorderColor() {
            Control.SelectedDisabledBorderColor = ActualAppearance.SelectedDisabledBorderColor.ToAndroidColor();
        }

        /// <summary>
        /// The native call takes the corners in the order top-left, top-right, bottom-left,
        /// bottom-right.
        /// </summary>
        void AssignCornerRadius() {
            Control.SetCornerRadii(
                Context.DXToPixels(ActualAppearance.CornerRadius.TopLeft), Context.DXToPixels(ActualAppearance.CornerRadius.TopRight),
                Context.DXToPixels(ActualAppearance.CornerRadius.BottomLeft), Context.DXToPixels(ActualAppearance.CornerRadius.BottomRight)
            );
        }
        /// <summary>
        /// When a template is set, this builds a new view on every call, bound to the current
        /// binding context. Without a template, both view and content stay null and the chip's
        /// content is cleared.
        /// </summary>
        void AssignContent() {
            var template = Element.ContentTemplate;
            AView view = null;
            // This local shadows the field. Comparisons below use this.content to tell the old
            // element from the new one.
            VisualElement content = null;
            if(template != null) {
                var provider = new TemplatedViewProvider(Element, template, true, Context);
                view = provider.RequestView(Element.BindingContext);
                provider.EnableView(view);
                content = provider.GetXamarinViewByNative(view);
            }
            // The measure subscription moves only when the content element changes, so the same
            // element is never subscribed twice.
            if(this.content != content) {
                if(this.content != null)
                    this.content.MeasureInvalidated -= OnContentMeasureInvalidated;
                if(content != null)
                    content.MeasureInvalidated += OnContentMeasureInvalidated;
                this.content = content;
            }
            // The native content is replaced, and the element re-measured, only when the view
            // actually differs.
            if(Control.ContentView != view) {
                Control.ContentView = view;
                MauiReflection.VisualElement.PlatformSizeChanged(Element);
            }
        }

        /// <summary>
        /// Content that requests a new measure makes the chip report a size change, so the chip
        /// grows or shrinks with its templated content.
        /// </summary>
        void OnContentMeasureInvalidated(object sender, EventArgs e) {
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void AssignText() {
            Control.Text = Element.Text;
        }
        /// <summary>
        /// With a default font and nothing captured yet, it returns without touching the native
        /// chip, which keeps its own styling. The first non-default font captures the native
        /// typeface and size, then applies itself. A later return to the default font restores the
        /// captured pair. For example, setting FontSize 18 captures the defaults and applies 18,
        /// and resetting it restores them.
        /// </summary>
        void AssignFontSettings() {
            var font = FontBuilder.CreateFont(ActualAppearance.FontAttributes, ActualAppearance.FontFamily, ActualAppearance.FontSize);
            if(font == Microsoft.Maui.Font.Default && defaultLabelTextSize == 0)
                return;
            if(defaultLabelTextSize == 0) {
                defaultLabelTypeface = Control.Typeface;
                defaultLabelTextSize = Control.TextSize;
            }
            if(font == Microsoft.Maui.Font.Default) {
                Control.Typeface = defaultLabelTypeface;
                Control.TextSize = defaultLabelTextSize;
            } else {
                Control.Typeface = font.ConvertToTypeface(Element);
                Control.TextSize = font.GetSize();
            }
        }
    }

    /// <summary>
    /// Extends the chip group handler with editor size settings and a view provider that adds an
    /// editor slot after the chips.
    /// </summary>
    public class InputChipGroupHandler : ChipGroupHandler<InputChipGroup> {
        internal override CGViewProvider<InputChipGroup> CreateViewProvider(Context context) {
            return new InCGViewProvider(this, context);
        }
        protected override InputChipGroupActualAppearance ActualAppearance => (InputChipGroupActualAppearance)base.ActualAppearance;
        public override void UpdateValue(string propertyName) {
            switch(propertyName) {
                // Passing Chips.Count reaches the editor slot, because the provider returns the
                // editor's platform view for any index at or after ItemCount - 1. Existing layout
                // parameters are replaced with MatchParent on both axes before the minimum is set.
                case nameof(InputChipGroup.EditorMinimumWidth):
                    var view1 = viewProvider.GetViewByIndex(Element.Chips.Count);
                    view1.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    // This uses Context.ToPixels, whereas ChipHandler converts its sizes with
                    // DXToPixels.
                    view1.SetMinimumWidth((int)Context.ToPixels(ActualAppearance.EditorMinimumWidth));
                    break;
                case nameof(InputChipGroup.EditorMinimumHeight):
                    var view2 = viewProvider.GetViewByIndex(Element.Chips.Count);
                    view2.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    view2.SetMinimumHeight((int)Context.ToPixels(ActualAppearance.EditorMinimumHeight));
                    break;
                default:
                    base.UpdateValue(propertyName);
                    break;
            }
        }
    }
    /// <summary>
    /// Adds one slot after the base provider's items and fills it with the inner editor's platform
    /// view.
    /// </summary>
    internal class InCGViewProvider : CGViewProvider<InputChipGroup> {
        /// <summary>
        /// Set in InitView. GetViewByIndex, UpdateView's editor branch and Dispose all rely on it,
        /// so InitView must run first.
        /// </summary>
        IPlatformViewHandler editorHandler;
        public InCGViewProvider(InputChipGroupHandler handler, Context context) : base(handler, context) {
        }
        internal override void InitView(InputChipGroup inputChipGroup) {
            base.InitView(inputChipGroup);
            AssignEditorHandler();
        }
        /// <summary>
        /// With three base items the count becomes 4: indices 0 to 2 go to the base provider and
        /// index 3 is the editor.
        /// </summary>
        public override int ItemCount => base.ItemCount + 1;
        /// <summary>
        /// The check uses &gt;=, so any index at or beyond the last slot returns the editor view.
        /// </summary>
        public override AView GetViewByIndex(int index) {
            if(index >= ItemCount - 1)
                return editorHandler.PlatformView as AView;
            return base.GetViewByIndex(index);
        }
        /// <summary>
        /// For the editor slot, only visibility is synced, taken from InnerEditor.IsVisible. Chip
        /// slots are handled by the base provider.
        /// </summary>
        public override void UpdateView(AView view, int index) {
            if(index < ItemCount - 1) {
                base.UpdateView(view, index);
                return;
            }
            view.Visibility = ConvertToVisibility(chipGroup.InnerEditor.IsVisible);
        }
        /// <summary>
        /// The editor slot reports InputView as its view type, and every earlier index keeps the
        /// base provider's type.
        /// </summary>
        public override ChipItemsProviderViewType GetViewTypeByIndex(int index) {
            if(index >= ItemCount - 1)
                return ChipItemsProviderViewType.InputView;
            return base.GetViewTypeByIndex(index);
        }
        /// <summary>
        /// The editor handler is disconnected only on explicit disposal, not on the finalizer path,
        /// and before the base provider disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing)
                editorHandler.DisconnectHandler();
            base.Dispose(disposing);
        }
        void AssignEditorHandler() {
            editorHandler = ViewHelper.ToHandler(chipGroup.InnerEditor);
        }
    }
}
