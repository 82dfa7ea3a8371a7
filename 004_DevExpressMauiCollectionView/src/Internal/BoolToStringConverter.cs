/*
 * Returns TrueString or FalseString for a bool only when the target type is exactly string; any
 * other value or target type gives null, and ConvertBack throws.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.CollectionView.Internal {
	public class BoolToStringConverter : IValueConverter {
		public string TrueString { get; set; }
		public string FalseString { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(!(value is bool)) {
				return null;
			}
			var val = (bool)value;
			if(targetType != typeof(String)) {
				return null;
			}
			return val ? TrueString : FalseString;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
