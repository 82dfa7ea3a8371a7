/*
 * An immutable length for a data form item: a non-negative number plus a unit, either absolute or
 * star. A value of -1 is used only by the shared Default instance. A type converter allows lengths
 * to be written as strings, and a double converts implicitly to an absolute length.
 */
using System;
using System.ComponentModel;
using DevExpress.Maui.DataForm.Internal;

namespace DevExpress.Maui.DataForm {
	[TypeConverter(typeof(DataFormItemLengthConverter))]
	public record DataFormItemLength {
		/// <summary>
		/// Built by the private constructor with -1, which the public constructor rejects.
		/// IsDefault therefore holds only for records equal to this one.
		/// </summary>
		public static DataFormItemLength Default { get; } = new DataFormItemLength();
		/// <summary>
		/// A new instance is created on each access, but record value equality makes every instance
		/// compare equal.
		/// </summary>
		public static DataFormItemLength Star => new DataFormItemLength(1, DataFormItemLengthUnitType.Star);
		public double Value { get; init; }
		public DataFormItemLengthUnitType UnitType { get; init; }
		public bool IsDefault => Value == -1;
		public bool IsAbsolute => UnitType == DataFormItemLengthUnitType.Absolute;
		public bool IsStar => UnitType == DataFormItemLengthUnitType.Star;

		DataFormItemLength() {
			UnitType = DataFormItemLengthUnitType.Absolute;
			Value = -1;
		}

		public DataFormItemLength(double value, DataFormItemLengthUnitType type = DataFormItemLengthUnitType.Absolute) {
			if (value < 0 || double.IsNaN(value))
				throw new ArgumentException("value is less than 0 or is not a number", nameof(value));
			// Only negative underlying values are rejected here.
			if ((int)type < 0)
				throw new ArgumentException("type is not a valid DataFormItemLengthUnitType", nameof(type));
			Value = value;
			UnitType = type;
		}

		/// <summary>
		/// For example, 50 becomes an absolute length of 50, while -5 throws ArgumentException.
		/// </summary>
		public static implicit operator DataFormItemLength(double absoluteValue) {
			return new DataFormItemLength(absoluteValue, DataFormItemLengthUnitType.Absolute);
		}
		public override string ToString() {
			// A value of 2 in star units gives "2.Star". The number is formatted with the current
			// culture.
			return string.Format("{0}.{1}", Value, UnitType);
		}
	}
}
