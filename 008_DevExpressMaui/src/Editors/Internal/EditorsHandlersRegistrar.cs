using DevExpress.Maui.DataForm;
using DevExpress.Maui.DataForm.Internal;

namespace DevExpress.Maui.Editors.Internal {
    static class EditorsHandlersRegistrar {
        /// <summary>
        /// Runs once, the first time the class is touched; Init does nothing but trigger this.
        /// </summary>
        static EditorsHandlersRegistrar() {
#if DROPDOWN_EDITORS
            DevExpressHandlers.TryAddHandler<AutoCompleteEdit, AutoCompleteEditHandler>();
#endif
#if AUTOCOMPLETE_TOKEN_EDITORS
            DevExpressHandlers.TryAddHandler<AutoCompleteTokenEdit, AutoCompleteTokenEditHandler>();
#endif
            DevExpressHandlers.TryAddHandler<CheckEdit, CheckEditHandler>();
#if DROPDOWN_EDITORS
            DevExpressHandlers.TryAddHandler<ComboBoxEdit, ComboBoxEditHandler>();
#endif
            DevExpressHandlers.TryAddHandler<DataFormView, DataFormViewHandler>();
            DevExpressHandlers.TryAddHandler<DateEdit, DateEditHandler>();
            DevExpressHandlers.TryAddHandler<MultilineEdit, MultilineEditHandler>();
            DevExpressHandlers.TryAddHandler<NumericEdit, NumericEditHandler>();
            DevExpressHandlers.TryAddHandler<PasswordEdit, PasswordEditHandler>();
            DevExpressHandlers.TryAddHandler<TextEdit, TextEditHandler>();
            DevExpressHandlers.TryAddHandler<TimeEdit, TimeEditHandler>();
#if AUTOCOMPLETE_TOKEN_EDITORS
            DevExpressHandlers.TryAddHandler<TokenEdit, TokenEditHandler>();
#endif
            DevExpressHandlers.TryAddHandler<Chip, ChipHandler>();
            // Each chip group type gets its own closed generic handler over the same handler
            // class.
            DevExpressHandlers.TryAddHandler<ChipGroup, ChipGroupHandler<ChipGroup>>();
            DevExpressHandlers.TryAddHandler<ChoiceChipGroup, ChipGroupHandler<ChoiceChipGroup>>();
            DevExpressHandlers.TryAddHandler<InputChipGroup, InputChipGroupHandler>();
            DevExpressHandlers.TryAddHandler<FilterChipGroup, ChipGroupHandler<FilterChipGroup>>();
            DevExpressHandlers.TryAddHandler<DXCalendar, DXCalendarHandler>();
            DevExpressHandlers.TryAddHandler<RippleEffectView, RippleEffectViewHandler>();
        }
        /// <summary>
        /// Call this before any editor is created so the handlers are registered in time.
        /// </summary>
        public static void Init() { }
    }
}
