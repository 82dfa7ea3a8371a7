using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core {
    /// <summary>Platform and screen facts that controls and markup choose values by.</summary>
    public static class ON {
        public static bool Android => DeviceInfo.Current.Platform == DevicePlatform.Android;
        public static bool iOS => DeviceInfo.Current.Platform == DevicePlatform.iOS;

        /// <summary>Screen size thresholds in device-independent units.</summary>
        public static Size DefaultScreenSmallThreshold { get; } = new Size(360, 640);
        public static Size DefaultScreenMediumThreshold { get; } = new Size(600, 960);
        public static Size DefaultScreenLargeThreshold { get; } = new Size(840, 1280);
        public static Size DefaultScreenExtraLargeThreshold { get; } = new Size(1200, 1600);

        /// <summary>
        /// Picks the value of the size class the screen falls into; a class whose value is unset
        /// takes the nearest smaller class's value, else the nearest larger one's.
        /// </summary>
        public static object ScreenSizeCore(double size, object unset, object extraSmall, object small, object medium, object large, object extraLarge,
            double smallThreshold, double mediumThreshold, double largeThreshold, double extraLargeThreshold) {
            var values = new[] { extraSmall, small, medium, large, extraLarge };
            int index = size >= extraLargeThreshold ? 4 : size >= largeThreshold ? 3 : size >= mediumThreshold ? 2 : size >= smallThreshold ? 1 : 0;
            for(int i = index; i >= 0; i--)
                if(!Equals(values[i], unset)) return values[i];
            for(int i = index + 1; i < values.Length; i++)
                if(!Equals(values[i], unset)) return values[i];
            return unset;
        }

        /// <summary>Calls the handler with the owner whenever the display's orientation changes, until disposed.</summary>
        public static IDisposable OrientationChanged<T>(T owner, Action<T> handler) {
            return new OrientationSubscription<T>(owner, handler);
        }

        sealed class OrientationSubscription<T> : IDisposable {
            readonly T owner;
            readonly Action<T> handler;
            DisplayOrientation orientation;
            public OrientationSubscription(T owner, Action<T> handler) {
                this.owner = owner;
                this.handler = handler;
                orientation = DeviceDisplay.Current.MainDisplayInfo.Orientation;
                DeviceDisplay.Current.MainDisplayInfoChanged += OnChanged;
            }
            void OnChanged(object sender, DisplayInfoChangedEventArgs e) {
                if(e.DisplayInfo.Orientation == orientation) return;
                orientation = e.DisplayInfo.Orientation;
                handler(owner);
            }
            public void Dispose() {
                DeviceDisplay.Current.MainDisplayInfoChanged -= OnChanged;
            }
        }
    }

    public static class OnDisplaySizeExtension {
        /// <summary>
        /// Converts a markup value to the target type: through the converter when one is given,
        /// else through the type's converter for strings; unset stays unset.
        /// </summary>
        public static object Convert(object value, Type type, IValueConverter converter, object converterParameter) {
            if(value == BindableProperty.UnsetValue)
                return value;
            if(converter != null)
                return converter.Convert(value, type, converterParameter, System.Globalization.CultureInfo.CurrentUICulture);
            if(value == null || type.IsInstanceOfType(value))
                return value;
            if(value is string text) {
                var typeConverter = System.ComponentModel.TypeDescriptor.GetConverter(type);
                if(typeConverter.CanConvertFrom(typeof(string)))
                    return typeConverter.ConvertFromInvariantString(text);
            }
            return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
