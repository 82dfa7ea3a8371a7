/*
 * Defines a bindable style object for tokens, holding fill, border, corner, padding, icon spacing,
 * text and icon colors, separate pressed-state colors, and font settings. Every property is
 * registered through one shared registrar, and each registration attaches the same RaiseChanged
 * callback, so a change to any single property goes through one notification path. The CLR
 * properties only read and write their bindable values through GetValue and SetValue, so bindings,
 * styles and direct assignment all store into the same slots.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors {
    public class TokenAppearance : AppearanceBase {
        /// <summary>
        /// Has an empty body, so calling it runs no code of its own; any effect comes only from the
        /// type being referenced.
        /// </summary>
        internal static void Init() { }

        /// <summary>
        /// Single registrar shared by every property field below; each Create call receives a
        /// property-access lambda that identifies which CLR property the field backs, so the field
        /// and the property stay tied by expression rather than by a name string.
        /// </summary>
        static readonly BindableRegistrar<TokenAppearance> builder = BindableRegistrar.New<TokenAppearance>();

        /// <summary>
        /// Each registration in this class follows the same chain: create from the accessor, attach
        /// RaiseChanged, then produce the BindableProperty.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = builder
            .Create(it => it.BackgroundColor)
            .WhenChanged(RaiseChanged)
            .AsProperty();

        public static readonly BindableProperty BorderThicknessProperty = builder
            .Create(it => it.BorderThickness)
            .WhenChanged(RaiseChanged)
            .AsProperty();

        public static readonly BindableProperty CornerRadiusProperty = builder
            .Create(it => it.CornerRadius)
            .WhenChanged(RaiseChanged)
            .AsProperty();

        public static readonly BindableProperty PaddingProperty = builder
            .Create(it => it.Padding)
            .WhenChanged(RaiseChanged)
            .AsProperty();

        public static readonly BindableProperty IconIndentProperty = builder
            .Create(it => it.IconIndent)
            .WhenChanged(RaiseChanged)
            .AsProperty();

        public static readonly BindableProperty TextColorProperty = builder
            .Create(it => it.TextColor)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        /// <summary>
        /// Border and icon colors for the normal state; the Pressed* fields that follow are stored
        /// independently, so setting a normal color does not change its pressed counterpart.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = builder
            .Create(it => it.BorderColor)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        public static readonly BindableProperty IconColorProperty = builder
            .Create(it => it.IconColor)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        public static readonly BindableProperty PressedBackgroundColorProperty = builder
            .Create(it => it.PressedBackgroundColor)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        public static readonly BindableProperty PressedTextColorProperty = builder
            .Create(it => it.PressedTextColor)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        public static readonly BindableProperty PressedBorderColorProperty = builder
            .Create(it => it.PressedBorderColor)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        public static readonly BindableProperty PressedIconColorProperty = builder
            .Create(it => it.PressedIconColor)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        /// <summary>
        /// Font settings are plain bindable values here, and they notify through the same
        /// RaiseChanged callback as the colors.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty = builder
            .Create(it => it.FontFamily)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        public static readonly BindableProperty FontSizeProperty = builder
            .Create(it => it.FontSize)
            .WhenChanged(RaiseChanged)
            .AsProperty();
        public static readonly BindableProperty FontAttributesProperty = builder
            .Create(it => it.FontAttributes)
            .WhenChanged(RaiseChanged)
            .AsProperty();

        /// <summary>
        /// The cast unboxes or converts whatever GetValue returns, so the stored value must be of
        /// the property's type.
        /// </summary>
        public Color BackgroundColor {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }
        public double BorderThickness {
            get { return (double)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }
        public CornerRadius CornerRadius {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        public Color TextColor {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public Color BorderColor {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }
        public Color IconColor {
            get { return (Color)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }
        public Color PressedBackgroundColor {
            get { return (Color)GetValue(PressedBackgroundColorProperty); }
            set { SetValue(PressedBackgroundColorProperty, value); }
        }
        public Color PressedTextColor {
            get { return (Color)GetValue(PressedTextColorProperty); }
            set { SetValue(PressedTextColorProperty, value); }
        }
        public Color PressedBorderColor {
            get { return (Color)GetValue(PressedBorderColorProperty); }
            set { SetValue(PressedBorderColorProperty, value); }
        }
        public Color PressedIconColor {
            get { return (Color)GetValue(PressedIconColorProperty); }
            set { SetValue(PressedIconColorProperty, value); }
        }
        /// <summary>
        /// A reference-typed property, so it can hold null, unlike the double, Thickness and enum
        /// properties around it.
        /// </summary>
        public string FontFamily {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }
        /// <summary>
        /// The MAUI FontSizeConverter lets XAML supply either a number or a named size, which it
        /// converts to a double before the setter runs.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        public FontAttributes FontAttributes {
            get { return (FontAttributes)GetValue(FontAttributesProperty); }
            set { SetValue(FontAttributesProperty, value); }
        }
        /// <summary>
        /// Inner spacing of the token as a Thickness, so each of the four sides can differ.
        /// </summary>
        public Thickness Padding {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
        /// <summary>
        /// Stored as a double.
        /// </summary>
        public double IconIndent {
            get { return (double)GetValue(IconIndentProperty); }
            set { SetValue(IconIndentProperty, value); }
        }
    }
}
