/*
 * XAML markup extension that picks one of five values by the current screen width or height and
 * keeps the target updated as the display changes. ProvideValue records where the value goes,
 * converts each size value to the target property's type and subscribes to
 * DisplayHelper.MainDisplayInfoChanged. For a Setter it returns a one-way Binding to a private
 * BindingSource. Otherwise it returns the chosen value and later writes new values to the target
 * through the BindableProperty or the PropertyInfo. Target and source are held by weak references,
 * and the handler unsubscribes once both are gone.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using DevExpress.Maui.Core.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;

namespace DevExpress.Maui.Core {
    public abstract class OnScreenSizeExtensionBase : IMarkupExtension {
        /// <summary>
        /// Converted values for extra large, large, medium, small and extra small screens, filled
        /// in ProvideValue.
        /// </summary>
        private object el, l, m, s, es;

        private BindableProperty prop;
        private PropertyInfo propInfo;
        /// <summary>
        /// Weak references let the target or binding source be collected while the static display
        /// event still holds this extension, and OnMainDisplayInfoChanged checks both.
        /// </summary>
        private WeakReference targetRef;
        private WeakReference bindingSourceRef;

        public abstract double ExtraLargeThreshold { get; set; }
        public abstract double LargeThreshold { get; set; }
        public abstract double MediumThreshold { get; set; }
        public abstract double SmallThreshold { get; set; }

        protected abstract double GetCurrentScreenSize();

        static object Unset => BindableProperty.UnsetValue;

        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }

        public object ExtraLarge { get; set; } = Unset;
        public object Large { get; set; } = Unset;
        public object Medium { get; set; } = Unset;
        public object Small { get; set; } = Unset;
        public object ExtraSmall { get; set; } = Unset;

        public object ProvideValue(IServiceProvider serviceProvider) {
            // Throws ArgumentException when the provider is null or lacks IProvideValueTarget.
            var providerValue = serviceProvider?.GetService<IProvideValueTarget>() ?? throw new ArgumentException("serviceProvider does not provide valid IProvideValueTarget service.");
            var targetProperty = providerValue.TargetProperty;
            var targetObject = providerValue.TargetObject;
            var setterTarget = targetObject as Setter;
            // For a Setter only its Property is recorded, and targetRef stays null, so later
            // updates go through the BindingSource.
            if (setterTarget != null) {
                prop = setterTarget.Property;
            }
            else {
                setterTarget = null;
                targetRef = new WeakReference(targetObject);
                prop = targetProperty as BindableProperty;
                propInfo = targetProperty as PropertyInfo;
            }
            // The type comes from the bindable property, or else from the CLR property; with
            // neither, nothing can be converted, so it throws.
            Type type = prop?.ReturnType ?? propInfo?.PropertyType ?? throw new InvalidOperationException("Cannot determine property type.");
            // Each value is converted once, with the optional Converter and ConverterParameter, so
            // a later screen change only selects among values that are already converted.
            el = OnDisplaySizeExtension.Convert(ExtraLarge, type, Converter, ConverterParameter);
            l = OnDisplaySizeExtension.Convert(Large, type, Converter, ConverterParameter);
            m = OnDisplaySizeExtension.Convert(Medium, type, Converter, ConverterParameter);
            s = OnDisplaySizeExtension.Convert(Small, type, Converter, ConverterParameter);
            es = OnDisplaySizeExtension.Convert(ExtraSmall, type, Converter, ConverterParameter);
            DisplayHelper.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            if (setterTarget != null) {
                BindingSource source = new BindingSource();
                source.Value = GetValue();
                // Only a weak reference is kept here, while the returned Binding holds the source
                // through its Source property.
                bindingSourceRef = new WeakReference(source);
                return new Microsoft.Maui.Controls.Binding { Mode = Microsoft.Maui.Controls.BindingMode.OneWay, Path = nameof(BindingSource.Value), Source = source };
            }
            return GetValue();
        }
        void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e) {
            object target = targetRef?.Target;
            var bindingSource = (BindingSource)bindingSourceRef?.Target;
            // Once both references are dead there is nothing left to update, so the handler
            // removes itself.
            if (target == null && bindingSource == null) {
                DisplayHelper.MainDisplayInfoChanged -= OnMainDisplayInfoChanged;
                return;
            }
            object value = GetValue();
            // ProvideValue sets only one of the two references, and a live target is preferred
            // over the binding source.
            SetValue(target ?? bindingSource, value);
        }
        void SetValue(object target, object value) {
            if (target is BindingSource source) {
                source.Value = value;
                return;
            }
            if (prop != null) {
                var bindable = (BindableObject)target;
                // The write to the bindable property goes through the object's Dispatcher via
                // DispatchIfRequered.
                bindable.Dispatcher.DispatchIfRequered(() => {
                    bindable.SetValue(prop, value);
                });
                return;
            }
            if (propInfo != null) {
                // CLR properties are set by reflection directly, without the dispatcher.
                propInfo.SetValue(target, value);
                return;
            }
        }
        object GetValue() {
            // Passes the current size, the unset marker, the five values from extra small to extra
            // large and the four thresholds from small to extra large; ON.ScreenSizeCore makes the
            // choice.
            return ON.ScreenSizeCore(
                GetCurrentScreenSize(),
                Unset, es, s, m, l, el,
                SmallThreshold, MediumThreshold, LargeThreshold, ExtraLargeThreshold);
        }
        class BindingSource : INotifyPropertyChanged {
            object value;
            public object Value {
                get { return value; }
                set {
                    // PropertyChanged for Value is raised from the callback given to
                    // SetPropertyHelper.Set, reusing one cached args instance.
                    SetPropertyHelper.Set(ref this.value, value, () => {
                        PropertyChanged?.Invoke(this, ValueChangedArgs);
                    });
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            static readonly PropertyChangedEventArgs ValueChangedArgs = new PropertyChangedEventArgs(nameof(Value));
        }
    }
    /// <summary>
    /// Width variant: its thresholds default to the width parts of ON's default thresholds, and the
    /// size is read from DisplayHelper.CurrentScreenWidth.
    /// </summary>
    public class OnScreenWidthExtension : OnScreenSizeExtensionBase {
        public override double ExtraLargeThreshold { get; set; } = ON.DefaultScreenExtraLargeThreshold.Width;
        public override double LargeThreshold { get; set; } = ON.DefaultScreenLargeThreshold.Width;
        public override double MediumThreshold { get; set; } = ON.DefaultScreenMediumThreshold.Width;
        public override double SmallThreshold { get; set; } = ON.DefaultScreenSmallThreshold.Width;

        protected override double GetCurrentScreenSize() {
            return DisplayHelper.CurrentScreenWidth;
        }
    }

    /// <summary>
    /// Height variant using the height parts of the same defaults and
    /// DisplayHelper.CurrentScreenHeight.
    /// </summary>
    public class OnScreenHeightExtension : OnScreenSizeExtensionBase {
        public override double ExtraLargeThreshold { get; set; } = ON.DefaultScreenExtraLargeThreshold.Height;
        public override double LargeThreshold { get; set; } = ON.DefaultScreenLargeThreshold.Height;
        public override double MediumThreshold { get; set; } = ON.DefaultScreenMediumThreshold.Height;
        public override double SmallThreshold { get; set; } = ON.DefaultScreenSmallThreshold.Height;

        protected override double GetCurrentScreenSize() {
            return DisplayHelper.CurrentScreenHeight;
        }
    }
}
