/*
 * Builds a centered pop-up dialog that shows a picker view above a footer of OK and Cancel buttons
 * or a footer built from a template. Appearance properties keep their own copy of each value;
 * popup settings are pushed to the DXPopup right away, while background and button colors are
 * pushed only once UpdateFooterContent has built the layout and buttons, which read the stored
 * values as they are made. Both kinds of footer use the same two commands, which raise OkClicked
 * and CancelClicked. The popup's open and close events are passed through under the dialog's own
 * events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DevExpress.Maui.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// Popup content is assigned only in UpdateFooterContent, so that method must run before the
    /// dialog is opened for the picker to be shown.
    /// </summary>
    public abstract class AdvancedPickerDialog<TPicker> where TPicker : View {
        /// <summary>
        /// Created in the constructor and kept for the dialog's lifetime; each alignment, margin,
        /// scrim and animation value is forwarded to it.
        /// </summary>
        DXPopup popup;
        HorizontalStackLayout buttonsLayout;
        SimpleButton okButton;
        SimpleButton cancelButton;
        Grid mainLayout;
        /// <summary>
        /// Each field below is a cached value; setters compare against it and skip all work when
        /// the new value is equal.
        /// </summary>
        Color backgroundColor;
        PopupHorizontalAlignment horizontalAlignment;
        PopupVerticalAlignment verticalAlignment;
        Thickness margin;
        Color scrimColor;
        bool allowScrim;
        TimeSpan animationDuration;
        Color buttonBackgroundColor;
        Color buttonTextColor;
        Color buttonPressedBackgroundColor;
        Command okCommand;
        Command cancelCommand;
        /// <summary>
        /// Defaults are assigned through the properties, not the fields, so each one is also
        /// forwarded to the popup.
        /// </summary>
        protected AdvancedPickerDialog(TPicker popupContent) {
            popup = new DXPopup();
            Picker = popupContent;
            VerticalAlignment = PopupVerticalAlignment.Center;
            HorizontalAlignment = PopupHorizontalAlignment.Center;
            // The double converts to a uniform Thickness, giving 16 on every side.
            Margin = 16;
            AllowScrim = true;
            ScrimColor = Color.FromArgb("#99000000");
            AnimationDuration = TimeSpan.FromMilliseconds(300);
            popup.Opening += OnOpening;
            popup.Opened += OnOpened;
            popup.Closing += OnClosing;
            popup.Closed += OnClosed;
            // Created once and reused by every footer rebuild, so OK and Cancel raise the same
            // events whether the built-in buttons or a template call them.
            okCommand = new Command(() => OkClicked?.Invoke(this, EventArgs.Empty));
            cancelCommand = new Command(() => CancelClicked?.Invoke(this, EventArgs.Empty));
        }
        /// <summary>
        /// Before the first UpdateFooterContent the value is only stored; the layout reads it when
        /// it is built.
        /// </summary>
        public Color BackgroundColor {
            get => backgroundColor;
            set {
                if (backgroundColor == value)
                    return;
                backgroundColor = value;
                if (mainLayout == null)
                    return;
                UpdateBackgroundColor();
            }
        }
        /// <summary>
        /// No guard is needed here or in the other popup setters because the popup exists from the
        /// constructor on.
        /// </summary>
        public PopupHorizontalAlignment HorizontalAlignment {
            get => horizontalAlignment;
            set {
                if (horizontalAlignment == value)
                    return;
                horizontalAlignment = value;
                UpdateHorizontalAlignment();
            }
        }
        public PopupVerticalAlignment VerticalAlignment {
            get => verticalAlignment;
            set {
                if (verticalAlignment == value)
                    return;
                verticalAlignment = value;
                UpdateVerticalAlignment();
            }
        }
        public Thickness Margin {
            get => margin;
            set {
                if (margin == value)
                    return;
                margin = value;
                UpdateMargin();
            }
        }
        public Color ScrimColor {
            get => scrimColor;
            set {
                if (scrimColor == value)
                    return;
                scrimColor = value;
                UpdateScrimColor();
            }
        }
        public bool AllowScrim {
            get => allowScrim;
            set {
                if (allowScrim == value)
                    return;
                allowScrim = value;
                UpdateAllowScrim();
            }
        }
        public TimeSpan AnimationDuration {
            get => animationDuration;
            set {
                if (animationDuration == value)
                    return;
                animationDuration = value;
                UpdateAnimationDuration();
            }
        }
        /// <summary>
        /// When a template supplies the footer, the buttons are null and the color is only stored
        /// for a later rebuild with default buttons.
        /// </summary>
        public Color ButtonBackgroundColor {
            get => buttonBackgroundColor;
            set {
                if (buttonBackgroundColor == value)
                    return;
                buttonBackgroundColor = value;
                if (okButton == null || cancelButton == null)
                    return;
                UpdateButtonBackground();
            }
        }
        public Color ButtonTextColor {
            get => buttonTextColor;
            set {
                if (buttonTextColor == value)
                    return;
                buttonTextColor = value;
                if (okButton == null || cancelButton == null)
                    return;
                UpdateButtonTextColor();
            }
        }
        public Color ButtonPressedBackgroundColor {
            get => buttonPressedBackgroundColor;
            set {
                if (buttonPressedBackgroundColor == value)
                    return;
                buttonPressedBackgroundColor = value;
                if (okButton == null || cancelButton == null)
                    return;
                UpdateButtonPressedBackgroundColor();
            }
        }
        /// <summary>
        /// Not cached: reads and writes go straight to the popup's state.
        /// </summary>
        public bool IsOpen {
            get => popup.IsOpen;
            set => popup.IsOpen = value;
        }
        public TPicker Picker { get; }
        internal View Popup => popup;
        public event System.ComponentModel.CancelEventHandler Opening;
        public event EventHandler Opened;
        public event System.ComponentModel.CancelEventHandler Closing;
        public event EventHandler Closed;
        public event EventHandler OkClicked;
        public event EventHandler CancelClicked;
        /// <summary>
        /// Builds a new two-row grid on each call: the picker fills the star row and the footer
        /// sits in the auto-sized row.
        /// </summary>
        public void UpdateFooterContent(DateEdit owner) {
            var rowDefinitions = new RowDefinitionCollection {
                new RowDefinition() { Height = GridLength.Star },
                new RowDefinition() { Height = GridLength.Auto },
            };
            mainLayout = new Grid { RowDefinitions = rowDefinitions };
            mainLayout.BackgroundColor = backgroundColor;
            mainLayout.Children.Add(Picker);
            if (owner.PickerButtonAreaTemplate == null) {
                // Vertical padding is 12 on phones and 24 on other device kinds; horizontal
                // padding is 6 on all.
                var padding = DeviceInfo.Idiom == DeviceIdiom.Phone ? new Thickness(6, 12, 6, 12) : new Thickness(6, 24, 6, 24);
                okButton = new SimpleButton { VerticalOptions = LayoutOptions.End, FontAttributes = FontAttributes.Bold };
                okButton.BackgroundColor = buttonBackgroundColor;
                okButton.PressedBackgroundColor = buttonPressedBackgroundColor;
                okButton.TextColor = buttonTextColor;
                okButton.Padding = padding;
                // OK gets 24 on both sides and 16 above and below; Cancel gets no side margin, so
                // its right edge sits against OK's left margin.
                okButton.Margin = new Thickness(24, 16);
                cancelButton = new SimpleButton { VerticalOptions = LayoutOptions.End, FontAttributes = FontAttributes.Bold };
                cancelButton.BackgroundColor = buttonBackgroundColor;
                cancelButton.PressedBackgroundColor = buttonPressedBackgroundColor;
                cancelButton.TextColor = buttonTextColor;
                cancelButton.Padding = padding;
                cancelButton.Margin = new Thickness(0, 16);
                // Cancel is added before OK, and the row is aligned to the end, so OK is the
                // rightmost button.
                buttonsLayout = new HorizontalStackLayout { HorizontalOptions = LayoutOptions.End };
                buttonsLayout.Children.Add(cancelButton);
                buttonsLayout.Children.Add(okButton);
                Grid.SetRow(buttonsLayout, 1);
                mainLayout.Children.Add(buttonsLayout);
                okButton.Text = EditorLocalizer.GetString(EditorStringId.DateEdit_Picker_OK);
                cancelButton.Text = EditorLocalizer.GetString(EditorStringId.DateEdit_Picker_CANCEL);
                okButton.Command = okCommand;
                cancelButton.Command = cancelCommand;
            }
            else {
                // Cleared so the button color setters stop writing to buttons that are no longer
                // shown.
                okButton = null;
                cancelButton = null;
                buttonsLayout = null;
                var template = owner.PickerButtonAreaTemplate.CreateContent();
                // The view model carries the shared OK and Cancel commands plus the owner, for the
                // template's bindings to use.
                var context = new DateEditPickerButtonAreaViewModel(okCommand, cancelCommand, owner);
                // If the template content isn't a VisualElement, the method returns before
                // popup.Content is assigned, so the popup keeps whatever content it had before.
                if (template is not VisualElement panel)
                    return;
                Grid.SetRow(panel, 1);
                mainLayout.Children.Add(panel);
                // Setting the context on the panel itself gives it the view model instead of the
                // grid's inherited context.
                panel.BindingContext = context;
            }
            // Runs last, so the popup switches to a fully built layout in one step.
            popup.Content = mainLayout;
        }
        /// <summary>
        /// The popup, not this dialog, is passed as the sender. The same args object is passed on,
        /// so a Cancel value set by a handler stays on the object the popup raised the event with.
        /// </summary>
        void OnOpening(object sender, System.ComponentModel.CancelEventArgs e) => Opening?.Invoke(sender, e);
        void OnOpened(object sender, EventArgs e) => Opened?.Invoke(sender, e);
        void OnClosing(object sender, System.ComponentModel.CancelEventArgs e) => Closing?.Invoke(sender, e);
        void OnClosed(object sender, EventArgs e) => Closed?.Invoke(sender, e);
        /// <summary>
        /// Runs only once mainLayout exists; the popup gets the color too, which
        /// UpdateFooterContent alone does not set.
        /// </summary>
        void UpdateBackgroundColor() {
            mainLayout.BackgroundColor = BackgroundColor;
            Popup.BackgroundColor = BackgroundColor;
        }
        void UpdateButtonBackground() {
            okButton.BackgroundColor = ButtonBackgroundColor;
            cancelButton.BackgroundColor = ButtonBackgroundColor;
        }
        /// <summary>
        /// Pressed text color is set to the same value, so the text does not change color while a
        /// button is pressed.
        /// </summary>
        void UpdateButtonTextColor() {
            okButton.TextColor = ButtonTextColor;
            cancelButton.TextColor = ButtonTextColor;
            okButton.PressedTextColor = ButtonTextColor;
            cancelButton.PressedTextColor = ButtonTextColor;
        }
        void UpdateButtonPressedBackgroundColor() {
            okButton.PressedBackgroundColor = ButtonPressedBackgroundColor;
            cancelButton.PressedBackgroundColor = ButtonPressedBackgroundColor;
        }
        void UpdateHorizontalAlignment() {
            popup.HorizontalAlignment = HorizontalAlignment;
        }
        void UpdateVerticalAlignment() {
            popup.VerticalAlignment = VerticalAlignment;
        }
        void UpdateMargin() {
            popup.Margin = Margin;
        }
        void UpdateScrimColor() {
            popup.ScrimColor = ScrimColor;
        }
        void UpdateAllowScrim() {
            popup.AllowScrim = AllowScrim;
        }
        void UpdateAnimationDuration() {
            popup.AnimationDuration = AnimationDuration;
        }
    }
}
