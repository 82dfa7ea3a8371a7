/*
 * A password text editor that adds bindable properties for the autofill type, the show and hide
 * icons, when those icons are visible, and their color. Each icon property sends its old and new
 * image sources to OnIconChanged together with a handler of its own. That handler reports later
 * changes inside the image source through RaiseIconPropertyChanged, tagged ShowPassword or
 * HidePassword. When the binding context changes, it is passed on to both icon sources. The
 * appearance follows the same pattern as the other editors: it is created by
 * CreateActualAppearance and exposed through ActualAppearance as the password-specific type.
 */
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using System.ComponentModel;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Core;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors
{
    public class PasswordEdit : TextEditBase
    {
        /// <summary>
        /// The shared registrar behind most of this class's properties. PasswordIconVisibility is
        /// the exception and is registered through BindingUtils.
        /// </summary>
        static readonly BindableRegistrar<PasswordEdit> builder = BindableRegistrar.New<PasswordEdit>();

       
        public static readonly BindableProperty AutofillContentTypeProperty = builder.Create(t => t.AutofillContentType).AsProperty();
        /// <summary>
        /// A change goes to OnIconChanged along with OnShowPasswordIconPropertyChanged, which means
        /// property changes on the image source are reported as IconType.ShowPassword.
        /// </summary>
        public static readonly BindableProperty ShowPasswordIconProperty = builder.Create(t => t.ShowPasswordIcon)
            .WithDefaultValue((ImageSource)null).WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnShowPasswordIconPropertyChanged))
            .AsProperty();
        /// <summary>
        /// This mirrors ShowPasswordIcon, except that its handler reports changes as
        /// IconType.HidePassword.
        /// </summary>
        public static readonly BindableProperty HidePasswordIconProperty = builder.Create(t => t.HidePasswordIcon)
            .WithDefaultValue((ImageSource)null).WhenChanged((e, o, n) => e.OnIconChanged(o, n, e.OnHidePasswordIconIconPropertyChanged))
            .AsProperty();
        /// <summary>
        /// The default is HasText, so the icon's visibility depends on the editor's text unless it
        /// is set otherwise.
        /// </summary>
        public static readonly BindableProperty PasswordIconVisibilityProperty = BindingUtils.Instance.CreateBindableProperty((PasswordEdit t) => t.PasswordIconVisibility, IconVisibility.HasText);
        public static readonly BindableProperty PasswordIconColorProperty = builder.Create(t => t.PasswordIconColor)
            .WithDefaultValue(DXColor.NullColor).AsProperty();
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Init() { }

        public PasswordAutofillContentType AutofillContentType
        {
            get { return (PasswordAutofillContentType)GetValue(AutofillContentTypeProperty); }
            set { SetValue(AutofillContentTypeProperty, value); }
        }
        public ImageSource ShowPasswordIcon
        {
            get { return (ImageSource)GetValue(ShowPasswordIconProperty); }
            set { SetValue(ShowPasswordIconProperty, value); }
        }
        public ImageSource HidePasswordIcon
        {
            get { return (ImageSource)GetValue(HidePasswordIconProperty); }
            set { SetValue(HidePasswordIconProperty, value); }
        }
        public IconVisibility PasswordIconVisibility
        {
            get { return (IconVisibility)GetValue(PasswordIconVisibilityProperty); }
            set { SetValue(PasswordIconVisibilityProperty, value); }
        }
        public Color PasswordIconColor
        {
            get { return (Color)GetValue(PasswordIconColorProperty); }
            set { SetValue(PasswordIconColorProperty, value); }
        }
        public new PasswordEditActualAppearance ActualAppearance { get { return (PasswordEditActualAppearance)base.ActualAppearance; } }
        /// <summary>
        /// The base call runs first. The editor's new context is then pushed into both icon
        /// sources, so bindings declared on those ImageSource objects resolve against the same
        /// context as the editor.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            SetInheritedContext(ShowPasswordIcon);
            SetInheritedContext(HidePasswordIcon);
        }
        protected override EditBaseActualAppearance CreateActualAppearance() { return new PasswordEditActualAppearance(this); }
        /// <summary>
        /// This forwards only the changed property's name, tagged as the show-password icon, to the
        /// base notification.
        /// </summary>
        void OnShowPasswordIconPropertyChanged(object sender, PropertyChangedEventArgs e) { RaiseIconPropertyChanged(IconType.ShowPassword, e.PropertyName); }
        /// <summary>
        /// This does the same as the handler above, but for the hide-password icon.
        /// </summary>
        void OnHidePasswordIconIconPropertyChanged(object sender, PropertyChangedEventArgs e) { RaiseIconPropertyChanged(IconType.HidePassword, e.PropertyName); }
    }
}
