/*
 * Base class that raises PropertyChanging and PropertyChanged around each field update, with event
 * arguments that also carry the incoming or the previous value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace DevExpress.Maui.CollectionView.Internal {
    public abstract class NotifyPropertyChangedObject : INotifyPropertyChanged, INotifyPropertyChanging {
        protected NotifyPropertyChangedObject() {
        }
        /// <summary>
        /// Order: equality check, onChanging, PropertyChanging with the new value, store,
        /// onChanged, PropertyChanged with the old value. Equal values return false and raise
        /// nothing; propName defaults to the calling property's name. Example: setting 2 over 1
        /// passes NewValue 2 to PropertyChanging and OldValue 1 to PropertyChanged, then returns
        /// true.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propName = null, Action<T, T> onChanging = null, Action<T, T> onChanged = null) {
            if (Equals(storage, value))
                return false;
            T oldValue = storage;
            onChanging?.Invoke(oldValue, value);
            RaisePropertyChanging(propName, value);
            storage = value;
            onChanged?.Invoke(oldValue, value);
            RaisePropertyChanged(propName, oldValue);
            return true;
        }
        protected void RaisePropertyChanged(string propertyName, object oldValue) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgsEx(propertyName, oldValue));
        }
        protected void RaisePropertyChanging(string propertyName, object newValue) {
            if (PropertyChanging != null)
                PropertyChanging(this, new PropertyChangingEventArgsEx(propertyName, newValue));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Handlers inside this assembly can cast the arguments to these types to read OldValue or
        /// NewValue.
        /// </summary>
        internal class PropertyChangedEventArgsEx : PropertyChangedEventArgs {
            public PropertyChangedEventArgsEx(string propName, object oldValue)
              : base(propName) {
                OldValue = oldValue;
            }
            public object OldValue { get; private set; }
        }
        internal class PropertyChangingEventArgsEx : PropertyChangingEventArgs {
            public PropertyChangingEventArgsEx(string propName, object newValue)
              : base(propName) {
                NewValue = newValue;
            }
            public object NewValue { get; private set; }
        }
    }
}
