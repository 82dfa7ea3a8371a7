/*
 * XAML markup extension that returns a new BoolToImageSourceConverter each time it is provided,
 * copying its two image sources into it.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.CollectionView.Internal {
	internal class BoolToImageSourceConverterExtension : IMarkupExtension<BoolToImageSourceConverter> {
		public ImageSource TrueSource { get; set; }
		public ImageSource FalseSource { get; set; }
		public BoolToImageSourceConverter ProvideValue(IServiceProvider serviceProvider) {
			return new BoolToImageSourceConverter() { TrueSource = TrueSource, FalseSource = FalseSource };
		}
		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) {
			return ProvideValue(serviceProvider);
		}
	}
}
