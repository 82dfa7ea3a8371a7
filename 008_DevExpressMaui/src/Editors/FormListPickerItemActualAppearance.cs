/*
 * Appearance for a list picker form item. It adds FormListPickerItem's inline content text color
 * and retypes Element to FormListPickerItem.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class FormListPickerItemActualAppearance : FormPickerItemBaseActualAppearance {
        public FormListPickerItemActualAppearance(IAppearanceOwner owner) : base(owner) { }
        public override Color InlineContentTextColor => (Color)GetValue(FormListPickerItem.InlineContentTextColorProperty, "Alt_Foreground");
        /// <summary>
        /// A direct cast, so an owner of any other element type throws InvalidCastException.
        /// </summary>
        protected override FormListPickerItem Element => (FormListPickerItem)base.Element;
    }
}
