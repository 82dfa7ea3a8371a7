/*
 * Resource dictionary of shared defaults for tab views, buttons, popups, bottom sheets and shimmer
 * effects. The constructor adds a fixed set of keyed sizes, paddings, corner radii, opacities and
 * flags in code, then loads the paired XAML markup.
 */
namespace DevExpress.Maui.Controls {
	using Microsoft.Maui;
	using Microsoft.Maui.Controls;
	using Microsoft.Maui.Controls.Xaml;

	public partial class Generic : ResourceDictionary {
		public Generic() {
			// Runs before InitializeComponent, so these code-defined defaults are already in the
			// dictionary when the XAML markup loads.
			AddResources();
			InitializeComponent();
		}
		void AddResources() {
			Add("DXTabViewItemHeaderFontSize", 16d);
			Add("DXTabViewItemHeaderIconSpacing", 0d);
			Add("DXTabViewHeaderPanelItemSpacing", 16d);
			Add("DXTabViewHeaderPanelIndent", 52d);
			Add("DXTabViewHeaderPanelShadowHeight", 1d);
			Add("DXTabViewHeaderPanelShadowRadius", 0d);
			Add("DXTabViewHeaderPanelPadding", new Thickness(0, 10, 0, 10));
			Add("DXButtonBorderThickness", 0d);
			Add("DXButtonIconIndent", 8d);
			Add("DXButtonFontSize", 16d);
			Add("DXButtonShowShadow", false);
			Add("DXPopupCornerRadius", new CornerRadius(28));
			Add("DXButtonCornerRadius", new CornerRadius(90));
			Add("DXButtonPadding", new Thickness(12));
			Add("DXTabItemCornerRadius", -1);
			Add("BottomSheetCornerRadius", 28d);
			Add("BottomSheetPadding", new Thickness(0, 28, 0, 0));
			Add("ShimmerWaveOpacity", 0.6);
			Add("ShimmerWaveBackgroundOpacity", 1d);
			Add("ShimmerWaveWidth", 0.5d);
		}
	}
}
