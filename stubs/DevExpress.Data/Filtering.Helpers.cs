// Stand-in for the data library's criteria evaluator (DevExpress.Data.Filtering.Helpers.ExpressionEvaluator): tells
// whether a row fits a filter criteria.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering.Helpers {
    public partial class ExpressionEvaluator {
        readonly Func<object, string, object> getPropertyValue;
        readonly CriteriaOperator criteria;

        /// <summary>getPropertyValue reads a field of a row: (row, fieldName) => value.</summary>
        public ExpressionEvaluator(Func<object, string, object> getPropertyValue, CriteriaOperator criteria) {
            // A row's fields are read through this delegate, whereas DevExpress's own evaluator
            // takes property descriptors or an evaluator context descriptor.
            this.getPropertyValue = getPropertyValue;
            this.criteria = criteria;
        }
        /// <summary>True when there is no criteria or it evaluates to true for the row.</summary>
        public bool Fit(object row) => criteria is null || Evaluate(criteria, row) is true;

        object Evaluate(CriteriaOperator op, object row) {
            switch(op) {
                case OperandProperty p: return getPropertyValue(row, p.PropertyName);
                case OperandValue v: return v.Value;
                case GroupOperator g:
                    return g.OperatorType == GroupOperatorType.And
                        ? g.Operands.All(o => Evaluate(o, row) is true)
                        : g.Operands.Any(o => Evaluate(o, row) is true);
                case UnaryOperator u:
                    var operand = Evaluate(u.Operand, row);
                    return u.OperatorType == UnaryOperatorType.IsNull ? operand == null : operand is not true;
                case FunctionOperator f:
                    string text = Convert.ToString(Evaluate(f.Operands[0], row), CultureInfo.CurrentCulture);
                    string part = Convert.ToString(Evaluate(f.Operands[1], row), CultureInfo.CurrentCulture);
                    if(text == null || part == null) return false;
                    return f.OperatorType switch {
                        FunctionOperatorType.StartsWith => text.StartsWith(part, StringComparison.CurrentCultureIgnoreCase),
                        FunctionOperatorType.EndsWith => text.EndsWith(part, StringComparison.CurrentCultureIgnoreCase),
                        _ => text.Contains(part, StringComparison.CurrentCultureIgnoreCase),
                    };
                case BinaryOperator b:
                    return Compare(Evaluate(b.LeftOperand, row), Evaluate(b.RightOperand, row), b.OperatorType);
            }
            throw new NotSupportedException(op.GetType().Name);
        }
        /// <summary>
        /// Numbers compare by value whatever their types (5 equals 5.0m); a comparison with null is
        /// false except for equality and inequality.
        /// </summary>
        static bool Compare(object left, object right, BinaryOperatorType type) {
            if(type == BinaryOperatorType.Like) {
                if(left == null || right == null) return false;
                string pattern = "^" + Regex.Escape(right.ToString()).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(left.ToString(), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            if(left == null || right == null) {
                bool same = left == null && right == null;
                return type == BinaryOperatorType.Equal ? same : type == BinaryOperatorType.NotEqual && !same;
            }
            int result;
            if(IsNumber(left) && IsNumber(right))
                result = Convert.ToDecimal(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(right, CultureInfo.InvariantCulture));
            else if(left is string || right is string)
                result = string.Compare(Convert.ToString(left, CultureInfo.CurrentCulture), Convert.ToString(right, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
            else if(left is IComparable comparable && left.GetType() == right.GetType())
                result = comparable.CompareTo(right);
            else
                result = Equals(left, right) ? 0 : 1;
            return type switch {
                BinaryOperatorType.Equal => result == 0,
                BinaryOperatorType.NotEqual => result != 0,
                BinaryOperatorType.Greater => result > 0,
                BinaryOperatorType.Less => result < 0,
                BinaryOperatorType.GreaterOrEqual => result >= 0,
                _ => result <= 0,
            };
        }
        static bool IsNumber(object value) => value is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal;
    }
}
