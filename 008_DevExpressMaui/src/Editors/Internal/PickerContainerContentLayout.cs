/*
 * Layout with four optional slots (content, header, footer and title view), each a bindable View
 * property. The constructor registers all four with the base class, so setting any of them swaps
 * the matching child. Measuring and arranging go to a PickerContainerContentLayoutManager created
 * for this instance.
 */
namespace DevExpress.Maui.Editors.Internal {
	class PickerContainerContentLayout : FormItemLayoutBase {
		public static readonly Microsoft.Maui.Controls.BindableProperty ContentProperty = DevExpress.Maui.Core.Internal.BindingUtils.Instance.CreateBindableProperty((PickerContainerContentLayout o) => o.Content, null);
		public Microsoft.Maui.Controls.View Content {
			get { return (Microsoft.Maui.Controls.View)GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}
		public static readonly Microsoft.Maui.Controls.BindableProperty HeaderProperty = DevExpress.Maui.Core.Internal.BindingUtils.Instance.CreateBindableProperty((PickerContainerContentLayout o) => o.Header, null);
		public Microsoft.Maui.Controls.View Header {
			get { return (Microsoft.Maui.Controls.View)GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}
		public static readonly Microsoft.Maui.Controls.BindableProperty FooterProperty = DevExpress.Maui.Core.Internal.BindingUtils.Instance.CreateBindableProperty((PickerContainerContentLayout o) => o.Footer, null);
		public Microsoft.Maui.Controls.View Footer {
			get { return (Microsoft.Maui.Controls.View)GetValue(FooterProperty); }
			set { SetValue(FooterProperty, value); }
		}
		public static readonly Microsoft.Maui.Controls.BindableProperty TitleViewProperty = DevExpress.Maui.Core.Internal.BindingUtils.Instance.CreateBindableProperty((PickerContainerContentLayout o) => o.TitleView, null);
		public Microsoft.Maui.Controls.View TitleView {
			get { return (Microsoft.Maui.Controls.View)GetValue(TitleViewProperty); }
			set { SetValue(TitleViewProperty, value); }
		}
		/// <summary>
		/// Registration happens here before any property can be set, so every later assignment is
		/// mirrored into Children; the order of Children follows assignment order, not this
		/// registration order.
		/// </summary>
		public PickerContainerContentLayout() {
			RegisterViewProperty(ContentProperty);
			RegisterViewProperty(HeaderProperty);
			RegisterViewProperty(FooterProperty);
			RegisterViewProperty(TitleViewProperty);
		}

		/// <summary>
		/// Layout calls this to get the manager that will handle measuring and arranging; the
		/// manager receives this instance.
		/// </summary>
		protected override Microsoft.Maui.Layouts.ILayoutManager CreateLayoutManager() {
			return new PickerContainerContentLayoutManager(this);
		}
	}
}
