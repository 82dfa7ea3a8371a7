/*
 * Keeps an Android native tab header model in step with a MAUI TabItem. At setup the ApplySettings
 * override replays each appearance property name with isInit true, and afterwards each property
 * change from the item goes through the same private ApplySettings with isInit false. That
 * dispatcher tries the content, layout, size, appearance and selected-appearance handlers in turn
 * and stops at the first one that recognises the name. Most handlers write to CachedNativeHeader,
 * take values from the item's ActualAppearance, and often restore native defaults when the item's
 * own value is null or NaN. SettingsExtensions supplies the NaN-to-minus-one float conversion used
 * for font size.
 */
using DevExpress.Android.Navigation.Common;
using DevExpress.Android.Navigation.Tabs.Models;
using Microsoft.Maui.Graphics.Platform;
using DevExpress.Maui.Controls.Internal;
using System.ComponentModel;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using DevExpress.Maui.Core.Android.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Controls.Android.Internal {
    /// <summary>
    /// The generic arguments fix the native header model type and the Android view type used for
    /// item content.
    /// </summary>
    public class TabItemController : TabItemController<HeaderItemModel, global::Android.Views.View> {
        public TabItemController(TabItem tabItem) : base(tabItem) {
        }
        /// <summary>
        /// If the given header is null, nothing is applied. Otherwise every name in
        /// TabViewItem.AppearancePropertyNames is replayed with isInit true, so content names, if
        /// listed, keep the cached views.
        /// </summary>
        protected override void ApplySettings(HeaderItemModel cachedNativeHeader) {
            if(cachedNativeHeader == null) return;
            foreach(string name in TabViewItem.AppearancePropertyNames)
                ApplySettings(xfTabItem, name, true);
        }
        /// <summary>
        /// Returns true when the name is one of its four properties, which ends the dispatch chain
        /// in ApplySettings.
        /// </summary>
        bool ApplyContentProperties(TabItem tabItem, string propertyName, bool isInit) {
            switch(propertyName) {
                case nameof(tabItem.Content):
                    // Only a live change drops the cached native view and raises the
                    // content-changed notification; during the initial apply the cache is kept.
                    if(!isInit) {
                        this.CachedNativeView = null;
                        RaiseItemContentChanged();
                    }
                    return true;
                case nameof(tabItem.HeaderContent):
                    if(!isInit) {
                        this.CachedNativeHeader = null;
                        RaiseItemHeaderContentChanged();
                    }
                    return true;
                case nameof(tabItem.HeaderText):
                    // This runs only with a non-null header, because the ApplySettings guard lets
                    // only Content through without one.
                    CachedNativeHeader.Text = tabItem.GetHeaderText();
                    return true;
                case nameof(tabItem.HeaderIcon):
                    // The icon loads asynchronously and is not awaited. The callback sets it on
                    // the header when loading ends, so this case returns before the icon is
                    // present.
                    ImageConverter.SetPlatformImageAsync(
                        tabItem.Dispatcher,
                        tabItem.GetHeaderIcon(),
                        (icon) => { CachedNativeHeader.Icon = icon; }).ConfigureAwait(false);
                    return true;
                default: return false;
            }
        }
        bool ApplyLayoutProperties(TabItem tabItem, string propertyName) {
            switch(propertyName) {    
                case nameof(tabItem.HeaderVisibleElements):
                    // Uses the resolved ActualAppearance value rather than the item's own value,
                    // and maps it to the native enum through convert.
                    CachedNativeHeader.HeaderVisibleElements = convert(tabItem.ActualAppearance.HeaderVisibleElements);
                    return true;
                case nameof(tabItem.HeaderIconPosition):
                    CachedNativeHeader.HeaderIconPosition = convert(tabItem.ActualAppearance.HeaderIconPosition);
                    return true;
                case nameof(tabItem.HeaderIconSpacing):
                    // NaN in the item's own spacing means unset and restores the native default;
                    // otherwise the resolved spacing is narrowed to float.
                    if(double.IsNaN(tabItem.HeaderIconSpacing)) CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderIconSpacing();
                    else CachedNativeHeader.HeaderItemAppearance.ItemHeaderIconSpacing = (float)tabItem.ActualAppearance.HeaderIconSpacing;
                    return true;
                case nameof(tabItem.HeaderPadding):
                    var padding = tabItem.HeaderPadding;
                    // A padding equal to a uniform NaN thickness stands for unset and clears the
                    // native padding to null; any other padding is converted by TabViewHandler.
                    if(padding == new Thickness(double.NaN))
                        CachedNativeHeader.HeaderItemAppearance.ItemHeaderPadding = null;
                    else
                        CachedNativeHeader.HeaderItemAppearance.ItemHeaderPadding = TabViewHandler.ConvertThicknessToPadding(padding);
                    return true;
                default: return false;
            }
        }
        /// <summary>
        /// Maps member to member by name; any value outside the five known members falls back to
        /// Position.Default.
        /// </summary>
        public static Position convert(HeaderContentPosition headerIconPosition) {
            switch(headerIconPosition) {
                case HeaderContentPosition.Default:
                    return Position.Default;
                case HeaderContentPosition.Top:
                    return Position.Top;
                case HeaderContentPosition.Bottom:
                    return Position.Bottom;
                case HeaderContentPosition.Left:
                    return Position.Left;
                case HeaderContentPosition.Right:
                    return Position.Right;
                default: return Position.Default;
            }
        }
        /// <summary>
        /// The overload is chosen by parameter type; as with positions, an unknown value maps to
        /// the native Default.
        /// </summary>
        public static DevExpress.Android.Navigation.Common.HeaderElements convert(DevExpress.Maui.Controls.HeaderElements headerVisibleElements) {
            switch(headerVisibleElements) {
                case DevExpress.Maui.Controls.HeaderElements.Default:
                    return DevExpress.Android.Navigation.Common.HeaderElements.Default;
                case DevExpress.Maui.Controls.HeaderElements.Text:
                    return DevExpress.Android.Navigation.Common.HeaderElements.Text;
                case DevExpress.Maui.Controls.HeaderElements.Icon:
                    return DevExpress.Android.Navigation.Common.HeaderElements.Icon;
                case DevExpress.Maui.Controls.HeaderElements.TextAndIcon:
                    return DevExpress.Android.Navigation.Common.HeaderElements.TextAndIcon;
                default: return DevExpress.Android.Navigation.Common.HeaderElements.Default;
            }
        }
        bool ApplySizeProperties(TabItem tabItem, string propertyName) {
            switch(propertyName) {
                case nameof(tabItem.HeaderHeight):
                case nameof(tabItem.HeaderMaxHeight):
                case nameof(tabItem.HeaderMinHeight):
                    // Any of the three height properties recomputes the whole triple. The native
                    // height is cleared to null only when the height is default and both bounds
                    // are NaN. For example, a default height with HeaderMinHeight 40 still sends a
                    // size that carries the 40 minimum.
                    if(tabItem.ActualAppearance.HeaderHeight.IsDefault && double.IsNaN(tabItem.ActualAppearance.HeaderMinHeight) && double.IsNaN(tabItem.ActualAppearance.HeaderMaxHeight)) CachedNativeHeader.SetHeaderHeight(null);
                    else CachedNativeHeader.SetHeaderHeight(TabViewHandler.ConvertGridLengthToTabSize(tabItem.ActualAppearance.HeaderHeight, tabItem.ActualAppearance.HeaderMinHeight, tabItem.ActualAppearance.HeaderMaxHeight));
                    return true;
                case nameof(tabItem.HeaderWidth):
                case nameof(tabItem.HeaderMaxWidth):
                case nameof(tabItem.HeaderMinWidth):
                    // Like height, the width check reads the resolved ActualAppearance width, so
                    // a themed width also counts as set.
                    if(tabItem.ActualAppearance.HeaderWidth.IsDefault && double.IsNaN(tabItem.ActualAppearance.HeaderMinWidth) && double.IsNaN(tabItem.ActualAppearance.HeaderMaxWidth)) CachedNativeHeader.SetHeaderWidth(null);
                    else CachedNativeHeader.SetHeaderWidth(TabViewHandler.ConvertGridLengthToTabSize(tabItem.ActualAppearance.HeaderWidth, tabItem.ActualAppearance.HeaderMinWidth, tabItem.ActualAppearance.HeaderMaxWidth));
                    return true;
                default: return false;
            }
        }
        bool ApplyAppearanceProperties(TabItem tabItem, string propertyName) {
            switch(propertyName) {
                case nameof(tabItem.HeaderTextColor):
                    if(this.CachedNativeHeader != null) {
                        // The null test reads the item's own color, but the value written comes
                        // from ActualAppearance. A null local color therefore resets the native
                        // color even when a themed value exists.
                        if(tabItem.HeaderTextColor == null) CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderColor();
                        else CachedNativeHeader.HeaderItemAppearance.ItemHeaderColor = (int)tabItem.ActualAppearance.HeaderTextColor.ToAndroidColor();
                    }
                    return true;
                case nameof(tabItem.CornerRadius):   
                    if(this.CachedNativeHeader != null) {
                        // A NaN radius is sent as -1f, the same sentinel that ToFloat produces.
                        if(double.IsNaN(tabItem.ActualAppearance.CornerRadius))
                            CachedNativeHeader.HeaderItemAppearance.ItemCornerRadius = -1f;
                        else
                            CachedNativeHeader.HeaderItemAppearance.ItemCornerRadius = (float)tabItem.ActualAppearance.CornerRadius;
                    }
                    return true;
                case nameof(tabItem.HeaderIconColor):
                    if(this.CachedNativeHeader != null) {
                        if(tabItem.HeaderIconColor == null) CachedNativeHeader.HeaderItemAppearance.ResetIconColor();
                        else CachedNativeHeader.HeaderItemAppearance.IconColor = (int)tabItem.ActualAppearance.HeaderIconColor.ToAndroidColor();
                    }
                    return true;
                case nameof(tabItem.HeaderIconSpacing):
                    if(this.CachedNativeHeader != null) {
                        if(double.IsNaN(tabItem.HeaderIconSpacing)) CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderIconSpacing();
                        else CachedNativeHeader.HeaderItemAppearance.ItemHeaderIconSpacing = (float)tabItem.ActualAppearance.HeaderIconSpacing;
                    }
                    return true;
                case nameof(tabItem.HeaderFontAttributes):
                case nameof(tabItem.HeaderFontSize):
                case nameof(tabItem.HeaderFontFamily):
                    // There is no header null check here because the ApplySettings guard already
                    // ensures the header exists. The typeface is reset only when the attributes
                    // are None and no family is set; a custom size alone does not keep a custom
                    // font.
                    if(tabItem.HeaderFontAttributes == FontAttributes.None && tabItem.HeaderFontFamily == null) {
                        CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderFont();
                    }
                    else {
                        var font = FontBuilder.CreateFont(tabItem.ActualAppearance.HeaderFontAttributes, tabItem.ActualAppearance.HeaderFontFamily, tabItem.ActualAppearance.HeaderFontSize);
                        CachedNativeHeader.HeaderItemAppearance.ItemHeaderFont = font.ConvertToTypeface(tabItem);
                    }
                    // The size is applied on its own. A negative local size resets it; otherwise
                    // the resolved size passes through ToFloat, so NaN becomes -1.
                    if(tabItem.HeaderFontSize < 0) CachedNativeHeader.HeaderItemAppearance.ResetItemHeaderFontSize();
                    else CachedNativeHeader.HeaderItemAppearance.ItemHeaderFontSize = tabItem.ActualAppearance.HeaderFontSize.ToFloat();
                    return true;
                default: return false;
            }
        }
        /// <summary>
        /// Last handler in the chain; ApplySettings ignores its return value.
        /// </summary>
        bool ApplySelectedAppearanceProperties(TabItem tabItem, string propertyName) {
            switch(propertyName) {
                case nameof(tabItem.SelectedHeaderIconColor):
                    if(this.CachedNativeHeader != null) {
                        if(tabItem.SelectedHeaderIconColor == null) CachedNativeHeader.HeaderItemAppearance.ResetSelectedIconColor();
                        else CachedNativeHeader.HeaderItemAppearance.SelectedIconColor = (int)tabItem.ActualAppearance.SelectedHeaderIconColor.ToAndroidColor();
                    }
                    return true;
                case nameof(tabItem.SelectedHeaderBackgroundColor):  
                    if(this.CachedNativeHeader != null) {
                        if(tabItem.SelectedHeaderBackgroundColor == null) CachedNativeHeader.HeaderItemAppearance.ResetSelectedItemHeaderBackgroundColor();
                        else CachedNativeHeader.HeaderItemAppearance.SelectedItemHeaderBackgroundColor = (int)tabItem.ActualAppearance.SelectedHeaderBackgroundColor.ToAndroidColor();
                    }
                    return true;
                case nameof(tabItem.SelectedHeaderTextColor):      
                    if(this.CachedNativeHeader != null) {
                        if(tabItem.SelectedHeaderTextColor == null) CachedNativeHeader.HeaderItemAppearance.ResetSelectedItemHeaderColor();
                        else CachedNativeHeader.HeaderItemAppearance.SelectedItemHeaderColor = (int)tabItem.ActualAppearance.SelectedHeaderTextColor.ToAndroidColor();
                    }
                    return true;
                default: return false;
            }
        }
        protected override void TabItemPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Notifications from senders that are not TabItems are ignored.
            if(!(sender is TabItem tabItem)) return;
            // isInit is false, so Content and HeaderContent changes here drop the cached views.
            ApplySettings(tabItem, e.PropertyName, false);
        }
        void ApplySettings(TabItem tabItem, string propertyName, bool isInit) {
            // && binds tighter than ||, so this returns either when the header is missing for
            // anything but Content, or whenever the item has no parent.
            if(CachedNativeHeader == null && propertyName != nameof(TabItem.Content) || tabItem.Parent == null) return;
            // Short-circuit evaluation stops at the first handler that returns true, so a name
            // that two handlers list is handled only by the earlier one.
            if(!ApplyContentProperties(tabItem, propertyName, isInit)
                && !ApplyLayoutProperties(tabItem, propertyName)
                && !ApplySizeProperties(tabItem, propertyName)
                && !ApplyAppearanceProperties(tabItem, propertyName))
                ApplySelectedAppearanceProperties(tabItem, propertyName);
        }
        /// <summary>
        /// Disposes the cached view and header, then nulls them so later reads see no disposed
        /// objects, and only then runs the base disposal.
        /// </summary>
        public override void Dispose() {
            if(CachedNativeView != null) {
                CachedNativeView?.Dispose();
                CachedNativeView = null;
            }
            if(CachedNativeHeader != null) {
                CachedNativeHeader?.Dispose();
                CachedNativeHeader = null;
            }
            base.Dispose();
        }
    }
    static class SettingsExtensions {
        /// <summary>
        /// Returns null only when the color is null and nullIfDefault is set; otherwise the result
        /// of ToAndroid is returned.
        /// </summary>
        public static global::Android.Graphics.Color? ToNativeColor(this Color color, bool nullIfDefault) {
            if(color == null && nullIfDefault) return null;
            return color.ToAndroid();
        }
        public static float ToFloat(this double value) {
            // NaN becomes the -1 sentinel; for example NaN gives -1f and 14.5 gives 14.5f.
            if(double.IsNaN(value)) return -1;
            return (float)value;
        }
    }
}
