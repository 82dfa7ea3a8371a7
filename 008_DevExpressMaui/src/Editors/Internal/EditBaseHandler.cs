/*
 * Connects a MAUI EditBase element to a native Android DevExpress editor and keeps the two in
 * step. ConnectHandler attaches native listeners and controller events, then pushes every property
 * once through UpdateAll between SuspendRender and ResumeRender. Later changes arrive by property
 * name in UpdateValue, which hands each one to a small Update method that copies a value from the
 * element or its ActualAppearance onto Control. Icons load asynchronously, and their visibility is
 * applied only once the drawable is assigned. Native focus, gesture and IME action callbacks come
 * back through nested Java listener classes, which raise element events or set read-only element
 * properties; DisconnectHandler undoes the wiring.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using DevExpress.Android.Editors;
using DevExpress.Android.Editors.Layout;
using DevExpress.Maui.Controls.Android.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Android.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;


namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// Generic base for the editor handlers: TVirtualView is the MAUI editor and TNativeView the
    /// native editor it drives, so Element and Control have these types. Derived handlers can
    /// override UpdateValue and UpdateAll, the default IME action through DefaultImeOptions, and
    /// the Cell soft-input behaviour through RequiresInputModeChange.
    /// </summary>
    public abstract class EditBaseHandler<TVirtualView, TNativeView> : DXViewHandler<TVirtualView, TNativeView> where TVirtualView : EditBase where TNativeView : DevExpress.Android.Editors.EditBase {
        /// <summary>
        /// Mapper chained to DXViewMapper that sends both the BackgroundColor and the Background
        /// keys to MapBackgroundColor.
        /// </summary>
        static readonly PropertyMapper<EditBase, EditBaseHandler<TVirtualView, TNativeView>> EditBaseMapper = new PropertyMapper<EditBase, EditBaseHandler<TVirtualView, TNativeView>>(DXViewMapper) {
            ["BackgroundColor"] = MapBackgroundColor,
            ["Background"] = MapBackgroundColor
        };

        /// <summary>
        /// Has an empty body, so neither mapped key changes anything on this path. The box fill is
        /// set from ActualAppearance.BackgroundColor by UpdateBoxBackgroundColor, which
        /// UpdateValue("BackgroundColor") and UpdateAll call.
        /// </summary>
        static void MapBackgroundColor(EditBaseHandler<TVirtualView, TNativeView> arg1, EditBase arg2) {
        }

        /// <summary>
        /// Built once in Setup around the controller's send methods. The Update...ClickListener
        /// methods attach or detach these same instances and never create new ones.
        /// </summary>
        IconClickedListener startIconClickedListener;
        IconClickedListener endIconClickedListener;
        IconClickedListener errorIconClickedListener;
        IconClickedListener clearIconClickedListener;
        /// <summary>
        /// Created in ConnectHandler and given only weak references to the element and the context;
        /// disposed in DisconnectHandler.
        /// </summary>
        BoxModeChangedListener boxModeChangedListener;
        /// <summary>
        /// Window soft input mode saved when an editor inside a Cell gains focus, and written back
        /// when it loses focus.
        /// </summary>
        SoftInput startingInputMode;
        /// <summary>
        /// The default* size and typeface fields cache the native editor's own values the first
        /// time a custom font is applied. A size of 0 means nothing has been captured yet, and
        /// ConnectHandler resets the sizes to 0 so that a new native view is sampled again.
        /// </summary>
        float defaultFontTextSize;
        global::Android.Graphics.Typeface defaultTextTypeface;
        float defaultLabelFontTextSize;
        float defaultBottomFontTextSize;
        global::Android.Graphics.Typeface defaultBottomTextTypeface;
        /// <summary>
        /// True from just after the base ConnectHandler call until the end of this class's
        /// ConnectHandler, a span that includes the initial UpdateAll.
        /// </summary>
        protected bool isHandlerConnecting = false;

        /// <summary>
        /// Receives icon click forwarding, focus state, display text and Completed. It is Element
        /// by default and virtual, so a derived handler can return another controller.
        /// </summary>
        internal virtual IEditController Controller => Element;
        protected EditBaseActualAppearance ActualAppearance => Element.ActualAppearance;

        /// <summary>
        /// The four icon listeners created here are the instances that UpdateAll and
        /// IconClickedHandlerChanged attach, so they must exist before those run. Turning clipping
        /// off lets the native editor's children draw outside its bounds and padding area.
        /// </summary>
        protected override void Setup() {
            base.Setup();
            Control.SetClipChildren(false);
            Control.SetClipToPadding(false);
            startIconClickedListener = new IconClickedListener(Controller.SendStartIconClicked);
            endIconClickedListener = new IconClickedListener(Controller.SendEndIconClicked);
            errorIconClickedListener = new IconClickedListener(Controller.SendErrorIconClicked);
            clearIconClickedListener = new IconClickedListener(Controller.SendClearIconClicked);
        }
        /// <summary>
        /// Order matters here. Native listeners go on first and the cached font defaults are
        /// cleared. UpdateAll then runs between SuspendRender and ResumeRender so that its many
        /// setters are applied as one batch. IconPropertyChanged is subscribed only after
        /// UpdateAll, which already starts loading every icon. Finally the native display text is
        /// copied back to the element.
        /// </summary>
        protected override void ConnectHandler(TNativeView nativeView) {
            base.ConnectHandler(nativeView);
            // Reset to false at the end of this method.
            isHandlerConnecting = true;
            Control.OnEditActionListener = new OnEditActionListener(this);
            Control.ContainsFocusChangeListener = new OnFocusChangeListener(this);
            Control.EditorGestureListener = new EditorGestureListener(this);
            
            // Zero marks "not captured", so the next non-default font samples the defaults again
            // from this native view.
            defaultFontTextSize = 0;
            defaultBottomFontTextSize = 0;
            defaultLabelFontTextSize = 0;

            Controller.IconClickedHandlerChanged += IconClickedHandlerChanged;
            // Because only weak references are passed, this native listener does not by itself
            // keep the element or the context alive.
            boxModeChangedListener = new BoxModeChangedListener(new WeakReference<EditBase>(Element), new WeakReference<global::Android.Content.Context>(Control.Context));
            Control.SetOnBoxMarginChangedListener(boxModeChangedListener);

            // Batches the full property push from UpdateAll into one render pass.
            Control.SuspendRender();
            UpdateAll();
            Control.ResumeRender();

            // Subscribed after UpdateAll, so later icon source changes reload only the icon that
            // changed.
            Controller.IconPropertyChanged += OnIconPropertyChanged;
            SetDisplayTextFromNative();
            // Gives the element a layout wrapper over this native view; DisconnectHandler sets it
            // back to null.
            Element.EditorLayoutWrapper = new Android.Internal.NativeEditorLayoutWrapper(nativeView);
            isHandlerConnecting = false;
        }
        /// <summary>
        /// Reverses ConnectHandler. It clears the layout wrapper, unsubscribes from both controller
        /// events, sets the three native listeners to null, and disposes the icon listeners created
        /// in Setup and the box mode listener created in ConnectHandler.
        /// </summary>
        protected override void DisconnectHandler(TNativeView nativeView) {
            base.DisconnectHandler(nativeView);
            Element.EditorLayoutWrapper = null;
            Controller.IconClickedHandlerChanged -= IconClickedHandlerChanged;
            Controller.IconPropertyChanged -= OnIconPropertyChanged;
            Control.ContainsFocusChangeListener = null;
            Control.EditorGestureListener = null;
            Control.OnEditActionListener = null;
            startIconClickedListener.Dispose();
            endIconClickedListener.Dispose();
            errorIconClickedListener.Dispose();
            boxModeChangedListener?.Dispose();
            clearIconClickedListener?.Dispose();
        }
        /// <summary>
        /// Called on every native focus change. When RequiresInputModeChange is true and the editor
        /// sits inside a Cell, the window is switched to AdjustResize while the editor has focus
        /// and set back to the saved mode when it loses focus. In every case the element's
        /// read-only IsFocused is updated afterwards.
        /// </summary>
        protected virtual void HandlePlatformFocusChange(bool hasFocus) {
            if(RequiresInputModeChange) {
                bool isInCell = false;

                // Walks up RealParent until it reaches a Page or runs out of parents. For example,
                // editor → StackLayout → ViewCell finds the ViewCell and stops; a chain that
                // reaches a Page first leaves isInCell false.
                for(Element parent = Element.RealParent; !(parent is Page) && parent != null; parent = parent.RealParent) {
                    if(parent is Cell) {
                        isInCell = true;
                        break;
                    }
                }
                if(isInCell) {
                    global::Android.Views.Window window = ContextUtils.GetActivity(Context).Window;
                    if(hasFocus) {
                        // The current mode is read before it is overwritten, so the focus-lost
                        // branch can restore it.
                        startingInputMode = window.Attributes.SoftInputMode;
                        window.SetSoftInputMode(SoftInput.AdjustResize);
                    } else {
                        window.SetSoftInputMode(startingInputMode);
                    }
                }
            }
            // IsFocused is set through its read-only key with SetValueFromRenderer, because a
            // normal property setter cannot change it.
            MauiReflection.IElementController.SetValueFromRenderer(Controller, VisualElement.IsFocusedPropertyKey, hasFocus);
        }
        /// <summary>
        /// Each gesture method returns the element's Raise result, which EditorGestureListener
        /// passes back to the native editor.
        /// </summary>
        bool OnTap() {
            return Element.RaiseTap();
        }
        bool OnDoubleTap() {
            return Element.RaiseDoubleTap();
        }
        bool OnLongPress() {
            return Element.RaiseLongPress();
        }

        /// <summary>
        /// Render is suspended here and resumed in AfterInvalidateView only when the invalidation
        /// comes from a theme change, so the values reapplied in between form one batch. Other
        /// invalidations are left as they are.
        /// </summary>
        protected override void BeforeInvalidateView() {
            base.BeforeInvalidateView();
            if(IsUpdateOnThemeChanged)
                Control.SuspendRender();
        }
        protected override void AfterInvalidateView() {
            base.AfterInvalidateView();
            if(IsUpdateOnThemeChanged)
                Control.ResumeRender();
        }

        /// <summary>
        /// ORs the horizontal and vertical gravity flags into one value. The ellipsis goes on the
        /// side away from the anchored edge: Start truncates at the end, End at the start, and
        /// Center at the end. Any other alignment keeps the current Ellipsize.
        /// </summary>
        void UpdateTextGravity() {
            Control.TextGravity = AlignmentHelper.ToHorizontalGravityFlag(ActualAppearance.TextHorizontalAlignment) | AlignmentHelper.ToVerticalGravityFlag(ActualAppearance.TextVerticalAlignment);
            Control.Ellipsize = ActualAppearance.TextHorizontalAlignment switch {
                Microsoft.Maui.TextAlignment.Start => global::Android.Text.TextUtils.TruncateAt.End,
                Microsoft.Maui.TextAlignment.End => global::Android.Text.TextUtils.TruncateAt.Start,
                Microsoft.Maui.TextAlignment.Center => global::Android.Text.TextUtils.TruncateAt.End,
                _ => Control.Ellipsize,
            };
        }

        /// <summary>
        /// Writes the text that the native editor currently displays into the element's read-only
        /// DisplayText through its property key.
        /// </summary>
        protected void SetDisplayTextFromNative() {
            MauiReflection.IElementController.SetValueFromRenderer(Controller, EditBase.DisplayTextPropertyKey, Control.DisplayText);
        }

        /// <summary>
        /// Applies the error, clear, start and end icon colors, each read from its own
        /// ActualAppearance property. Called from UpdateAll and when IconColor changes.
        /// </summary>
        protected virtual void UpdateIconsColors() {
            UpdateErrorIconColor();
            UpdateClearIconColor();
            UpdateStartIconColor();
            UpdateEndIconColor();
        }

        /// <summary>
        /// The single DisabledIconColor is converted once per slot and applied to all four icons.
        /// </summary>
        protected virtual void UpdateDisabledIconsColor() {
            Control.DisabledErrorIconColor = (int)ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
            Control.DisabledClearIconColor = (int)ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
            Control.DisabledStartIconColor = (int)ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
            Control.DisabledEndIconColor = (int)ActualAppearance.DisabledIconColor.ToAndroidIconColorDX();
        }

        /// <summary>
        /// Returns at once when there is no native view. Otherwise the conversion starts and is not
        /// awaited; SetPlatformImageAsync gets the element's dispatcher and the callback that
        /// stores the drawable, so any follow-up work, such as showing the icon, belongs inside
        /// that callback.
        /// </summary>
        protected void UpdateIconCore(ImageSource icon, Action<Drawable> assignDrawableAction) {
            if(Control == null) {
                return;
            }
            _ = ImageConverter.SetPlatformImageAsync(Element.Dispatcher, icon, assignDrawableAction).ConfigureAwait(false);
        }

        /// <summary>
        /// Two-image variant. If both conversions have already finished, the callback runs
        /// synchronously. Otherwise it waits for both tasks, dispatches to the element's
        /// dispatcher, and runs the callback only if Control still exists and its Java handle is
        /// nonzero, so a native view released in the meantime is not touched.
        /// </summary>
        protected void UpdateIconCore(ImageSource icon1, ImageSource icon2, Action<Drawable, Drawable> assignDrawableAction) {
            if(Control == null) {
                return;
            }
            var icon1Task = ImageConverter.ToPlatformImageAsync(icon1);
            var icon2Task = ImageConverter.ToPlatformImageAsync(icon2);
            if(icon1Task.IsCompleted && icon2Task.IsCompleted) {
                assignDrawableAction(icon1Task.Result, icon2Task.Result);
                return;
            }
            // The callback needs both drawables, so it waits until both tasks have completed.
            Task[] tasks = new Task[] { icon1Task, icon2Task };
            _ = System.Threading.Tasks.Task.Factory.ContinueWhenAll(tasks, completedTasks => {
                Element.Dispatcher.Dispatch(() => {
                    if(Control != null && Control.Handle != IntPtr.Zero) {
                        assignDrawableAction(icon1Task.Result, icon2Task.Result);
                    }
                });
            }).ConfigureAwait(false);
        }

        void UpdateErrorIconColor() {
            Control.ErrorIconColor = (int)ActualAppearance.ErrorIconColor.ToAndroidIconColorDX();
        }

        void UpdateClearIconColor() {
            Control.ClearIconColor = (int)ActualAppearance.ClearIconColor.ToAndroidIconColorDX();
        }

        void UpdateStartIconColor() {
            Control.StartIconColor = (int)ActualAppearance.StartIconColor.ToAndroidIconColorDX();
        }

        void UpdateEndIconColor() {
            Control.EndIconColor = (int)ActualAppearance.EndIconColor.ToAndroidIconColorDX();
        }

        /// <summary>
        /// BoxHeight is applied in Dip. PlatformSizeChanged then tells the element that the native
        /// size may have changed, and the same call follows every setter here that affects
        /// measurement.
        /// </summary>
        void UpdateBoxHeight() {
            Control.SetBoxHeight((float)Element.BoxHeight, global::Android.Util.ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateIsLabelFloating() {
            Control.LabelFloating = Element.IsLabelFloating;
        }

        /// <summary>
        /// Builds the font from the text font family and attributes with the label size. It uses
        /// the same capture-and-restore scheme as UpdateTextFont, but only the label size is cached
        /// here; on reset it uses the typeface cached by UpdateTextFont.
        /// </summary>
        void UpdateLabelFont() {
            var font = FontBuilder.CreateFont(Element.TextFontAttributes, Element.TextFontFamily, ActualAppearance.LabelFontSize);
            // A default font with nothing cached means the native label values are still
            // untouched, so there is nothing to do.
            if(font == Microsoft.Maui.Font.Default && defaultLabelFontTextSize == 0) {
                return;
            }
            if(defaultLabelFontTextSize == 0) {
                defaultLabelFontTextSize = Control.LabelTextSize;
            }
            if(font == Microsoft.Maui.Font.Default) {
                Control.LabelTypeface = defaultTextTypeface;
                Control.SetLabelTextSize(global::Android.Util.ComplexUnitType.Px, defaultLabelFontTextSize);
            } else {
                Control.LabelTypeface = font.ConvertToTypeface(Element);
                Control.SetLabelTextSize(global::Android.Util.ComplexUnitType.Sp, font.GetSize());
            }
        }

        void UpdateCharacterCasing() {
            Control.CharacterCasing = ToNativeConverters.ToAndroid(Element.CharacterCasing);
        }

        void UpdateReadOnly() {
            Control.ReadOnly = Element.IsReadOnly;
        }

        /// <summary>
        /// Same capture-and-restore scheme as UpdateTextFont, applied to the bottom text typeface
        /// and size, followed by a size notification.
        /// </summary>
        void UpdateBottomFont() {
            var font = FontBuilder.CreateFont(Element.BottomTextFontAttributes, Element.BottomTextFontFamily, ActualAppearance.BottomTextFontSize);
            if(font == Microsoft.Maui.Font.Default && defaultBottomFontTextSize == 0) {
                return;
            }
            if(defaultBottomFontTextSize == 0) {
                defaultBottomTextTypeface = Control.BottomTextTypeface;
                defaultBottomFontTextSize = Control.BottomTextSize;
            }
            if(font == Microsoft.Maui.Font.Default) {
                Control.BottomTextTypeface = defaultBottomTextTypeface;
                Control.SetBottomTextSize(global::Android.Util.ComplexUnitType.Px, defaultBottomFontTextSize);
            } else {
                Control.BottomTextTypeface = font.ConvertToTypeface(Element);
                Control.SetBottomTextSize(global::Android.Util.ComplexUnitType.Sp, font.GetSize());
            }
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// The first non-default font saves the native size in px and the native typeface before
        /// overriding them. Example: with defaults at 0, TextFontSize 20 saves, say, 42 px and the
        /// native typeface, then applies 20 sp. When the font later returns to Font.Default, 42 px
        /// and that typeface are restored. A default font before any capture returns early.
        /// </summary>
        void UpdateTextFont() {
            var font = FontBuilder.CreateFont(Element.TextFontAttributes, Element.TextFontFamily, ActualAppearance.TextFontSize);
            if(font == Microsoft.Maui.Font.Default && defaultFontTextSize == 0) {
                return;
            }
            if(defaultFontTextSize == 0) {
                defaultTextTypeface = Control.TextTypeface;
                defaultFontTextSize = Control.TextSize;
            }
            if(font == Microsoft.Maui.Font.Default) {
                Control.TextTypeface = defaultTextTypeface;
                // The cached size was read in px, so it is restored in px; custom sizes are
                // applied in sp.
                Control.SetTextSize(global::Android.Util.ComplexUnitType.Px, defaultFontTextSize);
            } else {
                Control.TextTypeface = font.ConvertToTypeface(Element);
                Control.SetTextSize(global::Android.Util.ComplexUnitType.Sp, font.GetSize());
            }
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// Each visibility setter is followed by PlatformSizeChanged, because showing or hiding an
        /// icon changes the measured size.
        /// </summary>
        void UpdateEndIconVisibility() {
            Control.EndIconVisible = Element.IsEndIconVisible;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateStartIconVisibility() {
            Control.StartIconVisible = Element.IsStartIconVisible;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateErrorIconVisibility() {
            Control.ErrorIconVisible = Element.IsErrorIconVisible;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// Reserving or freeing the bottom text line changes the editor's height, so a size
        /// notification follows.
        /// </summary>
        void UpdateReserveBottomTextLine() {
            Control.ReserveBottomTextLine = Element.ReserveBottomTextLine;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// Width becomes MatchParent when a WidthRequest above 0 is set or the horizontal options
        /// are Fill, and WrapContent otherwise; height follows the same rule. Example: WidthRequest
        /// -1 with Start alignment gives WrapContent, and WidthRequest 200 gives MatchParent.
        /// </summary>
        void UpdateLayoutParams() {
            int width = (Element.WidthRequest > 0 || ActualAppearance.HorizontalOptions.Alignment == Microsoft.Maui.Controls.LayoutAlignment.Fill) ? ViewGroup.LayoutParams.MatchParent : ViewGroup.LayoutParams.WrapContent;
            int height = (Element.HeightRequest > 0 || ActualAppearance.VerticalOptions.Alignment == Microsoft.Maui.Controls.LayoutAlignment.Fill) ? ViewGroup.LayoutParams.MatchParent : ViewGroup.LayoutParams.WrapContent;
            // Existing LayoutParameters are reused and only their width and height are changed, so
            // any other fields a parent set are kept. Plain LayoutParams are created only when
            // none exist.
            if(Control.LayoutParameters == null)
                Control.LayoutParameters = new ViewGroup.LayoutParams(width, height);
            else {
                Control.LayoutParameters.Width = width;
                Control.LayoutParameters.Height = height;
            }
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateAllowAnimation() {
            Control.AllowAnimations = Element.AllowAnimation;
        }

        void UpdateLabelText() {
            Control.LabelText = Element.LabelText;
        }

        void UpdatePlaceholderText() {
            Control.Placeholder = Element.PlaceholderText;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateHelpText() {
            Control.HelpText = Element.HelpText;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateErrorText() {
            Control.ErrorText = Element.ErrorText;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// The element's ClearIconVisibility is converted to the native visibility enum before it
        /// is applied.
        /// </summary>
        void UpdateClearIconVisibility() {
            Control.ClearIconVisibility = ToNativeConvertersShared.ToAndroid(ActualAppearance.ClearIconVisibility);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateHasError() {
            Control.HasError = Element.HasError;
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateMinBoxHeight() {
            Control.SetMinBoxHeight((float)ActualAppearance.BoxMinHeight, global::Android.Util.ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateMinBoxWidth() {
            Control.SetMinBoxWidth((float)Element.BoxMinWidth, global::Android.Util.ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// Render is suspended around the mode switch and the values reapplied after it. Any
        /// BoxMode other than Outlined or Filled throws InvalidEnumArgumentException.
        /// </summary>
        void UpdateBoxMode() {
            Control.SuspendRender();
            Control.BorderMode = Element.BoxMode switch {
                BoxMode.Outlined => global::DevExpress.Android.Editors.DXBorderMode.Outlined,
                BoxMode.Filled => global::DevExpress.Android.Editors.DXBorderMode.Filled,
                _ => throw new InvalidEnumArgumentException(),
            };
            // Padding, box background, disabled background and disabled border thickness are
            // pushed again right after BorderMode changes, inside the same suspended render.
            UpdateBoxPadding();
            UpdateBoxBackgroundColor();
            UpdateDisabledBoxBackgroundColor();
            UpdateDisabledBorderThickness();
            Control.ResumeRender();
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateCornerMode() {
            Control.CornerMode = ToNativeConvertersShared.ToAndroid(Element.CornerMode);
        }

        /// <summary>
        /// Each corner is set separately in Dip from ActualAppearance.CornerRadius; for example,
        /// CornerRadius(4,4,0,0) rounds only the two top corners.
        /// </summary>
        void UpdateCornerRadius() {
            CornerRadius r = ActualAppearance.CornerRadius;
            Control.SetTopLeftCornerRadius((float)r.TopLeft, global::Android.Util.ComplexUnitType.Dip);
            Control.SetTopRightCornerRadius((float)r.TopRight, global::Android.Util.ComplexUnitType.Dip);
            Control.SetBottomLeftCornerRadius((float)r.BottomLeft, global::Android.Util.ComplexUnitType.Dip);
            Control.SetBottomRightCornerRadius((float)r.BottomRight, global::Android.Util.ComplexUnitType.Dip);
        }

        /// <summary>
        /// Colors are converted with ToAndroidColor and cast to int for the native setters; icon
        /// colors use ToAndroidIconColorDX instead.
        /// </summary>
        void UpdateBoxBackgroundColor() {
            Control.BoxBackgroundColor = (int)ActualAppearance.BackgroundColor.ToAndroidColor();
        }

        void UpdateTextColor() {
            Control.TextColor = (int)ActualAppearance.TextColor.ToAndroidColor();
        }

        void UpdateLabelColor() {
            Control.LabelColor = (int)ActualAppearance.LabelColor.ToAndroidColor();
        }

        void UpdatePlaceholderColor() {
            Control.PlaceholderColor = (int)ActualAppearance.PlaceholderColor.ToAndroidColor();
        }

        void UpdateHelpTextColor() {
            Control.HelpTextColor = (int)ActualAppearance.HelpTextColor.ToAndroidColor();
        }

        void UpdateErrorColor() {
            Control.ErrorColor = (int)ActualAppearance.ErrorColor.ToAndroidColor();
        }

        void UpdateBorderColor() {
            Control.BorderColor = (int)ActualAppearance.BorderColor.ToAndroidColor();
        }

        void UpdateFocusedLabelColor() {
            Control.FocusedLabelColor = (int)ActualAppearance.FocusedLabelColor.ToAndroidColor();
        }

        void UpdateFocusedBorderColor() {
            Control.FocusedBorderColor = (int)ActualAppearance.FocusedBorderColor.ToAndroidColor();
        }

        void UpdateDisabledBoxBackgroundColor() {
            Control.DisabledBoxBackgroundColor = (int)ActualAppearance.DisabledBackgroundColor.ToAndroidColor();
        }

        void UpdateDisabledTextColor() {
            Control.DisabledTextColor = (int)ActualAppearance.DisabledTextColor.ToAndroidColor();
        }

        void UpdateDisabledLabelColor() {
            Control.DisabledLabelColor = (int)ActualAppearance.DisabledLabelColor.ToAndroidColor();
        }

        void UpdateDisabledHelpTextColor() {
            Control.DisabledHelpTextColor = (int)ActualAppearance.DisabledHelpTextColor.ToAndroidColor();
        }

        void UpdateDisabledBorderColor() {
            Control.DisabledBorderColor = (int)ActualAppearance.DisabledBorderColor.ToAndroidColor();
        }

        void UpdateCursorColor() {
            Control.CursorColor = (int)ActualAppearance.CursorColor.ToAndroidColor();
        }

        /// <summary>
        /// The normal, focused and disabled border thicknesses are separate native values, each set
        /// in Dip.
        /// </summary>
        void UpdateBorderThickness() {
            Control.SetBorderThickness((float)ActualAppearance.BorderThickness, global::Android.Util.ComplexUnitType.Dip);
        }

        void UpdateFocusedBorderThickness() {
            Control.SetFocusedBorderThickness((float)ActualAppearance.FocusedBorderThickness, global::Android.Util.ComplexUnitType.Dip);
        }
        void UpdateDisabledBorderThickness() {
            Control.SetDisabledBorderThickness((float)ActualAppearance.DisabledBorderThickness, global::Android.Util.ComplexUnitType.Dip);
        }

        /// <summary>
        /// Visibility is applied inside the callback, after the drawable is stored. Together with
        /// UpdateAll, which first hides icons that have a source, this keeps an icon hidden until
        /// its image is assigned.
        /// </summary>
        void UpdateErrorIcon() {
            UpdateIconCore(Element.ErrorIcon, d => {
                Control.ErrorIcon = d;
                UpdateErrorIconVisibility();
            });
        }

        void UpdateClearIcon() {
            UpdateIconCore(Element.ClearIcon, d => {
                Control.ClearIcon = d;
                UpdateClearIconVisibility();
            });
        }

        void UpdateStartIcon() {
            UpdateIconCore(Element.StartIcon, d => {
                Control.StartIcon = d;
                UpdateStartIconVisibility();
            });
        }

        void UpdateEndIcon() {
            UpdateIconCore(Element.EndIcon, d => {
                Control.EndIcon = d;
                UpdateEndIconVisibility();
            });
        }

        /// <summary>
        /// Does nothing unless BoxPadding has been set on the element, which leaves the native
        /// default padding in place. NaN on any side resets to the native default. For example,
        /// Thickness(8,4,8,4) applies those Dip values, while a Thickness with NaN on the left
        /// resets all four sides.
        /// </summary>
        void UpdateBoxPadding() {
            if(!Element.IsSet(EditBase.BoxPaddingProperty)) {
                return;
            }
            Thickness padding = ActualAppearance.BoxPadding;
            if(double.IsNaN(padding.Left) || double.IsNaN(padding.Top) || double.IsNaN(padding.Right) || double.IsNaN(padding.Bottom))
                Control.ResetBoxPadding();
            else
                Control.SetBoxPadding(
                    global::Android.Util.ComplexUnitType.Dip,
                    (float)padding.Left,
                    (float)padding.Top,
                    (float)padding.Right,
                    (float)padding.Bottom);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);

        }

        void UpdateBottomTextTopIndent() {
            Control.SetBottomTextTopIndent((float)ActualAppearance.BottomTextTopIndent, global::Android.Util.ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// Start and end icons both get the gravity converted from the single
        /// IconVerticalAlignment.
        /// </summary>
        void UpdateIconVerticalAlignment() {
            Control.StartIconVerticalGravity = AlignmentHelper.ToGravity(Element.IconVerticalAlignment);
            Control.EndIconVerticalGravity = AlignmentHelper.ToGravity(Element.IconVerticalAlignment);
        }

        /// <summary>
        /// IconIndent and IconSpacing are set in Dip and change the space the icons take up, so
        /// each is followed by a size notification.
        /// </summary>
        void UpdateIconIndent() {
            Control.SetIconIndent((float)ActualAppearance.IconIndent, global::Android.Util.ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        void UpdateIconSpacing() {
            Control.SetIconSpacing((float)ActualAppearance.IconSpacing, global::Android.Util.ComplexUnitType.Dip);
            MauiReflection.VisualElement.PlatformSizeChanged(Element);
        }

        /// <summary>
        /// ReturnType.Default maps to DefaultImeOptions, which is Done unless a derived handler
        /// overrides it; every other value is converted by ToAndroidImeAction.
        /// </summary>
        protected void UpdateReturnType() {
            ReturnType returnType = Element.ReturnType;
            Control.ImeActionOptions = returnType == ReturnType.Default ? DefaultImeOptions : TextEditExtensions.ToAndroidImeAction(returnType);
        }

        /// <summary>
        /// Attaches the listener created in Setup only when the controller reports a start icon
        /// click handler, and passes null otherwise. It runs again from IconClickedHandlerChanged
        /// and when StartIconCommand changes.
        /// </summary>
        void UpdateStartIconClickListener() {
            global::Android.Views.View.IOnClickListener buttonClickedClickListener = Controller.HasStartIconClickedHandler ? startIconClickedListener : null;
            Control.SetStartIconClickedListener(buttonClickedClickListener);
        }
        void UpdateEndIconClickListener() {
            global::Android.Views.View.IOnClickListener buttonClickedClickListener = Controller.HasEndIconClickedHandler ? endIconClickedListener : null;
            Control.SetEndIconClickedListener(buttonClickedClickListener);
        }

        /// <summary>
        /// Same rule as the start and end icon listeners, using the clear icon handler flag.
        /// </summary>
        void UpdateClearIconClickListener() {
            var clickListener = Controller.HasClearIconClickedHandler ? clearIconClickedListener : null;
            Control.SetClearIconClickedListener(clickListener);
        }

        /// <summary>
        /// Sends one changed property name to its Update method; names not listed go to the base
        /// handler. Some names fan out: ErrorColor also updates the error icon color, and
        /// TextFontFamily and TextFontAttributes update both the text font and the label font,
        /// because UpdateLabelFont reads the same family and attributes.
        /// </summary>
        public override void UpdateValue(string property) {
            switch(property) {
                // Any of these four can switch the native layout params between MatchParent and
                // WrapContent.
                case "VerticalOptions":
                case "HorizontalOptions":
                case "WidthRequest":
                case "HeightRequest":
                    UpdateLayoutParams();
                    break;
                case "AllowAnimation":
                    UpdateAllowAnimation();
                    break;
                case "HasError":
                    UpdateHasError();
                    break;
                case "IsLabelFloating":
                    UpdateIsLabelFloating();
                    break;

                case "IsStartIconVisible":
                    UpdateStartIconVisibility();
                    break;
                case "IsEndIconVisible":
                    UpdateEndIconVisibility();
                    break;
                case "IsErrorIconVisible":
                    UpdateErrorIconVisibility();
                    break;
                case "ClearIconVisibility":
                    UpdateClearIconVisibility();
                    break;
                case "ReturnType":
                    UpdateReturnType();
                    break;

                // Command changes re-run the click listener checks, so a listener is attached only
                // while the controller reports a handler.
                case "StartIconCommand":
                    UpdateStartIconClickListener();
                    break;
                case "EndIconCommand":
                    UpdateEndIconClickListener();
                    break;
                case "ClearIconCommand":
                    UpdateClearIconClickListener();
                    break;

                case "LabelText":
                    UpdateLabelText();
                    break;
                case "PlaceholderText":
                    UpdatePlaceholderText();
                    break;
                case "HelpText":
                    UpdateHelpText();
                    break;
                case "ErrorText":
                    UpdateErrorText();
                    break;

                // Each icon source change starts an asynchronous reload, and visibility follows
                // once the drawable is assigned.
                case "StartIcon":
                    UpdateStartIcon();
                    break;
                case "EndIcon":
                    UpdateEndIcon();
                    break;
                case "ErrorIcon":
                    UpdateErrorIcon();
                    break;
                case "ClearIcon":
                    UpdateClearIcon();
                    break;

                case "BoxHeight":
                    UpdateBoxHeight();
                    break;
                case "BoxMinHeight":
                    UpdateMinBoxHeight();
                    break;
                case "BoxMinWidth":
                    UpdateMinBoxWidth();
                    break;
                case "BoxPadding":
                    UpdateBoxPadding();
                    break;
                case "IconIndent":
                    UpdateIconIndent();
                    break;
                case "IconSpacing":
                    UpdateIconSpacing();
                    break;
                case "BottomTextTopIndent":
                    UpdateBottomTextTopIndent();
                    break;
                case "IconVerticalAlignment":
                    UpdateIconVerticalAlignment();
                    break;
                // Both alignment properties share UpdateTextGravity, which recomputes gravity and
                // ellipsis from the two values together.
                case "TextVerticalAlignment":
                    UpdateTextGravity();
                    break;
                case "TextHorizontalAlignment":
                    UpdateTextGravity();
                    break;
                case "ReserveBottomTextLine":
                    UpdateReserveBottomTextLine();
                    break;
                case "BoxMode":
                    UpdateBoxMode();
                    break;
                case "CornerMode":
                    UpdateCornerMode();
                    break;

                // A font size change goes through the font capture logic, which only reads the
                // native defaults the first time a non-default font is applied.
                case "TextFontSize":
                    UpdateTextFont();
                    break;
                case "LabelFontSize":
                    UpdateLabelFont();
                    break;
                case "CharacterCasing":
                    UpdateCharacterCasing();
                    break;
                case "IsReadOnly":
                    UpdateReadOnly();
                    break;
                case "TextFontFamily":
                case "TextFontAttributes":
                    UpdateTextFont();
                    UpdateLabelFont();
                    break;
                case "BottomTextFontSize":
                case "BottomTextFontAttributes":
                case "BottomTextFontFamily":
                    UpdateBottomFont();
                    break;
                case "CornerRadius":
                    UpdateCornerRadius();
                    break;
                case "BackgroundColor":
                    UpdateBoxBackgroundColor();
                    break;
                case "TextColor":
                    UpdateTextColor();
                    break;
                case "LabelColor":
                    UpdateLabelColor();
                    break;
                case "PlaceholderColor":
                    UpdatePlaceholderColor();
                    break;
                case "HelpTextColor":
                    UpdateHelpTextColor();
                    break;
                case "BorderColor":
                    UpdateBorderColor();
                    break;
                case "ErrorColor":
                    UpdateErrorColor();
                    UpdateErrorIconColor();
                    break;
                // The shared IconColor refreshes all four per-icon colors.
                case "IconColor":
                    UpdateIconsColors();
                    break;
                case "DisabledIconColor":
                    UpdateDisabledIconsColor();
                    break;
                case "ErrorIconColor":
                    UpdateErrorIconColor();
                    break;
                case "ClearIconColor":
                    UpdateClearIconColor();
                    break;
                case "StartIconColor":
                    UpdateStartIconColor();
                    break;
                case "EndIconColor":
                    UpdateEndIconColor();
                    break;
                case "FocusedLabelColor":
                    UpdateFocusedLabelColor();
                    break;
                case "FocusedBorderColor":
                    UpdateFocusedBorderColor();
                    break;
                case "DisabledBackgroundColor":
                    UpdateDisabledBoxBackgroundColor();
                    break;
                case "DisabledTextColor":
                    UpdateDisabledTextColor();
                    break;
                case "DisabledLabelColor":
                    UpdateDisabledLabelColor();
                    break;
                case "DisabledHelpTextColor":
                    UpdateDisabledHelpTextColor();
                    break;
                case "DisabledBorderColor":
                    UpdateDisabledBorderColor();
                    break;
                case "BorderThickness":
                    UpdateBorderThickness();
                    break;
                case "FocusedBorderThickness":
                    UpdateFocusedBorderThickness();
                    break;
                case "DisabledBorderThickness":
                    UpdateDisabledBorderThickness();
                    break;
                case "CursorColor":
                    UpdateCursorColor();
                    break;
                default:
                    base.UpdateValue(property);
                    break;
            }
        }
        /// <summary>
        /// Full push of element state, called from ConnectHandler inside a suspended render.
        /// Because icons load asynchronously, each icon that has a source is hidden first and shown
        /// only by its load callback; icons without a source get their visibility right away. Click
        /// listeners are set last, using the instances from Setup.
        /// </summary>
        protected override void UpdateAll() {
            UpdateLayoutParams();
            UpdateBoxBackgroundColor();
            UpdateAllowAnimation();
            UpdateHasError();
            UpdateIsLabelFloating();
            UpdateReturnType();
            UpdateCharacterCasing();
            UpdateReadOnly();

            // Hidden until UpdateStartIcon's callback assigns the drawable and applies
            // IsStartIconVisible again.
            if(Element.StartIcon != null) {
                Control.StartIconVisible = false;
            } else {
                UpdateStartIconVisibility();
            }

            if(Element.EndIcon != null) {
                Control.EndIconVisible = false;
            } else {
                UpdateEndIconVisibility();
            }

            if(Element.ErrorIcon != null) {
                Control.ErrorIconVisible = false;
            } else {
                UpdateErrorIconVisibility();
            }

            // Never keeps the clear icon hidden until its drawable arrives, when UpdateClearIcon's
            // callback applies the actual visibility.
            if(Element.ClearIcon != null) {
                Control.ClearIconVisibility = DXIconVisibility.Never;
            } else {
                UpdateClearIconVisibility();
            }

            UpdateStartIcon();
            UpdateEndIcon();
            UpdateErrorIcon();
            UpdateClearIcon();
            UpdateLabelText();
            UpdatePlaceholderText();
            UpdateHelpText();
            UpdateErrorText();
            // UpdateBoxMode suspends and resumes rendering on its own, here nested inside
            // ConnectHandler's suspension, and throws for an unknown BoxMode.
            UpdateBoxMode();
            UpdateCornerMode();
            UpdateMinBoxHeight();
            UpdateMinBoxWidth();
            UpdateBoxHeight();
            UpdateBoxPadding();
            UpdateIconIndent();
            UpdateIconSpacing();
            UpdateBottomTextTopIndent();
            UpdateIconVerticalAlignment();
            UpdateTextGravity();
            UpdateBorderThickness();
            UpdateFocusedBorderThickness();
            UpdateDisabledBorderThickness();
            UpdateReserveBottomTextLine();
            // Each font update returns early on a default font until it has something cached;
            // ConnectHandler cleared the caches before this call.
            UpdateTextFont();
            UpdateBottomFont();
            UpdateLabelFont();
            UpdateCornerRadius();
            UpdateBoxBackgroundColor();
            UpdateTextColor();
            UpdateLabelColor();
            UpdatePlaceholderColor();
            UpdateHelpTextColor();
            UpdateErrorColor();
            UpdateBorderColor();
            UpdateIconsColors();
            UpdateDisabledIconsColor();
            UpdateFocusedLabelColor();
            UpdateFocusedBorderColor();
            UpdateDisabledBoxBackgroundColor();
            UpdateDisabledTextColor();
            UpdateDisabledLabelColor();
            UpdateDisabledHelpTextColor();
            UpdateDisabledBorderColor();
            UpdateCursorColor();
            UpdateStartIconClickListener();
            UpdateEndIconClickListener();
            UpdateClearIconClickListener();
        }
        /// <summary>
        /// Re-evaluates the click listener for the icon whose handler set changed. The Error case
        /// does nothing here.
        /// </summary>
        internal void IconClickedHandlerChanged(object sender, IconClickedEventArgs e) {
            switch(e.IconType) {
                case IconType.Start:
                    UpdateStartIconClickListener();
                    break;
                case IconType.End:
                    UpdateEndIconClickListener();
                    break;
                case IconType.Clear:
                    UpdateClearIconClickListener();
                    break;
                case IconType.Error:
                    break;
            }
        }
        /// <summary>
        /// Reloads the drawable for the icon whose source changed; its load callback then applies
        /// that icon's visibility. Virtual, so derived handlers can extend it.
        /// </summary>
        internal virtual void OnIconPropertyChanged(object sender, IconPropertyChangedArgs e) {
            switch(e.IconType) {
                case IconType.Start:
                    UpdateStartIcon();
                    break;
                case IconType.End:
                    UpdateEndIcon();
                    break;
                case IconType.Clear:
                    UpdateClearIcon();
                    break;
                case IconType.Error:
                    UpdateErrorIcon();
                    break;
            }
        }

        /// <summary>
        /// For Next, it climbs Parent from the editor to the topmost ViewGroup and asks FocusFinder
        /// for the next focusable view after the internal editor. If one is found it takes focus,
        /// and the keyboard is hidden when that view is not a text editor; if none is found the
        /// editor clears focus and hides the keyboard. Next returns true; every other action hides
        /// the keyboard and returns false.
        /// </summary>
        protected virtual bool OnEditorAction([GeneratedEnum] ImeAction actionId) {
            bool result;
            if(actionId == ImeAction.Next) {
                ViewGroup next = (ViewGroup)Control.Parent;
                // Searching from the root lets the next field be found outside this editor's
                // direct container.
                while(next.Parent is ViewGroup nextParent)
                    next = nextParent;
                global::Android.Views.View v = FocusFinder.Instance.FindNextFocus(next, Control.InternalEditor, FocusSearchDirection.Forward);
                if(v != null) {
                    v.RequestFocus();
                    if(!v.OnCheckIsTextEditor())
                        KeyboardManager.HideKeyboard(Control);
                } else {
                    Control.ClearFocus();
                    KeyboardManager.HideKeyboard(Control);
                }
                result = true;
            } else {
                KeyboardManager.HideKeyboard(Control);
                result = false;
            }
            // Completed is sent for every action, Next included, before the result is returned.
            Controller.SendCompleted();
            return result;
        }

        /// <summary>
        /// IME action used when ReturnType is Default.
        /// </summary>
        protected virtual ImeAction DefaultImeOptions => ImeAction.Done;
        /// <summary>
        /// When true, HandlePlatformFocusChange changes the window soft input mode for editors
        /// inside a Cell; false by default.
        /// </summary>
        protected virtual bool RequiresInputModeChange => false;

        /// <summary>
        /// Java-side listener that passes native focus changes to HandlePlatformFocusChange. Like
        /// the other two nested listeners, it extends Java.Lang.Object so it can be handed to
        /// Android, holds the handler strongly, and is detached in DisconnectHandler.
        /// </summary>
        class OnFocusChangeListener : Java.Lang.Object, global::Android.Views.View.IOnFocusChangeListener {
            readonly EditBaseHandler<TVirtualView, TNativeView> handler;

            public OnFocusChangeListener(EditBaseHandler<TVirtualView, TNativeView> handler) {
                this.handler = handler;
            }
            public void OnFocusChange(global::Android.Views.View v, bool hasFocus) {
                handler.HandlePlatformFocusChange(hasFocus);
            }
        }

        /// <summary>
        /// Maps the native single tap up, double tap and long press callbacks onto the handler's
        /// OnTap, OnDoubleTap and OnLongPress, and returns their results.
        /// </summary>
        class EditorGestureListener : Java.Lang.Object, DevExpress.Android.Editors.IEditorGestureListener {
            readonly EditBaseHandler<TVirtualView, TNativeView> handler;

            public EditorGestureListener(EditBaseHandler<TVirtualView, TNativeView> handler) {
                this.handler = handler;
            }
            public bool OnDoubleTap() {
                return handler.OnDoubleTap();
            }

            public bool OnLongPress() {
                return handler.OnLongPress();
            }

            public bool OnSingleTapUp() {
                return handler.OnTap();
            }
        }

        /// <summary>
        /// Passes native IME editor actions to the handler's virtual OnEditorAction and returns its
        /// result, so derived handlers see every action.
        /// </summary>
        class OnEditActionListener : Java.Lang.Object, IOnEditActionListener {
            readonly EditBaseHandler<TVirtualView, TNativeView> handler;

            public OnEditActionListener(EditBaseHandler<TVirtualView, TNativeView> handler) {
                this.handler = handler;
            }
            public bool OnEditorAction([GeneratedEnum] ImeAction actionId) {
                return handler.OnEditorAction(actionId);
            }
        }
    }
}
