/*
 * Binds a MAUI CheckEdit element to the native DevExpress Android CheckEdit view. On connect,
 * UpdateAll runs AssignProperties, which pushes every setting between BeginInit and EndInit. Later
 * property changes arrive through UpdateValue, which maps each property name to one Assign method.
 * Check-box images are converted asynchronously: each request cancels the previous one through the
 * shared cancellation source, and the result is applied on the element's dispatcher. The locker
 * field is used by AssignValue and is also handed to the native action listener created in
 * ConnectHandler.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using DevExpress.Android.Editors;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using AView = Android.Views.View;

namespace DevExpress.Maui.Editors.Internal {
    public class CheckEditHandler : DXViewHandler<CheckEdit, DevExpress.Android.Editors.CheckEdit> {
        /// <summary>
        /// Native label typeface and size, captured the first time a non-default font is applied so
        /// that switching back to the default font can restore them; a size of 0 means nothing has
        /// been captured yet.
        /// </summary>
        Typeface defaultLabelTypeface;
        float defaultLabelTextSize;
        /// <summary>
        /// Source for the drawable load in flight; it is replaced on every AssignCheckBoxDrawable
        /// call and cleared by CancelDrawableUpdate.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// The same instance is handed to CheckEditListenerImplementation in ConnectHandler, so
        /// AssignValue and the native listener go through one guard.
        /// </summary>
        Locker locker = new Locker();


        /// <summary>
        /// Resolved appearance values: colors, indent, padding and label font family and size are
        /// read from here rather than from the element's own properties.
        /// </summary>
        CheckEditActualAppearance ActualAppearance => Element.ActualAppearance;

        protected void AssignProperties() {
            var view = Element;
            var nativeView = Control;
            // Changes made between BeginInit and EndInit are grouped into one native
            // initialization pass.
            nativeView.BeginInit();
            AssignValue();
            AssignLabelText();
            AssignIsIntermediateValueUserInputted();
            AssignCheckBoxPositionSettings();
            AssignLabelPositionSettings();
            AssignCheckBoxIndent();
            // Images are loaded only when at least one is explicitly set; with all three unset,
            // UpdateCheckboxDrawableAsync would assign a null drawable to the native view.
            if(view.IsSet(CheckEdit.CheckedCheckBoxImageProperty) || view.IsSet(CheckEdit.UncheckedCheckBoxImageProperty) || view.IsSet(CheckEdit.IndeterminateCheckBoxImageProperty)) {
                AssignCheckBoxDrawable();
            }
            AssignCheckBoxColor();
            AssignCheckedCheckBoxColor();
            AssignDisabledCheckBoxColor();
            AssignDisabledCheckedCheckBoxColor();
            AssignLabelColor();
            AssignDisabledLabelColor();
            AssignLabelFontSettings();
            // Decorations and padding are pushed only when set, so otherwise the native view keeps
            // its own values.
            if(Element.IsSet(CheckEdit.LabelTextDecorationsProperty)) {
                AssignLabelTextDecorations();
            }
            if(Element.IsSet(CheckEdit.PaddingProperty)) {
                AssignPadding();
            }
            nativeView.EndInit();
        }

        void OnIconPropertyChanged(object sender, CheckEditIconPropertyChangedEventArgs e) => AssignCheckBoxDrawable();


        /// <summary>
        /// IsChecked is nullable, and null maps to the indeterminate native value (see
        /// ToCheckEditValue).
        /// </summary>
        void AssignValue() =>
            locker.DoLockedActionIfNotLocked(() => Control.SetValue(Element.IsChecked.ToCheckEditValue(), false));

        void AssignLabelText() {
            Control.Label = Element.Label;
            // Label text can change the measured size, so the element is notified. The same call
            // follows every size-affecting Assign method, while the color and decoration methods
            // skip it.
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void AssignIsIntermediateValueUserInputted() =>
            Control.IntermediateValueUserInputted = Element.AllowIndeterminateInput;


        void AssignCheckBoxPositionSettings() {
            var view = Element;
            var checkBoxPosition = view.CheckBoxPosition;
            Control.CheckboxPosition = checkBoxPosition.ToNative();
            Control.CheckboxGravity = ValueConverters.GetCheckboxGravity(checkBoxPosition, view.CheckBoxAlignment);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void AssignLabelPositionSettings() {
            var view = Element;
            Control.LabelGravity = ValueConverters.GetGravity(view.LabelHorizontalAlignment, view.LabelVerticalAlignment);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void AssignCheckBoxIndent() {
            // The indent is passed in dips, so the native view scales it by screen density.
            var indentValue = Element.ActualAppearance.CheckBoxIntent;
            Control.SetCheckboxIndent(ComplexUnitType.Dip, (float)indentValue);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void AssignCheckBoxDrawable() {
            // Cancel first so that a slower earlier load can't overwrite the result of this one;
            // only the newest token stays uncanceled.
            CancelDrawableUpdate();
            cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = cancellationTokenSource.Token;
            // The load is started through Task.Factory.StartNew and not awaited; completion and
            // cancellation are handled inside UpdateCheckboxDrawableAsync.
            Task.Factory.StartNew(async () => await UpdateCheckboxDrawableAsync(cancellationToken))
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Colors come from the resolved appearance and are converted to Android int colors; none
        /// of these setters notify a size change.
        /// </summary>
        void AssignCheckBoxColor() => Control.CheckBoxColor = (int)ActualAppearance.CheckBoxColor.ToAndroidIconColorDX();

        void AssignCheckedCheckBoxColor() => Control.CheckedCheckBoxColor = (int)ActualAppearance.CheckedCheckBoxColor.ToAndroidIconColorDX();

        void AssignDisabledCheckBoxColor() => Control.DisabledCheckBoxColor = (int)ActualAppearance.DisabledCheckBoxColor.ToAndroidIconColorDX();

        void AssignDisabledCheckedCheckBoxColor() => Control.DisabledCheckedCheckBoxColor = (int)ActualAppearance.DisabledCheckedCheckBoxColor.ToAndroidIconColorDX();

        void AssignLabelColor() => Control.LabelTextColor = (int)ActualAppearance.LabelColor.ToAndroidIconColorDX();

        void AssignDisabledLabelColor() => Control.DisabledLabelTextColor = (int)ActualAppearance.DisabledLabelColor.ToAndroidIconColorDX();

        void AssignLabelFontSettings() {
            var view = Element;
            var font = FontBuilder.CreateFont(view.LabelFontAttributes, view.ActualAppearance.LabelFontFamily, view.ActualAppearance.LabelFontSize);
            // A defaultLabelTextSize of 0 means the native defaults were never captured, and a
            // default font in that state leaves the native label untouched. For example, a first
            // call with the default font returns here; a later LabelFontSize of 20 captures the
            // native typeface and size, then sets 20 sp; switching back to the default font
            // restores the captured pair.
            if(font == Microsoft.Maui.Font.Default && defaultLabelTextSize == 0f)
                return;
            if(defaultLabelTextSize == 0f) {
                defaultLabelTypeface = Control.LabelTypeface;
                defaultLabelTextSize = Control.LabelTextSize;
            }
            if(font == Microsoft.Maui.Font.Default) {
                Control.LabelTypeface = defaultLabelTypeface;
                Control.LabelTextSize = defaultLabelTextSize;
            }
            else {
                Control.LabelTypeface = font.ConvertToTypeface(Element);
                // The size is applied in sp units, so it follows the system font scale.
                Control.SetLabelTextSize(ComplexUnitType.Sp, font.GetSize());
            }
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void AssignLabelTextDecorations() {
            var textDecorations = Element.LabelTextDecorations;
            // Each flag is set or cleared on its own, and other paint flags are kept. For example,
            // Underline alone clears StrikeThruText and sets UnderlineText.
            if((textDecorations & TextDecorations.Strikethrough) == 0) {
                Control.LabelPaintFlags &= ~PaintFlags.StrikeThruText;
            }
            else {
                Control.LabelPaintFlags |= PaintFlags.StrikeThruText;
            }
            if((textDecorations & TextDecorations.Underline) == 0) {
                Control.LabelPaintFlags &= ~PaintFlags.UnderlineText;
            }
            else {
                Control.LabelPaintFlags |= PaintFlags.UnderlineText;
            }
        }

        void AssignPadding() {
            var padding = ActualAppearance.Padding;
            // Padding is given in dips. ApplyDimension multiplies it by display density, and the
            // int cast truncates: Left 7.25 at density 2.0 gives 14.5, stored as 14 px.
            var metrics = Control.Context.Resources.DisplayMetrics;
            Control.SetPadding((int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)padding.Left, metrics),
                (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)padding.Top, metrics),
                (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)padding.Right, metrics),
                (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)padding.Bottom, metrics));
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// Returns at once when nothing is pending, so it can be called repeatedly, as
        /// AssignCheckBoxDrawable and DisconnectHandler do.
        /// </summary>
        protected void CancelDrawableUpdate() {
            if(cancellationTokenSource == null)
                return;

            cancellationTokenSource.Cancel();
            cancellationTokenSource.Dispose();
            cancellationTokenSource = null;
        }

        /// <summary>
        /// Builds a state-list drawable from the element's three images, falling back to the native
        /// default drawable for each one that is null. With all three null, the result stays null.
        /// The images are converted one after another.
        /// </summary>
        async Task UpdateCheckboxDrawableAsync(CancellationToken token) {
            var view = Element;
            var checkedImage = view.CheckedCheckBoxImage;
            var uncheckedImage = view.UncheckedCheckBoxImage;
            var indeterminateImage = view.IndeterminateCheckBoxImage;

            Drawable checkboxDrawable = null;

            if(checkedImage != null || uncheckedImage != null || indeterminateImage != null) {
                var stateListDrawable = new StateListDrawable();

                var indeterminateDrawable = indeterminateImage != null ? await ImageConverter.ToPlatformImageAsync(indeterminateImage) : DevExpress.Android.Editors.CheckEdit.GetDefaultIndeterminateCheckboxDrawable(Context);
                var checkedDrawable = checkedImage != null ? await ImageConverter.ToPlatformImageAsync(checkedImage) : DevExpress.Android.Editors.CheckEdit.GetDefaultCheckedCheckboxDrawable(Context);
                var uncheckedDrawable = uncheckedImage != null ? await ImageConverter.ToPlatformImageAsync(uncheckedImage) : DevExpress.Android.Editors.CheckEdit.GetDefaultUncheckedCheckboxDrawable(Context);

                // StateListDrawable uses the first entry whose state set matches the view's state,
                // so indeterminate and checked are added ahead of the default entry.
                stateListDrawable.AddState(DevExpress.Android.Editors.Constants.IndeterminateState.ToArray(), indeterminateDrawable);
                stateListDrawable.AddState(DevExpress.Android.Editors.Constants.CheckedState.ToArray(), checkedDrawable);
                stateListDrawable.AddState(DevExpress.Android.Editors.Constants.DefaultState.ToArray(), uncheckedDrawable);
                checkboxDrawable = stateListDrawable;
            }

            // Skip applying the result if a newer request or a disconnect canceled this load while
            // the images were converting.
            if(token.IsCancellationRequested)
                return;

            // Native view changes go through the element's dispatcher. The token is checked again
            // because cancellation can happen while the action waits in the queue.
            view.Dispatcher.Dispatch(() => {
                if(token.IsCancellationRequested)
                    return;
                Control.CheckboxDrawable = checkboxDrawable;
                MauiReflection.VisualElement.PlatformSizeChanged(Element);
            });
        }

        protected override void Setup() {
            base.Setup();
            // Reset so that font defaults are captured from the newly created native view.
            defaultLabelTextSize = 0f;
            // Clipping is turned off, so content can draw past the padding and child bounds.
            Control.SetClipToPadding(false);
            Control.SetClipChildren(false);
        }

        protected override DevExpress.Android.Editors.CheckEdit CreateNativeView() => new DevExpress.Android.Editors.CheckEdit(Context);

        protected override void ConnectHandler(DevExpress.Android.Editors.CheckEdit nativeView) {
            base.ConnectHandler(nativeView);
            // The listener receives the element and the shared locker, and it is attached before
            // UpdateAll pushes the initial values.
            Control.OnActionListener = new CheckEditListenerImplementation(Element, locker);
            // Icon changes raised by the element rebuild the check-box drawable.
            Element.IconPropertyChanged += OnIconPropertyChanged;
            UpdateAll();
        }

        protected override void DisconnectHandler(DevExpress.Android.Editors.CheckEdit nativeView) {
            base.DisconnectHandler(nativeView);
            // Cancel any pending image load so that its dispatched action does not write to the
            // disconnected view.
            CancelDrawableUpdate();
            Control.OnActionListener = null;
            Element.IconPropertyChanged -= OnIconPropertyChanged;
        }
        /// <summary>
        /// Maps a changed property name to its Assign method. Several names share one method when
        /// they feed one native setting, and unknown names go to the base handler.
        /// </summary>
        public override void UpdateValue(string property) {
            switch(property) {
                case "IsChecked":
                AssignValue();
                break;
                case "Label":
                AssignLabelText();
                break;
                case "AllowIndeterminateInput":
                AssignIsIntermediateValueUserInputted();
                break;
                case "CheckBoxPosition":
                case "CheckBoxAlignment":
                AssignCheckBoxPositionSettings();
                break;
                case "LabelHorizontalAlignment":
                case "LabelVerticalAlignment":
                AssignLabelPositionSettings();
                break;
                case "CheckBoxIndent":
                AssignCheckBoxIndent();
                break;
                case "UncheckedCheckBoxImage":
                case "CheckedCheckBoxImage":
                case "IndeterminateCheckBoxImage":
                AssignCheckBoxDrawable();
                break;
                case "CheckBoxColor":
                AssignCheckBoxColor();
                break;
                case "CheckedCheckBoxColor":
                AssignCheckedCheckBoxColor();
                break;
                case "DisabledCheckBoxColor":
                AssignDisabledCheckBoxColor();
                break;
                case "DisabledCheckedCheckBoxColor":
                AssignDisabledCheckedCheckBoxColor();
                break;
                case "LabelColor":
                AssignLabelColor();
                break;
                case "DisabledLabelColor":
                AssignDisabledLabelColor();
                break;
                case "LabelFontSize":
                case "LabelFontAttributes":
                case "LabelFontFamily":
                AssignLabelFontSettings();
                break;
                case "LabelTextDecorations":
                AssignLabelTextDecorations();
                break;
                case "Padding":
                AssignPadding();
                break;
                default:
                base.UpdateValue(property);
                break;
            }
        }
        protected override void UpdateAll() => AssignProperties();
    }
}
