/*
 * Delegates that map a property name and its operand values to a caller-chosen result T.
 */
using DevExpress.Data.Filtering;

namespace DevExpress.Maui.Core.Internal {
    public delegate T BetweenOperatorMapper<T>(string propertyName, object beginValue, object endValue);
    public delegate T BinaryOperatorMapper<T>(string propertyName, object value, BinaryOperatorType operatorType);
}
