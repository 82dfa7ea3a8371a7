using System;
using System.Collections.Generic;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>What the token editor's native filtering asks of the editor: whether the items match the typed text.</summary>
    interface ITokenEditController : IItemsController {
        bool SendFilterItemEvent(IEnumerable<object> item, string constraint);
    }

    /// <summary>An editor attaches its token appearance as that appearance's one owner and detaches it when replaced.</summary>
    static class AppearanceElementExtensions {
        public static void Attach(this IAppearanceElement appearance, IAppearanceOwner owner) => appearance.Attach(owner);
        public static void Detach(this IAppearanceElement appearance) => appearance.Detach();
    }

    /// <summary>
    /// The token editor as the owner of the native drop-down: the list shown is the editor's DXCollectionView (built on
    /// first use, filtered by the typed text) with every token's item selected.
    /// </summary>
    class TokenEditCollectionViewOwnerWrapper : CollectionViewOwnerWrapper<TokenEdit> {
        public TokenEditCollectionViewOwnerWrapper(TokenEdit element, IMauiContext context) : base(element, context) { }
        public override bool HasValue => Element?.SelectedItems?.Count > 0;
        /// <summary>The first token's item, the one the data provider's display text names.</summary>
        public override object SelectedItem => HasValue ? Element.SelectedItems[0] : null;
        public override global::Android.Views.View RequestCollectionView() {
            var edit = Element;
            if(edit == null)
                return null;
            edit.EnsureCollectionView();
            edit.DataProvider.ApplyFilterText(edit.ActualIsFilterEnabled ? edit.FilterText : null);
            edit.SetCollectionViewSelection();
            edit.EnsureSelectionVisible();
            return NativeView(edit);
        }
    }

    /// <summary>
    /// The auto-complete token editor as the owner of the native drop-down: the list shown is the editor's
    /// DXCollectionView with the suggestions its items source holds now, every token's item selected.
    /// </summary>
    class AutoCompleteTokenEditCollectionViewOwnerWrapper : CollectionViewOwnerWrapper<AutoCompleteTokenEdit> {
        public AutoCompleteTokenEditCollectionViewOwnerWrapper(AutoCompleteTokenEdit element, IMauiContext context) : base(element, context) { }
        public override bool HasValue => Element?.SelectedItems?.Count > 0;
        public override object SelectedItem => HasValue ? Element.SelectedItems[0] : null;
        public override global::Android.Views.View RequestCollectionView() {
            var edit = Element;
            if(edit == null)
                return null;
            edit.EnsureCollectionView();
            edit.SetCollectionViewSelection();
            return NativeView(edit);
        }
    }
}

namespace DevExpress.Maui.Editors.Android.Internal {
    /// <summary>Hosts a MAUI view (the token editors' chips) as a native view in the given Android context.</summary>
    class DXViewContainer : DevExpress.Maui.Core.Android.Internal.DXViewContainer {
        public DXViewContainer(global::Android.Content.Context context, Microsoft.Maui.Controls.VisualElement element) : base(context, element) { }
    }
}
