using System;
using System.Dynamic;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>An appearance object that one owner attaches and detaches.</summary>
    public interface IAppearanceElement {
        void Attach(IAppearanceOwner owner);
        void Detach();
    }
    /// <summary>A control told of changes of its appearance objects or of the theme.</summary>
    public interface IAppearanceOwner {
        void OnAppearanceChanged(bool isThemeChanged);
        bool IsLoaded { get; }
    }
    /// <summary>A view whose handler rebuilds the native view on InvalidateView.</summary>
    public interface IDXViewController {
        event EventHandler<DXViewInvalidateEventArgs> InvalidateView;
    }
    public class DXViewInvalidateEventArgs : EventArgs {
        public DXViewInvalidateEventArgs(bool isThemeChanged) {
            IsThemeChanged = isThemeChanged;
        }
        public bool IsThemeChanged { get; }
    }
    interface IListAccessor {
        object this[int index] { get; }
        int Count { get; }
        int IndexOf(object value);
    }
    interface ICollectionWrapperStrategy {
        void Subscribe(CollectionWrapper wrapper);
        void Unsubscribe(CollectionWrapper wrapper);
    }
    public interface ILockable {
        void BeginUpdate();
        void EndUpdate();
        bool IsLockUpdate { get; }
    }
    /// <summary>The data control that shows a detail form and carries out its commands.</summary>
    public interface IDetailFormOwner {
        BindableObject DataControl { get; }
        object DataControlContext { get; }
        bool Delete(object item, object context);
        /// <summary>Saves the item the edit form committed (adds a new one to the source); false when it is refused.</summary>
        bool Save(object item, object context, bool isNew);
        /// <summary>Opens the edit form of the detail form's item over it.</summary>
        void ShowEditForm(DetailFormViewModelBase parentViewModel);
        void Close();
    }
    public interface IDetailFormViewModel {
        void Initialize(IDetailFormOwner owner, ExpandoObject unboundData, DetailFormViewModelBase parentViewModel);
    }
}
