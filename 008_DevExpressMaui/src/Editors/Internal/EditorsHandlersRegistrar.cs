/*
 * Pairs each editor, chip, calendar, data form and ripple view type with its handler type through
 * DevExpressHandlers.TryAddHandler. The registrations sit in the static constructor, so they run
 * once, when the class is first touched.
 */
using DevExpress.Maui.DataForm;
using DevExpress.Maui.DataForm.Internal;

namespace DevExpress.Maui.Editors.Internal {
    static class EditorsHandlersRegistrar {
        static EditorsHandlersRegistrar() {
            DevExpressHandlers.TryAddHandler<AutoCompleteEdit, AutoCompleteEditHandler>();
            DevExpressHandlers.TryAddHandler<AutoCompleteTokenEdit, AutoCompleteTokenEditHandler>();
            DevExpressHandlers.TryAddHandler<CheckEdit, CheckEditHandler>();
            DevExpressHandlers.TryAddHandler<ComboBoxEdit, ComboBoxEditHandler>();
            DevExpressHandlers.TryAddHandler<DataFormView, DataFormViewHandler>();
            DevExpressHandlers.TryAddHandler<DateEdit, DateEditHandler>();
            DevExpressHandlers.TryAddHandler<MultilineEdit, MultilineEditHandler>();
            DevExpressHandlers.TryAddHandler<NumericEdit, NumericEditHandler>();
            DevExpressHandlers.TryAddHandler<PasswordEdit, PasswordEditHandler>();
            DevExpressHandlers.TryAddHandler<TextEdit, TextEditHandler>();
            DevExpressHandlers.TryAddHandler<TimeEdit, TimeEditHandler>();
            DevExpressHandlers.TryAddHandler<TokenEdit, TokenEditHandler>();
            DevExpressHandlers.TryAddHandler<Chip, ChipHandler>();
            // The three chip group types share the generic ChipGroupHandler closed over each type,
            // while InputChipGroup has its own handler.
            DevExpressHandlers.TryAddHandler<ChipGroup, ChipGroupHandler<ChipGroup>>();
            DevExpressHandlers.TryAddHandler<ChoiceChipGroup, ChipGroupHandler<ChoiceChipGroup>>();
            DevExpressHandlers.TryAddHandler<InputChipGroup, InputChipGroupHandler>();
            DevExpressHandlers.TryAddHandler<FilterChipGroup, ChipGroupHandler<FilterChipGroup>>();
            DevExpressHandlers.TryAddHandler<DXCalendar, DXCalendarHandler>();
            DevExpressHandlers.TryAddHandler<RippleEffectView, RippleEffectViewHandler>();
        }
        /// <summary>
        /// Calling this empty method runs the static constructor above if it has not run yet, which
        /// performs every registration.
        /// </summary>
        public static void Init() { }
    }
}
