/*
 * Resource dictionary for the dark theme, filled by InitializeComponent from its paired XAML.
 */
namespace DevExpress.Maui.Controls {
	using Microsoft.Maui.Controls;
	using Microsoft.Maui.Controls.Xaml;

	public partial class DarkTheme : ResourceDictionary {
		public DarkTheme() {
			InitializeComponent();
		}
	}
}
