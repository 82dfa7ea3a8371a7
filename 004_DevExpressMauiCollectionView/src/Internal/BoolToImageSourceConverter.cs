/*
 * Maps a bool binding value to TrueSource or FalseSource; any non-bool value, null included, gives
 * null, and ConvertBack throws, so the converter is one-way.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.CollectionView.Internal {
	public class BoolToImageSourceConverter : IValueConverter {
		public ImageSource FalseSource { get; set; }
		public ImageSource TrueSource { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(!(value is bool)) {
				return null;
			}
			return ((bool)value) ? TrueSource : FalseSource;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
