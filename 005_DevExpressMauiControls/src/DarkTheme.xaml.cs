namespace DevExpress.Maui.Controls {
	using Microsoft.Maui.Controls;
	using Microsoft.Maui.Controls.Xaml;

	[XamlFilePath("Themes/DarkTheme.xaml")]
	public partial class DarkTheme : ResourceDictionary {
		/// <summary>
		/// Builds the dark theme dictionary from its XAML markup.
		/// </summary>
		public DarkTheme() {
			InitializeComponent();
		}
	}
}
