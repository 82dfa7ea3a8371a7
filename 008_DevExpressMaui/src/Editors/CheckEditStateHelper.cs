/*
 * Cycles a nullable check state: null to false, true to null when allowed or else false, false to
 * true.
 */
namespace DevExpress.Maui.Editors {
    static class CheckEditStateHelper {
        public static bool? GetNextValue(bool? currentValue, bool allowIndeterminateInput) {
            if(!currentValue.HasValue)
                return false;

            if(currentValue.Value && allowIndeterminateInput)
                return null;

            return !currentValue.Value;
        }
    }
}
