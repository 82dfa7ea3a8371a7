/*
 * Holds a tab length as a numeric value plus a unit type. Two lengths compare by unit and value,
 * not by reference.
 */
using System;

namespace DevExpress.Maui.Controls.Internal {
    public abstract class TabLength<TUnitType> {

        public abstract bool IsAbsolute { get; }
        public abstract bool IsAuto { get; }

        public double Value { get; }
        public TUnitType UnitType {
            get;
        }

        /// <summary>
        /// This constructor sets nothing, so Value stays 0 and UnitType keeps its default.
        /// </summary>
        protected TabLength(double value) {
        }

        /// <summary>
        /// Rejects negative numbers and NaN with ArgumentException; zero and positive infinity pass
        /// the check.
        /// </summary>
        protected TabLength(double value, TUnitType unitType) {
            if(value < 0 || Double.IsNaN(value))
                throw new ArgumentException("value is less than 0 or is not a number", nameof(value));
            Value = value;
            UnitType = unitType;
        }

        public override bool Equals(object obj) {
            return (obj != null) && (obj is TabLength<TUnitType>) && Equals((TabLength<TUnitType>)obj);
        }
        bool Equals(TabLength<TUnitType> other) {
            // A difference below Double.Epsilon can only be zero, so only exactly equal values
            // match.
            return UnitType.Equals(other.UnitType) && Math.Abs(Value - other.Value) < Double.Epsilon;
        }
        public override int GetHashCode() {
            return UnitType.GetHashCode() * 397 ^ Value.GetHashCode();
        }
        public override string ToString() {
            // For example, value 2 with unit Star gives "2.Star".
            return String.Format("{0}.{1}", Value, UnitType);
        }
    }
}
