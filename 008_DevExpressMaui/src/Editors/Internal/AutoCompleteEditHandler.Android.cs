/*
 * Connects an auto-complete editor element to a native Android auto-complete view, in both
 * directions. Element property changes arrive through UpdateValue or UpdateAll and are pushed into
 * the native control. Native events (filter text, drop-down state, item selection, query
 * submission) are written back into the element with SetValueFromRenderer or raised as element
 * events. Text writes in each direction go through the element's shared PropertyLocker, so that
 * one side's write is not replayed by the other. ConnectHandler subscribes to the native, element
 * and item-collection events, and DisconnectHandler removes the same subscriptions.
 */
using DevExpress.Android.Editors;
using System.Collections.Specialized;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Android;
using Android.Content;
using Android.Views.InputMethods;
using Java.Lang;
using DevExpress.Maui.Core.Android.Internal;
using Android.Graphics;

namespace DevExpress.Maui.Editors.Internal {
    public abstract class AutoCompleteEditBaseHandler<TVirtualView> : ItemsEditBaseHandler<TVirtualView, global::DevExpress.Android.Editors.AutoCompleteEdit> where TVirtualView : AutoCompleteEditBase {

        /// <summary>
        /// The element itself, seen through its controller interface; renderer-side property writes
        /// and the TextChanged and QuerySubmitted notifications go through it.
        /// </summary>
        internal override IAutoCompleteEditController Controller => Element;
        /// <summary>
        /// One lock shared with the element, used by both the text push in UpdateText and the text
        /// pull in OnControlTextChanged.
        /// </summary>
        protected Locker Locker => Element.PropertyLocker;

        protected override global::DevExpress.Android.Editors.AutoCompleteEdit CreateNativeView() {
            return new global::DevExpress.Android.Editors.AutoCompleteEdit(Context);
        }

        protected override void ConnectHandler(global::DevExpress.Android.Editors.AutoCompleteEdit nativeView) {
            base.ConnectHandler(nativeView);
            Control.FilterTextChanged += OnControlTextChanged;
            Control.DropDownStateChanged += OnControlDropDownStateChanged;
            Control.ItemSelected += OnControlItemSelected;
            Control.QuerySubmitted += OnControlQuerySubmitted;
            Element.CollectionWrapper.CollectionChanged += OnCollectionChanged;
            Element.TextChanged += OnTextChanged;
        }

        protected override void DisconnectHandler(global::DevExpress.Android.Editors.AutoCompleteEdit nativeView) {
            base.DisconnectHandler(nativeView);
            Control.FilterTextChanged -= OnControlTextChanged;
            Control.ItemSelected -= OnControlItemSelected;
            Control.QuerySubmitted -= OnControlQuerySubmitted;
            Control.DropDownStateChanged -= OnControlDropDownStateChanged;
            Element.CollectionWrapper.CollectionChanged -= OnCollectionChanged;
            Element.TextChanged -= OnTextChanged;
        }

        public override void UpdateValue(string property) {
            switch (property) {
                case nameof(AutoCompleteEditBase.DropDownBackgroundColor):
                    UpdateDropDownBackgroundColor();
                    break;
                // A Text change also re-applies IsDropDownOpen after the native text is replaced,
                // so the native drop-down matches the element's flag again.
                case nameof(AutoCompleteEditBase.Text):
                    UpdateText();
                    UpdateIsDropDownOpen();
                    break;
                case nameof(AutoCompleteEditBase.NoResultsFoundText):
                    UpdateNoResultsFoundText();
                    break;
                case nameof(AutoCompleteEditBase.IsLoadingInProgress):
                    UpdateIsLoadingInProcess();
                    break;
                case nameof(AutoCompleteEditBase.WaitIndicatorColor):
                    UpdateWaitIndicatorColor();
                    break;
                case nameof(AutoCompleteEditBase.IsDropDownOpen):
                    UpdateIsDropDownOpen();
                    break;
                case nameof(AutoCompleteEditBase.LoadingProgressMode):
                    UpdateLoadingProgressMode();
                    break;
                // All three font properties lead to one rebuild, because the typeface is built
                // from family, attributes and size together.
                case nameof(AutoCompleteEditBase.DropDownItemFontSize):
                case nameof(AutoCompleteEditBase.DropDownItemFontAttributes):
                case nameof(AutoCompleteEditBase.DropDownItemFontFamily):
                    UpdateDropDownItemFont();
                    break;
                case nameof(AutoCompleteEditBase.DropDownItemPadding):
                    UpdateDropDownItemPadding();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }

        /// <summary>
        /// Pushes every handled property after the base handler's own pass; Text is set before
        /// IsDropDownOpen, as in the Text case of UpdateValue.
        /// </summary>
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateText();
            UpdateNoResultsFoundText();
            UpdateAppearance();
            UpdateDropDownBackgroundColor();
            UpdateIsLoadingInProcess();
            UpdateIsDropDownOpen();
            UpdateLoadingProgressMode();
            UpdateWaitIndicatorColor();
        }


        protected virtual void UpdateAppearance() {
            UpdateDropDownItemFont();
            UpdateDropDownItemPadding();
        }

        /// <summary>
        /// An element-side text change only refreshes the clear icon; the text itself is pushed
        /// through UpdateValue.
        /// </summary>
        void OnTextChanged(object? sender, AutoCompleteEditTextChangedEventArgs e) {
            UpdateClearIconVisibility();
        }

        /// <summary>
        /// Runs on every native filter-text change: it refreshes the display text, copies Text and
        /// DisplayText into the element under the lock, maps the native reason, and then raises the
        /// element's TextChanged. For example, typing "a" gives UserInput and sets SelectedItem to
        /// null, while text filled in by picking an item keeps the selection.
        /// </summary>
        void OnControlTextChanged(object sender, global::DevExpress.Android.Editors.AutoCompleteEdit.TextChangedEventArgs e) {
            SetDisplayTextFromNative();
            Locker.DoLockedActionIfNotLocked(() => {
                MauiReflection.IElementController.SetValueFromRenderer(Controller, AutoCompleteEditBase.TextProperty, Control.Text);
                MauiReflection.IElementController.SetValueFromRenderer(Controller, EditBase.DisplayTextPropertyKey, Control.DisplayText);
            });
            // Used as the fallback if the native reason matches none of the three checked values.
            AutoCompleteEditTextChangeReason reason = AutoCompleteEditTextChangeReason.UserInput;
            if (e.Reason == DXAutoCompleteTextChangeReason.UserInput) {
                reason = AutoCompleteEditTextChangeReason.UserInput;
                MauiReflection.IElementController.SetValueFromRenderer(Controller, AutoCompleteEdit.SelectedItemProperty, null);
            } else if (e.Reason == DXAutoCompleteTextChangeReason.ItemSelected) {
                reason = AutoCompleteEditTextChangeReason.ItemSelected;
            } else if (e.Reason == DXAutoCompleteTextChangeReason.ProgrammaticChange) {
                reason = AutoCompleteEditTextChangeReason.ProgrammaticChange;
                MauiReflection.IElementController.SetValueFromRenderer(Controller, AutoCompleteEdit.SelectedItemProperty, null);
            }
            Controller.SendTextChanged(reason);
        }

        void OnControlDropDownStateChanged(object sender, DropDownStateChangedEventArgs e) {
            // Unlike the text path, the drop-down state is always written, with the lock held
            // during the write.
            Locker.DoLockedAction(() => {
                MauiReflection.IElementController.SetValueFromRenderer(Controller, ItemsEditBase.IsDropDownOpenProperty, e.IsDropDownOpened);
            });
        }

        void OnControlItemSelected(object sender, global::DevExpress.Android.Editors.AutoCompleteEdit.ItemSelectedEventArgs e) {
            // Unless KeepFocusOnItemSelection is set, picking an item removes focus from the inner
            // editor and hides the soft keyboard. The keyboard step is skipped if the service is
            // not an InputMethodManager.
            if (!Element.KeepFocusOnItemSelection) {
                Control.InternalEditor.ClearFocus();
                (Context.GetSystemService(Context.InputMethodService) as InputMethodManager)?.HideSoftInputFromWindow(Control.WindowToken, HideSoftInputFlags.None);
            }
        }

        void OnControlQuerySubmitted(object sender, global::DevExpress.Android.Editors.AutoCompleteEdit.QuerySubmittedEventArgs e) {
            // A null or empty query is dropped, so submitting blank text raises nothing on the
            // element.
            if (e.QueryText == null || string.IsNullOrEmpty(e.QueryText.ToString())) return;
            Controller.SendQuerySubmited();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // In automatic loading mode, any change to the item collection is taken as the end of
            // loading and turns the native indicator off.
            if (Control.ManageLoadingAutomatically)
                Control.LoadingInProcess = false;
        }

        void UpdateText() {
            Locker.DoLockedActionIfNotLocked(() => {
                Control.Text = Element.Text;
            });
        }

        void UpdateNoResultsFoundText() {
            Control.NoResultsFoundText = Element.NoResultsFoundText;
        }

        void UpdateIsLoadingInProcess() {
            ThreadUtils.RunSafe(() => Control.LoadingInProcess = Element.IsLoadingInProgress);
        }

        void UpdateIsDropDownOpen() {
            // A true flag opens the native drop-down and a false flag dismisses it.
            if (Element.IsDropDownOpen)
                Control.ShowDropDown();
            else
                Control.DismissDropDown(false);
        }
        void UpdateWaitIndicatorColor() {
            // The MAUI color is converted to an Android color, then cast to the int form the
            // native property takes.
            Control.WaitIndicatorColor = (int)Element.ActualAppearance.WaitIndicatorColor.ToAndroidColor();
        }

        void UpdateLoadingProgressMode() {
            // Only Auto hands loading state to the native control; any other mode leaves it to
            // IsLoadingInProgress through UpdateIsLoadingInProcess.
            Control.ManageLoadingAutomatically = Element.LoadingProgressMode == LoadingProgressMode.Auto;
        }

        void UpdateDropDownBackgroundColor() {
            Control.DropDownBackgroundColor = (int)Element.ActualAppearance.DropDownBackgroundColor.ToAndroidColor();
        }

        void UpdateDropDownItemFont() {
            // The drop-down item font settings are applied to the "no results" text. If the result
            // equals Font.Default, the native size and typeface overrides are cleared. Otherwise
            // the typeface is set and the size is applied in scaled pixels.
            var typeFace = FontBuilder.CreateFont(Element.DropDownItemFontAttributes, Element.DropDownItemFontFamily, Element.ActualAppearance.DropDownItemFontSize);
            if (typeFace == Microsoft.Maui.Font.Default) {
                Control.NoResultsFoundTextSize = null;
                Control.NoResultsFoundTextTypeface = null;
            } else {
                var appTypeFace = typeFace.ConvertToTypeface(Element);
                Control.NoResultsFoundTextTypeface = appTypeFace;
                var size = typeFace.GetSize();
                Control.SetNoResultsFoundTextSize(global::Android.Util.ComplexUnitType.Sp, size);
            }
        }

        void UpdateDropDownItemPadding() {
            // Padding is applied in density-independent pixels only when it has been set
            // explicitly; otherwise the native padding is reset.
            if (Controller.IsDropDownItemPaddingSet()) {
                var thickness = Element.DropDownItemPadding;
                Control.SetNoResultsFoundTextPaddingRelative(global::Android.Util.ComplexUnitType.Dip, (float)thickness.Left, (float)thickness.Top, (float)thickness.Right, (float)thickness.Bottom);
            } else {
                Control.ResetNoResultsFoundTextPadding();
            }
        }
    }
}
