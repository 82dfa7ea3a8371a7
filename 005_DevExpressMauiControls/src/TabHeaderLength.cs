/*
 * Defines two immutable value records that pair a non-negative number with a unit type, for tab
 * item sizes and header panel sizes. Their public constructors reject negative or NaN values and
 * enum values outside the declared range. Both convert implicitly from a double as an absolute
 * length and are linked by attribute to type converters. Only TabItemLength has a shared default
 * instance whose value of -1 marks it as unset, which IsDefault detects. Auto and Star factories
 * build an instance with value 1 and the matching unit.
 */
namespace DevExpress.Maui.Controls {
    using System;
    using System.ComponentModel;
    using DevExpress.Maui.Controls.Internal;
    [TypeConverter(typeof(TabItemLengthConverter))]
    public record TabItemLength {
        readonly double value;
        readonly TabItemLengthUnitType type;
        /// <summary>
        /// Used only by Default; it stores -1, a value the public constructor would reject, so this
        /// is the only constructor that can produce that marker.
        /// </summary>
        TabItemLength() {
            this.type = TabItemLengthUnitType.Absolute;
            this.value = -1;
        }
        public TabItemLength(double value, TabItemLengthUnitType type = TabItemLengthUnitType.Absolute) {
            if(value < 0 || double.IsNaN(value))
                throw new ArgumentException("value is less than 0 or is not a number", nameof(value));
            // The check relies on Absolute and Star bounding the enum's range, so an integer cast
            // to the enum outside that range is rejected.
            if(type < TabItemLengthUnitType.Absolute || type > TabItemLengthUnitType.Star)
                throw new ArgumentException("type is not a valid TabItemLengthUnitType", nameof(type));
            this.value = value;
            this.type = type;
        }
        public static implicit operator TabItemLength(double absoluteValue) => new TabItemLength(absoluteValue, TabItemLengthUnitType.Absolute);
        public double Value { get => value; init => this.value = value; }
        public TabItemLengthUnitType UnitType { get => type; init => type = value; }
        /// <summary>
        /// Tests only the value, so any instance holding -1 counts as default whatever its unit.
        /// </summary>
        public bool IsDefault => Value == -1;
        public bool IsAbsolute => UnitType == TabItemLengthUnitType.Absolute;
        public bool IsAuto => UnitType == TabItemLengthUnitType.Auto;
        public bool IsStar => UnitType == TabItemLengthUnitType.Star;
        /// <summary>
        /// Default is one shared instance, while Auto and Star create a new one per call; record
        /// value equality still makes two Auto results compare equal.
        /// </summary>
        public static TabItemLength Default { get; } = new TabItemLength();
        public static TabItemLength Auto => new TabItemLength(1, TabItemLengthUnitType.Auto);
        public static TabItemLength Star => new TabItemLength(1, TabItemLengthUnitType.Star);
        /// <summary>
        /// Value 2 with unit Star gives "2.Star"; a fractional value gives e.g. "1.5.Absolute",
        /// formatted with the current culture.
        /// </summary>
        public override string ToString() {
            return string.Format("{0}.{1}", Value, UnitType);
        }
    }
    [TypeConverter(typeof(TabHeaderLengthConverter))]
    public record TabHeaderLength {
        readonly double value;
        readonly TabHeaderUnitType tabHeaderUnitType;
        public TabHeaderLength(double value, TabHeaderUnitType type = TabHeaderUnitType.Absolute) {
            if(value < 0 || double.IsNaN(value))
                throw new ArgumentException("value is less than 0 or is not a number", nameof(value));
            // Here the allowed range runs from Absolute to Auto, since this unit type has no Star
            // member in the check.
            if(type < TabHeaderUnitType.Absolute || type > TabHeaderUnitType.Auto)
                throw new ArgumentException("type is not a valid TabHeaderUnitType", nameof(type));
            this.value = value;
            this.tabHeaderUnitType = type;
        }
        public static implicit operator TabHeaderLength(double absoluteValue) => new TabHeaderLength(absoluteValue, TabHeaderUnitType.Absolute);
        public double Value { get => value; init => this.value = value; }
        public TabHeaderUnitType TabHeaderUnitType { get => tabHeaderUnitType; init => tabHeaderUnitType = value; }
        public bool IsAbsolute => TabHeaderUnitType == TabHeaderUnitType.Absolute;
        public bool IsAuto => TabHeaderUnitType == TabHeaderUnitType.Auto;
        public static TabHeaderLength Auto => new TabHeaderLength(1, TabHeaderUnitType.Auto);
        public override string ToString() {
            return string.Format("{0}.{1}", Value, TabHeaderUnitType);
        }
    }
}
