/*
 * Declares an appearance hierarchy for list picker form items that adds no members: the radio and
 * checked variants differ from the base only in their type, and every constructor is internal.
 */
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors {
    public abstract class FormListPickerItemBaseActualAppearance : FormPickerItemBaseActualAppearance {
        internal FormListPickerItemBaseActualAppearance(IAppearanceOwner owner) : base(owner) { }
    }

    public class FormRadioListPickerItemActualAppearance : FormListPickerItemBaseActualAppearance {
        internal FormRadioListPickerItemActualAppearance(IAppearanceOwner owner) : base(owner) { }
    }
    public class FormCheckedListPickerItemActualAppearance : FormListPickerItemBaseActualAppearance {
        internal FormCheckedListPickerItemActualAppearance(IAppearanceOwner owner) : base(owner) { }
    }
}
