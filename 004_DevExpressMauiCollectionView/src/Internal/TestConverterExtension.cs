/*
 * XAML markup extension that returns a new TestConverter each time it is provided.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.CollectionView.Internal {
	internal class TestConverterExtension : IMarkupExtension<TestConverter> {
		public TestConverter ProvideValue(IServiceProvider serviceProvider) {
			return new TestConverter();
		}
		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) {
			return ProvideValue(serviceProvider);
		}
	}
}
