// Stand-in for the data library's filter criteria (DevExpress.Data.Filtering.CriteriaOperator and its operators) and
// their text form: the comparisons, And/Or/Not, Is Null and the Contains/StartsWith/EndsWith functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering {
    public enum GroupOperatorType { And, Or }
    /// <summary>
    /// DevExpress's UnaryOperatorType also has Minus, Plus and BitwiseNot; only Not and IsNull
    /// exist here.
    /// </summary>
    public enum UnaryOperatorType { Not, IsNull }
    /// <summary>
    /// Only these three functions exist here, while DevExpress's FunctionOperatorType has many more
    /// string, date and math functions; any other function name in the text makes ParsePrimary
    /// throw FormatException.
    /// </summary>
    public enum FunctionOperatorType { Contains, StartsWith, EndsWith }

    public abstract partial class CriteriaOperator {
        /// <summary>Parses the criteria text; throws FormatException on bad syntax.</summary>
        public static CriteriaOperator Parse(string text) => new CriteriaParser(text).ParseAll();
        /// <summary>Null for empty text or text that does not parse.</summary>
        public static CriteriaOperator TryParse(string text) {
            if(string.IsNullOrWhiteSpace(text))
                return null;
            try {
                return Parse(text);
            } catch(FormatException) {
                return null;
            }
        }
        /// <summary>Joins the non-null operands with And: null when none, the operand itself when one.</summary>
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) {
            var list = operands.Where(o => o is not null).ToArray();
            return list.Length == 0 ? null : list.Length == 1 ? list[0] : new GroupOperator(GroupOperatorType.And, list);
        }
        public abstract override string ToString();
        internal virtual string ToOperandString() => ToString();
    }

    public partial class OperandProperty : CriteriaOperator {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
        public override string ToString() => "[" + PropertyName + "]";
    }

    public partial class OperandValue : CriteriaOperator {
        public OperandValue(object value) { Value = value; }
        public object Value { get; }
        /// <summary>
        /// A DateTime falls to the IFormattable case and is written as plain invariant text,
        /// without the # marks that DevExpress's criteria text puts around dates, so Parse rejects
        /// it when it is read back.
        /// </summary>
        public override string ToString() => Value switch {
            null => "Null",
            string s => "'" + s.Replace("'", "''") + "'",
            bool b => b ? "True" : "False",
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => "'" + Value.ToString().Replace("'", "''") + "'",
        };
    }

    public partial class BinaryOperator : CriteriaOperator {
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType operatorType) {
            LeftOperand = left;
            RightOperand = right;
            OperatorType = operatorType;
        }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType operatorType = BinaryOperatorType.Equal)
            : this(new OperandProperty(propertyName), new OperandValue(value), operatorType) { }
        public CriteriaOperator LeftOperand { get; }
        public CriteriaOperator RightOperand { get; }
        public BinaryOperatorType OperatorType { get; }
        internal static readonly Dictionary<BinaryOperatorType, string> Signs = new() {
            [BinaryOperatorType.Equal] = "=", [BinaryOperatorType.NotEqual] = "<>", [BinaryOperatorType.Greater] = ">",
            [BinaryOperatorType.Less] = "<", [BinaryOperatorType.LessOrEqual] = "<=", [BinaryOperatorType.GreaterOrEqual] = ">=",
            [BinaryOperatorType.Like] = "Like",
        };
        public override string ToString() => LeftOperand.ToOperandString() + " " + Signs[OperatorType] + " " + RightOperand.ToOperandString();
        internal override string ToOperandString() => "(" + ToString() + ")";
    }

    public partial class GroupOperator : CriteriaOperator {
        public GroupOperator(GroupOperatorType operatorType, params CriteriaOperator[] operands) {
            OperatorType = operatorType;
            Operands = operands;
        }
        public GroupOperatorType OperatorType { get; }
        public IReadOnlyList<CriteriaOperator> Operands { get; }
        public override string ToString() => string.Join(" " + OperatorType + " ", Operands.Select(o => o is GroupOperator ? "(" + o + ")" : o.ToString()));
        internal override string ToOperandString() => "(" + ToString() + ")";
    }

    public partial class UnaryOperator : CriteriaOperator {
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) {
            OperatorType = operatorType;
            Operand = operand;
        }
        public UnaryOperatorType OperatorType { get; }
        public CriteriaOperator Operand { get; }
        public override string ToString() => OperatorType == UnaryOperatorType.Not ? "Not " + Operand.ToOperandString() : Operand.ToOperandString() + " Is Null";
        internal override string ToOperandString() => "(" + ToString() + ")";
    }

    public partial class FunctionOperator : CriteriaOperator {
        public FunctionOperator(FunctionOperatorType operatorType, params CriteriaOperator[] operands) {
            OperatorType = operatorType;
            Operands = operands;
        }
        public FunctionOperatorType OperatorType { get; }
        public IReadOnlyList<CriteriaOperator> Operands { get; }
        public override string ToString() => OperatorType + "(" + string.Join(", ", Operands) + ")";
    }

    /// <summary>
    /// Recursive descent over: or := and {Or and}; and := not {And not}; not := Not not | cmp;
    /// cmp := primary [sign primary | Is [Not] Null]; primary := (or) | [name] | literal | function(args).
    /// </summary>
    class CriteriaParser {
        readonly List<string> tokens = new();
        int position;

        public CriteriaParser(string text) {
            Tokenize(text);
        }
        public CriteriaOperator ParseAll() {
            var result = ParseOr();
            if(position != tokens.Count)
                throw new FormatException("Unexpected '" + tokens[position] + "'");
            return result;
        }
        string Peek => position < tokens.Count ? tokens[position] : null;
        bool IsWord(string word) => string.Equals(Peek, word, StringComparison.OrdinalIgnoreCase);
        string Next() => position < tokens.Count ? tokens[position++] : throw new FormatException("Unexpected end of criteria");
        void Expect(string token) {
            if(!string.Equals(Next(), token, StringComparison.OrdinalIgnoreCase))
                throw new FormatException("'" + token + "' expected");
        }
        CriteriaOperator ParseOr() => ParseGroup(GroupOperatorType.Or, ParseAnd);
        CriteriaOperator ParseAnd() => ParseGroup(GroupOperatorType.And, ParseNot);
        CriteriaOperator ParseGroup(GroupOperatorType type, Func<CriteriaOperator> parseOperand) {
            var operands = new List<CriteriaOperator> { parseOperand() };
            while(IsWord(type.ToString())) {
                position++;
                operands.Add(parseOperand());
            }
            return operands.Count == 1 ? operands[0] : new GroupOperator(type, operands.ToArray());
        }
        CriteriaOperator ParseNot() {
            if(!IsWord("Not"))
                return ParseComparison();
            position++;
            return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
        }
        CriteriaOperator ParseComparison() {
            var left = ParsePrimary();
            if(IsWord("Is")) {
                position++;
                bool not = IsWord("Not");
                if(not) position++;
                Expect("Null");
                var isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            var sign = BinaryOperator.Signs.FirstOrDefault(p => string.Equals(p.Value, Peek, StringComparison.OrdinalIgnoreCase));
            if(sign.Value == null && Peek != "!=" && Peek != "==")
                return left;
            var type = Next() switch { "!=" => BinaryOperatorType.NotEqual, "==" => BinaryOperatorType.Equal, _ => sign.Key };
            return new BinaryOperator(left, ParsePrimary(), type);
        }
        CriteriaOperator ParsePrimary() {
            string token = Next();
            if(token == "(") {
                var inner = ParseOr();
                Expect(")");
                return inner;
            }
            if(token.StartsWith('['))
                return new OperandProperty(token.Substring(1, token.Length - 2));
            if(token.StartsWith('\''))
                return new OperandValue(token.Substring(1, token.Length - 2).Replace("''", "'"));
            if(char.IsDigit(token[0]) || token[0] == '-' || token[0] == '.')
                return new OperandValue(ParseNumber(token));
            if(string.Equals(token, "True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
            if(string.Equals(token, "False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
            if(string.Equals(token, "Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
            if(Enum.TryParse(token, true, out FunctionOperatorType function) && Peek == "(") {
                position++;
                var args = new List<CriteriaOperator> { ParseOr() };
                while(Peek == ",") {
                    position++;
                    args.Add(ParseOr());
                }
                Expect(")");
                return new FunctionOperator(function, args.ToArray());
            }
            throw new FormatException("Unexpected '" + token + "'");
        }
        /// <summary>
        /// A number with a point becomes decimal here, where DevExpress's parser reads it as double
        /// unless it has a suffix such as m; a suffix like 1.5m fails every TryParse here and
        /// throws.
        /// </summary>
        static object ParseNumber(string token) {
            if(int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            if(long.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) return l;
            if(decimal.TryParse(token, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d)) return d;
            throw new FormatException("Bad number '" + token + "'");
        }
        /// <summary>
        /// Only brackets, quoted strings, comparison signs, parentheses, commas and words or
        /// numbers become tokens; DevExpress's # date literals, ? parameters and arithmetic signs
        /// such as + or * throw FormatException here, and In or Between end up as an unexpected
        /// token in ParseAll.
        /// </summary>
        void Tokenize(string text) {
            int i = 0;
            while(i < text.Length) {
                char c = text[i];
                if(char.IsWhiteSpace(c)) { i++; continue; }
                int start = i;
                if(c == '[') {
                    i = text.IndexOf(']', i);
                    if(i < 0) throw new FormatException("']' expected");
                    i++;
                } else if(c == '\'') {
                    i++;
                    while(true) {
                        if(i >= text.Length) throw new FormatException("Unclosed string");
                        if(text[i] == '\'' && (i + 1 >= text.Length || text[i + 1] != '\'')) break;
                        i += text[i] == '\'' ? 2 : 1;
                    }
                    i++;
                } else if("<>!=".IndexOf(c) >= 0) {
                    i++;
                    if(i < text.Length && (text[i] == '=' || (c == '<' && text[i] == '>'))) i++;
                } else if("(),".IndexOf(c) >= 0) {
                    i++;
                } else if(char.IsLetterOrDigit(c) || c == '-' || c == '.' || c == '_') {
                    i++;
                    while(i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '.' || text[i] == '_')) i++;
                } else {
                    throw new FormatException("Unexpected '" + c + "'");
                }
                tokens.Add(text.Substring(start, i - start));
            }
        }
    }
}
