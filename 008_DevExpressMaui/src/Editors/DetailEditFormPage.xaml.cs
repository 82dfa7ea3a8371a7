/*
 * Builds a detail form page that edits an existing item or creates a new one through the
 * DetailEditFormViewModel held in BindingContext. The constructor sets the localized title and
 * save texts. It then picks icons and colors from the app's requested theme and hides the delete
 * button for new items. Saving snapshots every form item's value, commits the form and asks the
 * view model to save, restoring the snapshot if that fails. The back button closes through the
 * view model, asking to discard first only for an unsaved new item.
 */
using DevExpress.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.DataForm;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DevExpress.Maui.Editors {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailEditFormPage : ContentPage, IDetailEditFormPage, IDetailFormPage {
        /// <summary>
        /// Set once a save succeeds; the back handler reads it so that a saved new item closes
        /// without the discard prompt.
        /// </summary>
        bool saved;
        public bool IsNewItem { get; }
        /// <summary>
        /// Casts on every access, so it throws if BindingContext is not a DetailEditFormViewModel.
        /// </summary>
        public DetailEditFormViewModel ViewModel => (DetailEditFormViewModel)BindingContext;
        public SimpleButton SaveButton => saveButton;
        public SimpleButton DeleteToolbarButton => deleteToolbarButton;
        public SimpleButton BackToolbarButton => backToolbarButton;
        public Label TitleLabel => titleLabel;
        public DetailEditFormPage(bool isNewItem) {
            InitializeComponent();
            IsNewItem = isNewItem;
            TitleLabel.Text = isNewItem ? EditorLocalizer.GetString(EditorStringId.DetailNewFormPage_Title) : EditorLocalizer.GetString(EditorStringId.DetailEditFormPage_Title);
            SaveButton.Text = EditorLocalizer.GetString(EditorStringId.DetailEditFormPage_Save);
            if (Application.Current.RequestedTheme == AppTheme.Dark) {
                var iconColor = Color.FromArgb("E6E1E5");
                titleLabel.TextColor = iconColor;
                dataFormView.EditorLabelColor = iconColor;
                var pressedBackgroundColor = Color.FromArgb("1FCAC4D0");
                backToolbarButton.Icon = new FileImageSource() { File = "dxe_arrow_back_dark.png" };
                backToolbarButton.IconColor = iconColor;
                backToolbarButton.PressedBackgroundColor = pressedBackgroundColor;
                // New items never show the delete button, so its icon and colors are only set when
                // editing an existing item.
                if (!isNewItem) {
                    var disabledIconColor = Color.FromArgb("C9C5CA");
                    deleteToolbarButton.Icon = new FileImageSource() { File = "dxe_delete_dark.png" };
                    deleteToolbarButton.IconColor = iconColor;
                    deleteToolbarButton.DisabledIconColor = disabledIconColor;
                    deleteToolbarButton.PressedBackgroundColor = pressedBackgroundColor;
                }
                this.BackgroundColor = Color.FromArgb("1C1B1F");
            }
            else {
                var iconColor = Color.FromArgb("1C1B1F");
                titleLabel.TextColor = iconColor;
                dataFormView.EditorLabelColor = iconColor;
                var pressedBackgroundColor = Color.FromArgb("1F49454F");
                backToolbarButton.Icon = new FileImageSource() { File = "dxe_arrow_back.png" };
                backToolbarButton.IconColor = iconColor;
                backToolbarButton.PressedBackgroundColor = pressedBackgroundColor;
                if (!isNewItem) {
                    var disabledIconColor = Color.FromArgb("484649");
                    deleteToolbarButton.Icon = new FileImageSource() { File = "dxe_delete.png" };
                    deleteToolbarButton.IconColor = iconColor;
                    deleteToolbarButton.DisabledIconColor = disabledIconColor;
                    deleteToolbarButton.PressedBackgroundColor = pressedBackgroundColor;
                }
                this.BackgroundColor = Color.FromArgb("F4F1F5");
            }
            // For new items the button is hidden and disabled and its field is cleared, so
            // DeleteToolbarButton returns null from then on.
            if (isNewItem) {
                deleteToolbarButton.IsVisible = false;
                deleteToolbarButton.IsEnabled = false;
                deleteToolbarButton = null;
            }
        }
        void OnSaveButtonClicked(object sender, EventArgs e) {
            // Values are captured before Commit so they can be written back to the items if the
            // view model refuses to save.
            Dictionary<DataFormItem, object> dataDict = new Dictionary<DataFormItem, object>();
            foreach (var item in dataFormView.Items) {
                dataDict[item] = item.GetValue();
            }
            dataFormView.Commit();
            if (ViewModel.Save()) {
                saved = true;
            }
            else {
                foreach (var item in dataFormView.Items) {
                    item.SetValue(dataDict[item]);
                }
            }
        }
        async void OnBackToolbarButtonClicked(object sender, EventArgs e) {
            var dialogResult = false;
            if (IsNewItem && !saved) {
                // DisplayAlert returns true for its accept button, which is labelled Cancel here.
                // Tapping Cancel therefore keeps the page open, while Discard returns false and
                // closes it. Existing items and new items that have already been saved skip the
                // prompt and close at once.
                dialogResult = await DisplayAlert("Discard changes?", "You will lose changes you made on this page.", "Cancel", "Discard");
            }
            if (!dialogResult) {
                ViewModel.Close();
            }
        }
        /// <summary>
        /// These are explicit interface implementations, reachable only through IDetailFormPage or
        /// IDetailEditFormPage, so callers can replace the localized texts the constructor set.
        /// </summary>
        void IDetailFormPage.SetTitleLabelText(string text) {
            titleLabel.Text = text;
        }
        void IDetailEditFormPage.SetSaveButtonText(string text) {
            saveButton.Text = text;
        }
    }

    /// <summary>
    /// Negates a bool for bindings; a null or non-bool value throws on the unboxing cast.
    /// </summary>
    class InverseBoolConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return !((bool)value);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return value;
        }
    }
}
