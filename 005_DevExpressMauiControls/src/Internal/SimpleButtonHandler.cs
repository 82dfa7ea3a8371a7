/*
 * Android handler that mirrors a MAUI SimpleButton onto a native button view. Each property change
 * goes through the mapper to a Map method. Most of these read the resolved ActualAppearance rather
 * than the element's own properties, convert the value and write it to Control. Methods that can
 * change the button's size then call PlatformSizeChanged, so MAUI measures the view again.
 * ConnectHandler wires the click and touch listeners and the icon change event, and
 * DisconnectHandler removes them. The font methods share a cached default typeface and size, so
 * the native defaults can be restored when the font returns to default.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Controls.Android.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Typeface = Android.Graphics.Typeface;
namespace DevExpress.Maui.Controls.Internal {
    public class SimpleButtonHandler : DXViewHandler<SimpleButton, DevExpress.Android.Editors.SimpleButton>, ISimpleButtonHandler {
        /// <summary>
        /// Chained to DXViewMapper, so base view properties are still mapped. Each entry ignores
        /// its element argument, and the called method reads the current state itself.
        /// </summary>
        protected static readonly PropertyMapper<SimpleButton, ISimpleButtonHandler> SimpleButtonMapper = new PropertyMapper<SimpleButton, ISimpleButtonHandler>(DXViewMapper) {
            [nameof(SimpleButton.BackgroundColor)] = (handler, _) => handler.MapBackgroundColor(),
            [nameof(SimpleButton.DisabledBackgroundColor)] = (handler, _) => handler.MapDisabledBackgroundColor(),
            [nameof(SimpleButton.PressedBackgroundColor)] = (handler, _) => handler.MapPressedBackgroundColor(),
            [nameof(SimpleButton.TextColor)] = (handler, _) => handler.MapTextColor(),
            [nameof(SimpleButton.DisabledTextColor)] = (handler, _) => handler.MapDisabledTextColor(),
            [nameof(SimpleButton.PressedTextColor)] = (handler, _) => handler.MapPressedTextColor(),
            [nameof(SimpleButton.Padding)] = (handler, _) => handler.MapPadding(),
            [nameof(SimpleButton.BorderColor)] = (handler, _) => handler.MapBorderColor(),
            [nameof(SimpleButton.PressedBorderColor)] = (handler, _) => handler.MapPressedBorderColor(),
            [nameof(SimpleButton.DisabledBorderColor)] = (handler, _) => handler.MapDisabledBorderColor(),
            [nameof(SimpleButton.CornerRadius)] = (handler, _) => handler.MapCornerRadius(),
            [nameof(SimpleButton.BorderThickness)] = (handler, _) => handler.MapBorderThickness(),
            [nameof(SimpleButton.CornerMode)] = (handler, _) => handler.MapCornerMode(),
            [nameof(SimpleButton.Icon)] = (handler, _) => handler.MapIcon(),
            [nameof(SimpleButton.IconColor)] = (handler, _) => handler.MapIconColor(),
            [nameof(SimpleButton.PressedIconColor)] = (handler, _) => handler.MapPressedIconColor(),
            [nameof(SimpleButton.DisabledIconColor)] = (handler, _) => handler.MapDisabledIconColor(),
            [nameof(SimpleButton.IconIndent)] = (handler, _) => handler.MapIconIndent(),
            [nameof(SimpleButton.IconVisible)] = (handler, _) => handler.MapIconVisible(),
            [nameof(SimpleButton.IconHorizontalPosition)] = (handler, _) => handler.MapIconHorizontalPosition(),
            [nameof(SimpleButton.FontAttributes)] = (handler, _) => handler.MapFontAttributes(),
            [nameof(SimpleButton.FontFamily)] = (handler, _) => handler.MapFontFamily(),
            [nameof(SimpleButton.FontSize)] = (handler, _) => handler.MapFontSize(),
            [nameof(SimpleButton.ShowShadow)] = (handler, _) => handler.MapShowShadow(),
            [nameof(SimpleButton.UseRippleEffect)] = (handler, _) => handler.MapUseRippleEffect(),
            [nameof(SimpleButton.IsEnabled)] = (handler, _) => handler.MapIsEnabled(),
            [nameof(SimpleButton.Text)] = (handler, _) => handler.MapText(),
            [nameof(SimpleButton.Content)] = (handler, _) => handler.MapContent(),
            [nameof(SimpleButton.HorizontalContentAlignment)] = (handler, _) => handler.MapHorizontalContentAlignment(),
            [nameof(SimpleButton.VerticalContentAlignment)] = (handler, _) => handler.MapVerticalContentAlignment()
        };
        /// <summary>
        /// Zero means the native default size has not been captured yet. It is reset in
        /// ConnectHandler and later restored as pixels in UpdateFont.
        /// </summary>
        float defaultTextSize;
        /// <summary>
        /// Captured together with defaultTextSize the first time a non-default font is applied.
        /// </summary>
        Typeface defaultTypeface;
        public SimpleButtonHandler() : base(SimpleButtonMapper) { }
        /// <summary>
        /// Colors, padding, corner radius, border, icon indent, shadow and font are read from here
        /// rather than from the element's own properties.
        /// </summary>
        SimpleButtonActualAppearance ActualAppearance => Element.ActualAppearance;
        public void MapBackgroundColor() {
            // Returns quietly when either the native view or the element is not set.
            if(Control == null || Element == null)
                return;
            Control.SetBackgroundColor(ActualAppearance.BackgroundColor.ToAndroidColor());
        }
        public void MapBorderColor() {
            Control.BorderColor = (int)ActualAppearance.BorderColor.ToAndroidColor();
        }
        public void MapBorderThickness() {
            // The thickness is passed in device-independent pixels, so the native view converts it
            // for the screen density.
            Control.SetBorderThickness(ComplexUnitType.Dip, (float)ActualAppearance.BorderThickness);
        }
        public void MapContent() {
            Microsoft.Maui.Controls.View view = Element.Content;
            // A non-null content view is wrapped in a container the native button can host, and
            // null clears the hosted content.
            Control.ContentView = view != null ? new DXViewContainer(Context, view, null, null) : null;
            // New content can change the button's desired size, so the element is told to measure
            // again.
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        public void MapCornerMode() {
            Control.CornerMode = Element.CornerMode.ToAndroid();
        }
        public void MapCornerRadius() {
            var cornerRadius = ActualAppearance.CornerRadius;
            // Each corner is set separately in dip, so a CornerRadius of (8,8,0,0) rounds only the
            // top corners.
            Control.SetTopLeftCornerRadius(ComplexUnitType.Dip, (float)cornerRadius.TopLeft);
            Control.SetTopRightCornerRadius(ComplexUnitType.Dip, (float)cornerRadius.TopRight);
            Control.SetBottomLeftCornerRadius(ComplexUnitType.Dip, (float)cornerRadius.BottomLeft);
            Control.SetBottomRightCornerRadius(ComplexUnitType.Dip, (float)cornerRadius.BottomRight);
        }
        public void MapDisabledBackgroundColor() {
            Control.DisabledBackgroundColor = (int)ActualAppearance.DisabledBackgroundColor.ToAndroidColor();
        }
        public void MapDisabledBorderColor() {
            Control.DisabledBorderColor = (int)ActualAppearance.DisabledBorderColor.ToAndroidColor();
        }
        public void MapDisabledIconColor() {
            // Icon colors come from the element directly, not from ActualAppearance, and use the
            // icon-specific conversion.
            Control.DisabledIconColor = (int)Element.DisabledIconColor.ToAndroidIconColorDX();
        }
        public void MapDisabledTextColor() {
            Control.DisabledTextColor = (int)ActualAppearance.DisabledTextColor.ToAndroidColor();
        }
        public void MapFontAttributes() {
            // Attributes, family and size together make up one font, so all three mappers rebuild
            // it in UpdateFont.
            UpdateFont();
        }
        public void MapFontFamily() {
            UpdateFont();
        }
        public void MapFontSize() {
            UpdateFont();
        }
        public void MapHorizontalContentAlignment() {
            // Start and End map directly, and every other alignment falls back to Center.
            Control.HorizontalContentAlignment = Element.HorizontalContentAlignment switch {
                Microsoft.Maui.TextAlignment.Start => DXSimpleButtonContentAlignment.Start,
                Microsoft.Maui.TextAlignment.End => DXSimpleButtonContentAlignment.End,
                _ => DXSimpleButtonContentAlignment.Center,
            };
        }
        public void MapIcon() {
           UpdateIcon();
        }
        public void MapIconColor() {
            Control.IconColor = (int)ActualAppearance.IconColor.ToAndroidIconColorDX();
        }
        public void MapIconHorizontalPosition() {
            // Any other position value leaves the native IconPosition as it was.
            switch(Element.IconHorizontalPosition) {
                case IconHorizontalPosition.Left:
                    Control.IconPosition = DXSimpleButtonIconPosition.Start;
                    break;
                case IconHorizontalPosition.Right:
                    Control.IconPosition = DXSimpleButtonIconPosition.End;
                    break;
            }
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        public void MapIconIndent() {
            Control.SetIconIndent(ComplexUnitType.Dip, (float)ActualAppearance.IconIndent);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        public void MapIconVisible() {
            UpdateIcon();
        }
        public void MapIsEnabled() {
            Control.Enabled = Element.IsEnabled;
        }
        public void MapPadding() {
            var padding = ActualAppearance.Padding;
            // The values are passed in left, top, right, bottom order, in dip.
            Control.SetPadding(ComplexUnitType.Dip, (float)padding.Left, (float)padding.Top, (float)padding.Right, (float)padding.Bottom);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        public void MapPressedBackgroundColor() {
            if(Control == null || Element == null)
                return;
            // Read from the element rather than ActualAppearance.
            var color = Element.PressedBackgroundColor;
            // A null or transparent color both end up as the transparent Android color.
            Control.PressedBackgroundColor = (int)(color == DXColor.Transparent || color == null ? DXColor.Transparent.ToAndroidColor() : color.ToAndroidColor());
        }
        public void MapPressedBorderColor() {
            Control.PressedBorderColor = (int)ActualAppearance.PressedBorderColor.ToAndroidColor();
        }
        public void MapPressedIconColor() {
            Control.PressedIconColor = (int)Element.PressedIconColor.ToAndroidIconColorDX();
        }
        public void MapPressedTextColor() {
            Control.PressedTextColor = (int)ActualAppearance.PressedTextColor.ToAndroidColor();
        }
        public void MapShowShadow() {
            Control.ShowShadow = ActualAppearance.ShowShadow;
        }
        public void MapText() {
            Control.Text = Element.Text;
            // Text length affects the measured width, so a new layout pass is requested.
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        public void MapTextColor() {
            Control.TextColor = (int)ActualAppearance.TextColor.ToAndroidColor();
        }
        public void MapUseRippleEffect() {
            Control.UseRippleEffect = Element.UseRippleEffect;
        }
        public void MapVerticalContentAlignment() {
            Control.VerticalContentAlignment = Element.VerticalContentAlignment switch {
                Microsoft.Maui.TextAlignment.Start => DXSimpleButtonContentAlignment.Start,
                Microsoft.Maui.TextAlignment.End => DXSimpleButtonContentAlignment.End,
                _ => DXSimpleButtonContentAlignment.Center,
            };
        }
        protected override DevExpress.Android.Editors.SimpleButton CreateNativeView() {
            return new DevExpress.Android.Editors.SimpleButton(Context);
        }
        protected override void ConnectHandler(DevExpress.Android.Editors.SimpleButton button) {
            // The base call must come first so that Control refers to the new native view before
            // it is configured.
            base.ConnectHandler(button);
            // Forces UpdateFont to capture the defaults again from this native view rather than
            // reuse values from an earlier one.
            defaultTextSize = 0;
            // Together with the next line, this lets drawing extend into the padding and past
            // child bounds instead of being clipped.
            Control.SetClipToPadding(false);
            Control.SetClipChildren(false);
            // The listeners hold the element, so native clicks and touches are forwarded to it.
            Control.SetOnClickListener(new OnClickListener(Element));
            Control.SetOnTouchListener(new OnTouchListener(Element));
            // Changes inside the icon object do not pass through the mapper, so this event is what
            // reloads the icon. It is removed again in DisconnectHandler.
            Element.IconPropertyChanged += OnIconPropertyChanged;
        }
        protected override void DisconnectHandler(DevExpress.Android.Editors.SimpleButton button) {
            base.DisconnectHandler(button);
            // Clearing both listeners stops the native view from holding on to the element after
            // disconnect.
            Control.SetOnClickListener(null);
            Control.SetOnTouchListener(null);
            Element.IconPropertyChanged -= OnIconPropertyChanged;
        }
        void UpdateIcon() {
            // A null icon clears the native one at once.
            if (Element.Icon == null) {
                Control.Icon = (Drawable)null;
                MauiReflection.VisualElement.PlatformSizeChanged(Element);
            }
            if (Element.IconVisible && Element.Icon != null) {
                // The image is loaded asynchronously on the element's dispatcher, and the callback
                // assigns it later. The task is not awaited, so UpdateIcon returns before the icon
                // is set.
                ImageConverter.SetPlatformImageAsync(Element.Dispatcher, Element.Icon, 
                    (icon) => {
                        // By the time the image arrives the handler may have lost its native view,
                        // or the Java object behind it may be gone, so the assignment is skipped
                        // then.
                        if (Control != null && Control.Handle != IntPtr.Zero) {
                            Control.Icon = icon;
                            MauiReflection.VisualElement.PlatformSizeChanged(Element);
                        }
                    }
                ).ConfigureAwait(false);
            }
            else {
                // A hidden or missing icon is removed, and the size is refreshed since the icon no
                // longer takes space.
                Control.Icon = (Drawable)null;
                MauiReflection.VisualElement.PlatformSizeChanged(Element);
            }
        }
        void UpdateFont() {
            var font = FontBuilder.CreateFont(ActualAppearance.FontAttributes, ActualAppearance.FontFamily, ActualAppearance.FontSize);
            // While the font is default and nothing has been captured yet, the native defaults are
            // left untouched.
            if (font == Microsoft.Maui.Font.Default && defaultTextSize == 0)
                return;
            // The first non-default font saves the native typeface and size before overwriting
            // them. For example, setting FontSize 20 captures the defaults and applies 20 sp, and
            // resetting to default later restores them.
            if (defaultTextSize == 0) {
                defaultTypeface = Control.Typeface;
                defaultTextSize = Control.TextSize;
            }
            if (font == Microsoft.Maui.Font.Default) {
                Control.Typeface = defaultTypeface;
                // The captured size was read in pixels, so it is set back in pixels to avoid
                // scaling it twice.
                Control.SetTextSize(ComplexUnitType.Px, defaultTextSize);
            }
            else {
                Control.Typeface = font.ConvertToTypeface(Element);
                // Sp units let the size follow the user's system font scale.
                Control.SetTextSize(ComplexUnitType.Sp, font.GetSize());
            }
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }
        /// <summary>
        /// Any icon property change reruns the same icon update as the Icon and IconVisible
        /// mappers.
        /// </summary>
        void OnIconPropertyChanged(object sender, PropertyChangedEventArgs e) => UpdateIcon();
    }
}
