/*
 * XAML markup extension that returns a new BoolToStringConverter each time it is provided, copying
 * both strings into it.
 */
using System;
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.CollectionView.Internal {
	internal class BoolToStringConverterExtension : IMarkupExtension<BoolToStringConverter> {
		public string TrueString { get; set; }
		public string FalseString { get; set; }
		public BoolToStringConverter ProvideValue(IServiceProvider serviceProvider) {
			return new BoolToStringConverter() { TrueString = TrueString, FalseString = FalseString };
		}
		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) {
			return ProvideValue(serviceProvider);
		}
	}
}
