/*
 * Android handler for the token editor. It builds on the combo box handler, turns on
 * multi-selection, and hosts the element's Chips view as the native control's custom internal
 * editor. Filter text typed natively is copied into the chip group's inner editor through the
 * element's property locker before the base handling runs.
 */
using DevExpress.Android.Editors;
using DevExpress.Android.Editors.Popupmanagers;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Android.Internal;
using AndroidX.Fragment.App;
using Microsoft.Maui;
using Keyboard = Microsoft.Maui.Keyboard;
using AFragmentManager = AndroidX.Fragment.App.FragmentManager;
using DevExpress.Maui.Controls.Android.Internal;

namespace DevExpress.Maui.Editors.Internal {
    public class TokenEditHandler : ComboBoxEditBaseHandler<TokenEdit> {
        protected override DevExpress.Android.Editors.ComboBoxEdit CreateNativeView() {
            var editor = base.CreateNativeView();
            // Every native editor created for tokens has multi-selection enabled.
            editor.AllowMultiselection = true;
            return editor;
        }
        protected override ICollectionViewOwner GetCollectionViewOwnerWrapper(TokenEdit element, IMauiContext context) {
            return new TokenEditCollectionViewOwnerWrapper(element, context);
        }
        public override void UpdateValue(string property) {
            // A Chips change replaces the hosted editor; every other property goes to the base
            // handler.
            if(property == nameof(TokenEdit.Chips)) {
                UpdateCustomInternalEditor();
                return;
            }
            base.UpdateValue(property);
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateCustomInternalEditor();
        }
        protected override void OnFilterTextChanged(object? sender, DevExpress.Android.Editors.ComboBoxEdit.FilterTextChangedEventArgs e) {
            // The copy runs through the property locker and only when Chips is an InputChipGroup;
            // the base filter handling runs either way.
            Element.PropertyLocker.DoLockedActionIfNotLocked(() => {
                if(Element.Chips is InputChipGroup inputChipGroup)
                    MauiReflection.Element.SetValueFromRenderer(inputChipGroup.InnerEditor, TextEditBase.TextProperty, e.FilterText.ToString());
            });
            base.OnFilterTextChanged(sender, e);
        }
        void UpdateCustomInternalEditor() {
            // Each call sets the element as the Chips parent and wraps Chips in a new container
            // view, which becomes the native custom editor.
            CustomInternalEditor = Element.Chips;
            Element.Chips.Parent = Element;
            NativeCustomInternalEditor = new DXViewContainer(Context, Element.Chips);
            Control.CustomInternalEditor = NativeCustomInternalEditor;
        }
    }
}
