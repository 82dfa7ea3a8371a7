/*
 * Passes the bound value through unchanged; ConvertBack throws, so it is one-way.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.CollectionView.Internal {
	public class TestConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return value;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
