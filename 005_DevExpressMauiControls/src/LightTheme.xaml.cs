/*
 * Resource dictionary for the light theme, filled by InitializeComponent from its paired XAML.
 */
namespace DevExpress.Maui.Controls {
	using Microsoft.Maui.Controls;
	using Microsoft.Maui.Controls.Xaml;

	public partial class LightTheme : ResourceDictionary {
		public LightTheme() {
			InitializeComponent();
		}
	}
}
