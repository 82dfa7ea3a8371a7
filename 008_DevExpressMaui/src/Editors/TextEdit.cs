/*
 * Defines the public text editor by adding display format, input mask, autofill, prefix and suffix
 * styling and a delete-key notification to TextEditBase. Each setting is a bindable property
 * created through BindingUtils with a OneWay default binding. Its CLR wrapper only reads or writes
 * the value, so any behavior lives in the code that consumes these values. The editor builds its
 * own TextEditActualAppearance and exposes it by casting the base property.
 */
using System;
using System.ComponentModel;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class TextEdit : TextEditBase {
        /// <summary>
        /// Defaults to an empty string rather than null; like every property registered in this
        /// class, it binds OneWay unless a binding states otherwise.
        /// </summary>
        public static readonly BindableProperty DisplayFormatProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, string>(t => t.DisplayFormat, string.Empty, BindingMode.OneWay); 
        
        internal static void Init() {
        }

        public string DisplayFormat {
            get => (string)GetValue(DisplayFormatProperty);
            set => SetValue(DisplayFormatProperty, value);
        }

        /// <summary>
        /// Defaults to an empty string, as Prefix and Suffix do; MaskPlaceholderChar below defaults
        /// to an underscore.
        /// </summary>
        public static readonly BindableProperty MaskProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, string>(t => t.Mask, string.Empty, BindingMode.OneWay);

        public string Mask {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public static readonly BindableProperty MaskPlaceholderCharProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, char>(t => t.MaskPlaceholderChar, '_', BindingMode.OneWay);
        public static readonly BindableProperty AutofillContentTypeProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, AutofillContentType>(t => t.AutofillContentType, AutofillContentType.None, BindingMode.OneWay);
        public static readonly BindableProperty SuffixProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, string>(t => t.Suffix, string.Empty, BindingMode.OneWay);
        public static readonly BindableProperty PrefixProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, string>(t => t.Prefix, string.Empty, BindingMode.OneWay);
        /// <summary>
        /// The indent and affix font size default to 0 and the affix font family to null; both
        /// affix colors default to DXColor.Transparent.
        /// </summary>
        public static readonly BindableProperty AffixIndentProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, double>(t => t.AffixIndent, 0d, BindingMode.OneWay);
        public static readonly BindableProperty AffixFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, FontAttributes>(t => t.AffixFontAttributes, Microsoft.Maui.Controls.FontAttributes.None, BindingMode.OneWay);
        public static readonly BindableProperty AffixFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, double>(t => t.AffixFontSize, 0d, BindingMode.OneWay);
        public static readonly BindableProperty AffixFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, string>(t => t.AffixFontFamily, null, BindingMode.OneWay);
        public static readonly BindableProperty AffixColorProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, Color>(t => t.AffixColor, DXColor.Transparent, BindingMode.OneWay);
        public static readonly BindableProperty DisabledAffixColorProperty = BindingUtils.Instance.CreateBindableProperty<TextEdit, Color>(t => t.DisabledAffixColor, DXColor.Transparent, BindingMode.OneWay);

        /// <summary>
        /// FontSizeConverter lets XAML set this from a number or a named size string, converting it
        /// to a double.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double AffixFontSize {
            get => (double)GetValue(AffixFontSizeProperty);
            set => SetValue(AffixFontSizeProperty, value);
        }

        public string AffixFontFamily {
            get => (string)GetValue(AffixFontFamilyProperty);
            set => SetValue(AffixFontFamilyProperty, value);
        }

        public char MaskPlaceholderChar {
            get => (char)GetValue(MaskPlaceholderCharProperty);
            set => SetValue(MaskPlaceholderCharProperty, value);
        }

        public AutofillContentType AutofillContentType {
            get => (AutofillContentType)GetValue(AutofillContentTypeProperty);
            set => SetValue(AutofillContentTypeProperty, value);
        }

        public string Suffix {
            get => (string)GetValue(SuffixProperty);
            set => SetValue(SuffixProperty, value);
        }

        public string Prefix {
            get => (string)GetValue(PrefixProperty);
            set => SetValue(PrefixProperty, value);
        }

        public double AffixIndent {
            get => (double)GetValue(AffixIndentProperty);
            set => SetValue(AffixIndentProperty, value);
        }

        public FontAttributes AffixFontAttributes {
            get => (FontAttributes)GetValue(AffixFontAttributesProperty);
            set => SetValue(AffixFontAttributesProperty, value);
        }

        public Microsoft.Maui.Graphics.Color AffixColor {
            get => (Microsoft.Maui.Graphics.Color)GetValue(AffixColorProperty);
            set => SetValue(AffixColorProperty, value);
        }

        public Microsoft.Maui.Graphics.Color DisabledAffixColor {
            get => (Microsoft.Maui.Graphics.Color)GetValue(DisabledAffixColorProperty);
            set => SetValue(DisabledAffixColorProperty, value);
        }

        /// <summary>
        /// Hides the base ActualAppearance behind a cast that relies on the stored appearance being
        /// the one CreateActualAppearance returns; any other type makes the getter throw
        /// InvalidCastException.
        /// </summary>
        public new TextEditActualAppearance ActualAppearance => (TextEditActualAppearance)base.ActualAppearance;

        /// <summary>
        /// Factory override that ties a new TextEditActualAppearance to this editor as its owner.
        /// </summary>
        protected override TextEditActualAppearance CreateActualAppearance() {
            return new TextEditActualAppearance(this);
        }

        /// <summary>
        /// Kept out of the public surface; RaiseDeletePressed sends this editor as sender with
        /// EventArgs.Empty and does nothing when there are no subscribers.
        /// </summary>
        internal event EventHandler DeletePressed;
        internal void RaiseDeletePressed() {
            DeletePressed?.Invoke(this, EventArgs.Empty);
        }
    }
}
