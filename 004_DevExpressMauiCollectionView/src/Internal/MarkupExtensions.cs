/*
 * Supplies the default item font size, picking an iOS or an Android value by platform and then a
 * tablet or phone value by device idiom. Any platform other than iOS takes the Android branch, and
 * all four sizes are 16, so the result is 16 everywhere. The markup extension serves XAML and lets
 * subclasses override either platform value; the static class gives the same answer as a double
 * for code.
 */
using System;
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.CollectionView.Internal {
    public class FontSizeDefaultValueExtension : IMarkupExtension {
        protected const double AndroidDefaultPhoneFontSize = 16;
        protected const double AndroidDefaultTabletFontSize = 16;
        protected const double IOSDefaultPhoneFontSize = 16;
        protected const double IOSDefaultTabletFontSize = 16;
        /// <summary>
        /// Returns the size boxed as object, which is the return type IMarkupExtension.ProvideValue
        /// requires.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider) {
            return Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS ? IOSFontSize : AndroidFontSize;
        }
        protected virtual object IOSFontSize {
            get {
                return IsTablet ? IOSDefaultTabletFontSize : IOSDefaultPhoneFontSize;
            }
        }
        protected virtual object AndroidFontSize {
            get {
                return IsTablet ? AndroidDefaultTabletFontSize : AndroidDefaultPhoneFontSize;
            }
        }
        bool IsTablet {
            get {
                return Microsoft.Maui.Devices.DeviceInfo.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Tablet;
            }
        }
    }
    public static class FontSizeDefaultValue {
        /// <summary>
        /// The chosen value comes back boxed as object, so it is turned into a double by formatting
        /// and parsing it: 16 becomes "16" and parses back to 16.
        /// </summary>
        public static double Value() {
            return double.Parse((Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS ? IOSFontSize : AndroidFontSize).ToString());
        }
        static readonly double AndroidDefaultPhoneFontSize = 16;
        static readonly double AndroidDefaultTabletFontSize = 16;
        static readonly double IOSDefaultPhoneFontSize = 16;
        static readonly double IOSDefaultTabletFontSize = 16;
        static object IOSFontSize {
            get {
                return IsTablet ? IOSDefaultTabletFontSize : IOSDefaultPhoneFontSize;
            }
        }
        static object AndroidFontSize {
            get {
                return IsTablet ? AndroidDefaultTabletFontSize : AndroidDefaultPhoneFontSize;
            }
        }
        static bool IsTablet {
            get {
                return Microsoft.Maui.Devices.DeviceInfo.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Tablet;
            }
        }
    }
}
