/*
 * Android handler for the numeric editor, keeping the MAUI NumericEdit, its value manager and the
 * native DevExpress NumericEdit in step. Text typed in the native view goes into the manager's
 * Text, and the manager's resulting text is written back to the native view. Value, range, looping
 * and null settings go from the virtual view into the manager. UpdateAll sets the initial state
 * and then subscribes to the native text and icon click events and the manager's TextChanged, and
 * DisconnectHandler removes those subscriptions.
 */
using System;
using Android.Graphics.Drawables;
using Android.Util;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Android = global::Android;
using Font = Microsoft.Maui.Font;

namespace DevExpress.Maui.Editors {
    internal static class ToAndroidExtensions {
        /// <summary>
        /// Start places both icons at the start and End places both at the end. Both splits them,
        /// with down at the start and up at the end. Any other value throws.
        /// </summary>
        public static DXNumericEditIconPosition ToAndroid(this UpDownIconAlignment alignment) => alignment switch {
            UpDownIconAlignment.Start => DXNumericEditIconPosition.DownStartUpStart,
            UpDownIconAlignment.End => DXNumericEditIconPosition.DownEndUpEnd,
            UpDownIconAlignment.Both => DXNumericEditIconPosition.DownStartUpEnd,
            _ => throw new NotImplementedException($"Unexpected UpDownIconAlignment: {alignment}")
        };
    }

    public class NumericEditHandler : EditBaseHandler<NumericEdit, DevExpress.Android.Editors.NumericEdit> {
        /// <summary>
        /// Zero means the native affix typeface and size have not been captured yet.
        /// UpdateAffixFont sets them the first time a non-default font is applied.
        /// </summary>
        float defaultAffixFontTextSize = 0f;
        global::Android.Graphics.Typeface defaultAffixTextTypeface;
        protected override bool RequiresInputModeChange => true;
        internal override INumericEditController Controller => VirtualView;
        protected override DevExpress.Android.Editors.NumericEdit CreateNativeView() => new DevExpress.Android.Editors.NumericEdit(Context);
        protected override void ConnectHandler(DevExpress.Android.Editors.NumericEdit nativeView) {
            // The decimal separator is taken from the manager before the base connect runs.
            NativeView.DecimalSeparator = VirtualView.Manager.DecimalSeparatorChar;
            base.ConnectHandler(nativeView);
        }
        protected override void DisconnectHandler(DevExpress.Android.Editors.NumericEdit nativeView) {
            base.DisconnectHandler(nativeView);
            // Native event handlers are removed only when a native view still exists after the
            // base disconnect.
            if (NativeView != null) {
                NativeView.TextChanged -= TextChanged;
                NativeView.UpClicked -= UpClicked;
                NativeView.DownClicked -= DownClicked;
                NativeView.ClearClicked -= ClearClicked;
            }
            VirtualView.Manager.TextChanged -= OnManagerTextChanged;
        }
        void OnManagerTextChanged(object sender, EventArgs e) {
            UpdateText();
        }
        protected override void HandlePlatformFocusChange(bool hasFocus) {
            base.HandlePlatformFocusChange(hasFocus);
            // On focus, when select-all is off and a display format is set, the caret is moved to
            // the end of the text.
            if(hasFocus && !VirtualView.SelectValueOnFocus && !string.IsNullOrEmpty(VirtualView.DisplayFormat)) {
                NativeView.SetSelection(NativeView.Text.Length);
            }
        }
        void TextChanged(object sender, DevExpress.Android.Editors.TextChangedEventArgs e) {
            // The native text goes to the manager first. UpdateText then writes back the manager's
            // text if it differs, and icon enablement is recomputed for the new value.
            VirtualView.Manager.Text = e.Text.ToString();
            UpdateText();
            UpdateUpDownIconsEnabled();
        }
        void UpdateText() {
            // Equal text returns early, so the native text is not reassigned and no size change is
            // reported.
            if (NativeView.Text == VirtualView.Manager.Text) return;
            NativeView.Text = VirtualView.Manager.Text;
            MauiReflection.VisualElement.PlatformSizeChanged(VirtualView);
        }
        void UpdateUpDownIconsEnabled() {
            // The checks use inequality, not ordering. For example, Value 10 with MaxValue 10 and
            // no looping disables up, while down stays enabled unless MinValue is also 10. A
            // disabled view disables both icons.
            NativeView.UpImageEnabled = (VirtualView.Value != VirtualView.MaxValue || VirtualView.AllowLooping) && VirtualView.IsEnabled;
            NativeView.DownImageEnabled = (VirtualView.Value != VirtualView.MinValue || VirtualView.AllowLooping) && VirtualView.IsEnabled;
        }
        public override void UpdateValue(string property) {
            switch(property) {
            case nameof(VirtualView.AllowNullValue):
                VirtualView.Manager.AllowNullValue = VirtualView.AllowNullValue;
                break;
            case nameof(VirtualView.SelectValueOnFocus):
                NativeView.SetSelectAllOnFocus(VirtualView.SelectValueOnFocus);
                break;
            case nameof(VirtualView.DisplayFormat):
                UpdateDisplayFormat();
                // After the format changes, the display text is set again from the native side.
                SetDisplayTextFromNative();
                break;
            case nameof(VirtualView.AllowLooping):
                VirtualView.Manager.AllowLooping = VirtualView.AllowLooping;
                UpdateUpDownIconsEnabled();
                break;
            case nameof(VirtualView.MaxDecimalDigitCount):
                NativeView.MaxDecimalDigitCount = VirtualView.MaxDecimalDigitCount;
                break;
            case nameof(VirtualView.Value):
                // The manager receives the new value before the displayed text and icon states are
                // refreshed.
                VirtualView.Manager.Value = VirtualView.Value;
                SetDisplayTextFromNative();
                UpdateUpDownIconsEnabled();
                break;
            case nameof(VirtualView.MinValue):
                VirtualView.Manager.MinValue = VirtualView.MinValue;
                UpdateUpDownIconsEnabled();
                break;
            case nameof(VirtualView.MaxValue):
                VirtualView.Manager.MaxValue = VirtualView.MaxValue;
                UpdateUpDownIconsEnabled();
                break;
            case nameof(VirtualView.UpDownIconAlignment):
                UpdateUpDownIconAlignment();
                break;
            case nameof(VirtualView.UpIcon):
                UpdateUpIcon();
                break;
            case nameof(VirtualView.DownIcon):
                UpdateDownIcon();
                break;
            case nameof(VirtualView.IsUpDownIconVisible):
                UpdateUpIconVisibility();
                UpdateDownIconVisibility();
                break;
            case nameof(VirtualView.DownIconColor):
                UpdateDownIconColor();
                break;
            case nameof(VirtualView.UpIconColor):
                UpdateUpIconColor();
                break;
            case nameof(VirtualView.IsReadOnly):
                UpdateReadOnly();
                break;
            case nameof(VirtualView.IsEnabled):
                // The base handler applies the enabled state first. Icon enablement, which also
                // checks IsEnabled, is then recomputed.
                base.UpdateValue(property);
                UpdateUpDownIconsEnabled();
                break;
            case nameof(VirtualView.Prefix):
                UpdatePrefix();
                break;
            case nameof(VirtualView.Suffix):
                UpdateSuffix();
                break;
            case nameof(VirtualView.AffixIndent):
                UpdateAffixIndent();
                break;
            case nameof(VirtualView.AffixFontSize):
            // Any of the three font properties rebuilds the whole affix font.
            case nameof(VirtualView.AffixFontAttributes):
            case nameof(VirtualView.AffixFontFamily):
                UpdateAffixFont();
                break;
            case nameof(VirtualView.AffixColor):
                UpdateAffixColor();
                break;
            case nameof(VirtualView.DisabledAffixColor):
                UpdateDisabledAffixColor();
                break;
            default:
                base.UpdateValue(property);
                break;
            }
        }
        internal override void OnIconPropertyChanged(object sender, IconPropertyChangedArgs e) {
            switch(e.IconType) {
                // IncValue and DecValue icon changes reload the up and down icons. Other icon
                // types go to the base handler.
                case IconType.IncValue:
                    UpdateUpIcon();
                    break;
                case IconType.DecValue:
                    UpdateDownIcon();
                    break;
                default:
                    base.OnIconPropertyChanged(sender, e);
                    break;
            }
        }
        void UpdateReadOnly() {
            NativeView.ReadOnly = VirtualView.IsReadOnly;
        }
        void UpdateUpIconVisibility() {
            NativeView.UpIconVisible = VirtualView.IsUpDownIconVisible;
            MauiReflection.VisualElement.PlatformSizeChanged(VirtualView);
        }
        void UpdateDownIconVisibility() {
            NativeView.DownIconVisible = VirtualView.IsUpDownIconVisible;
            MauiReflection.VisualElement.PlatformSizeChanged(VirtualView);
        }
        void UpdateUpIcon() {
            // The callback assigns the drawable and then reapplies visibility. This is what undoes
            // the hiding done in UpdateAll when a custom icon is set.
            UpdateIconCore(VirtualView.UpIcon, d => {
                NativeView.UpIcon = d;
                UpdateUpIconVisibility();
            });
        }
        void UpdateDownIcon() {
            UpdateIconCore(VirtualView.DownIcon, d => {
                NativeView.DownIcon = d;
                UpdateDownIconVisibility();
            });
        }
        void UpdateUpDownIconAlignment() {
            NativeView.UpDownIconPosition = VirtualView.UpDownIconAlignment.ToAndroid();
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateDisplayFormat();
            UpdateUpDownIconAlignment();
            // With a custom up icon, the native up icon stays hidden until UpdateUpIcon's callback
            // assigns the drawable and restores visibility. The down icon below follows the same
            // pattern.
            if(VirtualView.UpIcon != null)
                NativeView.UpIconVisible = false;
            else
                UpdateUpIconVisibility();
            if(VirtualView.DownIcon != null)
                NativeView.DownIconVisible = false;
            else
                UpdateDownIconVisibility();
            UpdateUpIcon();
            UpdateDownIcon();
            UpdateReadOnly();
            UpdateUpDownIconsEnabled();
            UpdatePrefix();
            UpdateSuffix();
            UpdateAffixIndent();
            UpdateAffixFont();
            UpdateAffixColor();
            UpdateDisabledAffixColor();
            NativeView.SetSelectAllOnFocus(VirtualView.SelectValueOnFocus);
            // Events are subscribed only after the initial property values have been applied.
            NativeView.TextChanged += TextChanged;
            NativeView.UpClicked += UpClicked;
            NativeView.DownClicked += DownClicked;
            NativeView.ClearClicked += ClearClicked;
            // Manager settings are copied directly from the virtual view here, mirroring what the
            // matching UpdateValue cases do.
            VirtualView.Manager.AllowNullValue = VirtualView.AllowNullValue;
            VirtualView.Manager.AllowLooping = VirtualView.AllowLooping;
            VirtualView.Manager.Value = VirtualView.Value;
            VirtualView.Manager.MinValue = VirtualView.MinValue;
            VirtualView.Manager.MaxValue = VirtualView.MaxValue;
            NativeView.MaxDecimalDigitCount = VirtualView.MaxDecimalDigitCount;
            // The manager's TextChanged is subscribed before the native text is seeded from the
            // manager's text.
            VirtualView.Manager.TextChanged += OnManagerTextChanged;
            NativeView.Text = VirtualView.Manager.Text;
        }
        protected override void UpdateIconsColors() {
            base.UpdateIconsColors();
            UpdateDownIconColor();
            UpdateUpIconColor();
        }
        protected override void UpdateDisabledIconsColor() {
            base.UpdateDisabledIconsColor();
            // The same disabled icon color is applied to both the up and down icons.
            NativeView.DisabledDownIconColor = (int)ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
            NativeView.DisabledUpIconColor = (int)ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
        }
        void ClearClicked(object sender, EventArgs e) {
            Controller.SendClearIconClicked();
        }
        void DownClicked(object sender, EventArgs e) {
            Controller.SendDownIconClicked();
        }
        void UpClicked(object sender, EventArgs e) {
            Controller.SendUpIconClicked();
        }
        void UpdateAffixFont() {
            Font font = FontBuilder.CreateFont(VirtualView.AffixFontAttributes, VirtualView.AffixFontFamily, VirtualView.ActualAppearance.AffixFontSize);
            // If the font is default and nothing has been captured, the native affix styling has
            // never been changed, so it is left alone.
            if (font == Font.Default && defaultAffixFontTextSize == 0f) {
                return;
            }
            // The first time a non-default font arrives, the native typeface and size are saved so
            // they can be restored later.
            if (defaultAffixFontTextSize == 0f) {
                defaultAffixTextTypeface = NativeView.AffixTypeface;
                defaultAffixFontTextSize = NativeView.AffixTextSize;
            }
            // The saved size is reapplied in pixels, while a custom font's size is applied in
            // scaled pixels (Sp). The layout is then told that the size changed.
            if (font == Font.Default) {
                NativeView.AffixTypeface = defaultAffixTextTypeface;
                NativeView.SetAffixTextSize(ComplexUnitType.Px, defaultAffixFontTextSize);
            } else {
                NativeView.AffixTypeface = font.ConvertToTypeface(VirtualView);
                NativeView.SetAffixTextSize(ComplexUnitType.Sp, font.GetSize());
            }
            MauiReflection.VisualElement.PlatformSizeChanged(VirtualView);
        }
        void UpdateAffixIndent() {
            // The indent from the appearance is applied in device-independent pixels, and a size
            // change is reported afterwards.
            NativeView.SetAffixIndent((float)VirtualView.ActualAppearance.AffixIndent, ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(VirtualView);
        }
        void UpdatePrefix() {
            NativeView.Prefix = VirtualView.Prefix;
            MauiReflection.VisualElement.PlatformSizeChanged(VirtualView);
        }
        void UpdateSuffix() {
            NativeView.Suffix = VirtualView.Suffix;
            MauiReflection.VisualElement.PlatformSizeChanged(VirtualView);
        }
        void UpdateAffixColor() {
            NativeView.AffixColor = (int)VirtualView.ActualAppearance.AffixColor.ToAndroidColor();
        }
        void UpdateDisabledAffixColor() {
            NativeView.DisabledAffixColor = (int)VirtualView.ActualAppearance.DisabledAffixColor.ToAndroidColor();
        }
        void UpdateDownIconColor() {
            NativeView.DownIconColor = (int)VirtualView.ActualAppearance.DownIconColor.ToAndroidIconColorDX();
        }
        void UpdateUpIconColor() {
            NativeView.UpIconColor = (int)VirtualView.ActualAppearance.UpIconColor.ToAndroidIconColorDX();
        }
        void UpdateDisplayFormat() {
            // The formatter that wraps the manager is created once and then reused. Later calls
            // only reassign Format.
            if(NativeView.DisplayTextFormatter == null)
                NativeView.DisplayTextFormatter = new DevExpress.Maui.Editors.Android.Internal.DisplayTextNumericProvider(VirtualView.Manager);
            NativeView.Format = VirtualView.DisplayFormat;
        }
    }
}
