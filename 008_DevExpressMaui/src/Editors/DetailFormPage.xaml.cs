/*
 * Code-behind for a page that shows an item in a data form, with back, edit and delete toolbar
 * buttons. The constructor sets the localized title and picks light or dark icons and colors from
 * the app theme. When a view model is bound, the page listens to its property changes to reset the
 * form editors. Back clicks are forwarded to the view model's Close, and the view model can
 * retitle the page through IDetailFormPage.
 */
using System.ComponentModel;
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.DataForm;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
	public partial class DetailFormPage : ContentPage, IDetailFormPage {
		/// <summary>
		/// A plain cast of BindingContext: null when no context is set, and an InvalidCastException
		/// for any other context type.
		/// </summary>
		public DetailFormViewModel ViewModel => (DetailFormViewModel)BindingContext;
		public SimpleButton EditToolbarButton => editToolbarButton;
		public SimpleButton DeleteToolbarButton => deleteToolbarButton;
		public SimpleButton BackToolbarButton => backToolbarButton;
		public Microsoft.Maui.Controls.Label TitleLabel => titleLabel;
		public DetailFormPage() {
			InitializeComponent();
			TitleLabel.Text = EditorLocalizer.GetString(EditorStringId.DetailFormPage_Title);
			// The theme is read only here; both branches set the same properties, differing only
			// in icon files and colors.
			if(Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark) {
				this.titleLabel.TextColor = Color.FromArgb("E6E1E5");
				this.dataFormView.EditorLabelColor = Color.FromArgb("E6E1E5");

				// Eight hex digits are read alpha first, so this is a translucent overlay shown
				// while a button is pressed.
				var pressedBackgroundColor = Color.FromArgb("1FCAC4D0");
				backToolbarButton.Icon = new FileImageSource { File = "dxe_arrow_back_dark.png" };
				backToolbarButton.IconColor = Color.FromArgb("E6E1E5");
				backToolbarButton.PressedBackgroundColor = pressedBackgroundColor;

				var disabledIconColor = Color.FromArgb("C9C5CA");
				deleteToolbarButton.Icon = new FileImageSource { File = "dxe_delete_dark.png" };
				deleteToolbarButton.IconColor = Color.FromArgb("E6E1E5");
				deleteToolbarButton.DisabledIconColor = disabledIconColor;
				deleteToolbarButton.PressedBackgroundColor = pressedBackgroundColor;

				editToolbarButton.Icon = new FileImageSource { File = "dxe_edit_dark.png" };
				editToolbarButton.IconColor = Color.FromArgb("E6E1E5");
				editToolbarButton.DisabledIconColor = disabledIconColor;
				editToolbarButton.PressedBackgroundColor = pressedBackgroundColor;

				BackgroundColor = Color.FromArgb("1C1B1F");
			} else {
				this.titleLabel.TextColor = Color.FromArgb("1C1B1F");
				this.dataFormView.EditorLabelColor = Color.FromArgb("1C1B1F");

				var pressedBackgroundColor = Color.FromArgb("1F49454F");
				backToolbarButton.Icon = new FileImageSource { File = "dxe_arrow_back.png" };
				backToolbarButton.IconColor = Color.FromArgb("1C1B1F");
				backToolbarButton.PressedBackgroundColor = pressedBackgroundColor;

				var disabledIconColor = Color.FromArgb("484649");
				deleteToolbarButton.Icon = new FileImageSource { File = "dxe_delete.png" };
				deleteToolbarButton.IconColor = Color.FromArgb("1C1B1F");
				deleteToolbarButton.DisabledIconColor = disabledIconColor;
				deleteToolbarButton.PressedBackgroundColor = pressedBackgroundColor;

				editToolbarButton.Icon = new FileImageSource { File = "dxe_edit.png" };
				editToolbarButton.IconColor = Color.FromArgb("1C1B1F");
				editToolbarButton.DisabledIconColor = disabledIconColor;
				editToolbarButton.PressedBackgroundColor = pressedBackgroundColor;

				BackgroundColor = Color.FromArgb("F4F1F5");
			}
		}
		/// <summary>
		/// Every non-null view model that arrives gets this handler attached, so replacing Item can
		/// trigger an editor reset.
		/// </summary>
		protected override void OnBindingContextChanged() {
			base.OnBindingContextChanged();
			if(ViewModel != null)
				ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
		}
		void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Only items that do not implement INotifyPropertyChanged cause ResetEditors when Item
			// is replaced; observable items skip it.
			if(e.PropertyName == nameof(ViewModel.Item) && !(ViewModel.Item is INotifyPropertyChanged)) {
				dataFormView.ResetEditors();
			}
		}
		void OnBackToolbarButtonClicked(object sender, System.EventArgs e) {
			// Closing is left to the view model; with no view model bound, this throws a
			// NullReferenceException.
			ViewModel.Close();
		}
		/// <summary>
		/// An explicit implementation, reachable only through IDetailFormPage; it replaces the
		/// localized title set in the constructor.
		/// </summary>
		void IDetailFormPage.SetTitleLabelText(string text) {
			titleLabel.Text = text;
		}
	}
}
