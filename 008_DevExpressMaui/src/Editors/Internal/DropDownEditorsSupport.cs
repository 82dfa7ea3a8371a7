using System;
using System.Linq;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Editors {
    /// <summary>Where a combo box shows its list: the drop-down under the box, or a page, popup or bottom sheet.</summary>
    public enum DropDownShowMode { DropDown, Page, Popup, BottomSheet }

    /// <summary>Who ends the loading of suggestions: the editor when new items come (Auto), or the app.</summary>
    public enum LoadingProgressMode { Auto, Manual }

    /// <summary>Why an auto-complete editor's text changed.</summary>
    public enum AutoCompleteEditTextChangeReason { UserInput, ItemSelected, ProgrammaticChange }

    /// <summary>The reasons of a text change as the items-source providers name them.</summary>
    static class TextChangedReason {
        public const AutoCompleteEditTextChangeReason Input = AutoCompleteEditTextChangeReason.UserInput;
    }

    /// <summary>The legacy filter modes that FilterModeExtenstions maps onto DataFilterCondition.</summary>
    public enum FilterMode { StartsWith, Contains, EndsWith, Equals }
}

namespace DevExpress.Maui.Core.Internal {
    /// <summary>Reads the named public property of objects of one type; without such a property it reads null.</summary>
    partial class PropertyAccessor {
        readonly System.Reflection.PropertyInfo property;
        PropertyAccessor(Type objectType, System.Reflection.PropertyInfo property) {
            ObjectType = objectType;
            this.property = property;
        }
        public Type ObjectType { get; }
        public static PropertyAccessor Create(Type objectType, string propertyName) {
            return new PropertyAccessor(objectType, objectType.GetProperty(propertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }
        public object GetValue(object obj) => property?.GetValue(obj);
    }

    /// <summary>An element told when a bindable child of it (a provider, an icon) is replaced.</summary>
    interface IBindingContextParent {
        void ChildChanged(BindableObject oldObj, BindableObject newObj);
    }

    /// <summary>Runs an update on the main thread: at once when already there, else posted to it.</summary>
    static class ThreadUtils {
        public static void RunSafe(Action action) {
            var dispatcher = Application.Current?.Dispatcher ?? Microsoft.Maui.Dispatching.Dispatcher.GetForCurrentThread();
            if(dispatcher == null)
                action();
            else
                dispatcher.DispatchIfRequered(action);
        }
    }
}

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>What the drop-down appearance asks of an items editor.</summary>
    interface IItemsController : IEditController {
        bool IsDropDownItemPaddingSet();
    }

    /// <summary>What the combo box's native filtering asks of the editor: whether an item matches the typed text.</summary>
    interface IComboBoxEditController : IItemsController {
        bool SendFilterItemEvent(object item, string constraint);
    }

    /// <summary>What the auto-complete handler tells the editor: typed, picked or set text, and a submitted query.</summary>
    interface IAutoCompleteEditController : IItemsController {
        void SendTextChanged(AutoCompleteEditTextChangeReason reason);
        void SendQuerySubmited();
    }

    /// <summary>Gives the native editor the editor's formatter, so the box shows an item as the list does.</summary>
    class ItemFormatterWrapper : Java.Lang.Object, DevExpress.Android.Editors.Collections.IItemFormatter {
        readonly ItemFormatter formatter;
        public ItemFormatterWrapper(ItemFormatter formatter) { this.formatter = formatter; }
        public string Format(object item) => formatter.Format(item);
    }

    /// <summary>
    /// An items editor as the owner of its native drop-down, held weakly: the list shown is the editor's
    /// DXCollectionView through its handler in the editor's MAUI context.
    /// </summary>
    abstract class CollectionViewOwnerWrapper<T> : Java.Lang.Object, DevExpress.Android.Editors.Popupmanagers.ICollectionViewOwner where T : ItemsEditBase {
        readonly WeakReference<T> element;
        readonly IMauiContext context;
        protected CollectionViewOwnerWrapper(T element, IMauiContext context) {
            this.element = new WeakReference<T>(element);
            this.context = context;
        }
        protected T Element => element.TryGetTarget(out var edit) ? edit : null;
        public abstract bool HasValue { get; }
        public abstract object SelectedItem { get; }
        public abstract global::Android.Views.View RequestCollectionView();
        protected global::Android.Views.View NativeView(T edit) => edit.CollectionView.ToHandler(context ?? ViewHelper.GetMauiContext(edit)).PlatformView;
    }

    /// <summary>
    /// The combo box as the owner of the native drop-down: the list shown is the editor's DXCollectionView (built on
    /// first use and filled by the data provider), through its handler in the editor's MAUI context.
    /// </summary>
    class ComboBoxCollectionViewOwnerWrapper : CollectionViewOwnerWrapper<ComboBoxEdit> {
        public ComboBoxCollectionViewOwnerWrapper(ComboBoxEdit element, IMauiContext context) : base(element, context) { }
        public override bool HasValue => Element?.SelectedItem != null;
        public override object SelectedItem => Element?.SelectedItem;
        /// <summary>The list starts unfiltered with the selection shown; null when the editor is gone.</summary>
        public override global::Android.Views.View RequestCollectionView() {
            var edit = Element;
            if(edit == null)
                return null;
            edit.EnsureCollectionView();
            edit.DataProvider.ApplyFilterText(edit.ActualIsFilterEnabled ? edit.FilterText : null);
            edit.EnsureSelectionVisible();
            return NativeView(edit);
        }
    }

    /// <summary>
    /// The auto-complete editor as the owner of the native drop-down: the list shown is the editor's DXCollectionView
    /// with the suggestions its items source holds now.
    /// </summary>
    class AutoCompleteCollectionViewOwnerWrapper : CollectionViewOwnerWrapper<AutoCompleteEdit> {
        public AutoCompleteCollectionViewOwnerWrapper(AutoCompleteEdit element, IMauiContext context) : base(element, context) { }
        public override bool HasValue => !string.IsNullOrEmpty(Element?.Text);
        public override object SelectedItem => Element?.SelectedItem;
        public override global::Android.Views.View RequestCollectionView() {
            var edit = Element;
            if(edit == null)
                return null;
            edit.EnsureCollectionView();
            return NativeView(edit);
        }
    }

    /// <summary>Builds an item's view from a template and hands back its native view, in the Android context given.</summary>
    class TemplatedViewProvider : TemplatedViewProviderBase<global::Android.Views.View> {
        readonly global::Android.Content.Context context;
        public TemplatedViewProvider(Element parent, DataTemplate template, bool isContent, global::Android.Content.Context context) : base(parent, template, isContent) {
            this.context = context;
        }
        protected override global::Android.Views.View GetNativeView(VisualElement view) {
            return view.ToHandler(ViewHelper.GetMauiContext(view)).PlatformView;
        }
    }

    /// <summary>The default view of the selected row: the item view in the selected item's colours.</summary>
    class DropDownSelectedItemView : DropDownItemView {
        public DropDownSelectedItemView() {
            Content.SetBinding(BackgroundColorProperty, new Binding("Appearance.DropDownSelectedItemBackgroundColor", source: this));
            ((Grid)Content).Children.OfType<Label>().First().SetBinding(Label.TextColorProperty, new Binding("Appearance.DropDownSelectedItemTextColor", source: this));
        }
    }
}
