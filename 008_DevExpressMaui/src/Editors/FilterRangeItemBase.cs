/*
 * Abstract base for range filter form items. It defines bindable appearance settings for the
 * item's editors: background, text, border and focused border colors, font size and box mode. All
 * of them are registered through one shared registrar. It also hides the tap setting inherited
 * from the form item base.
 */
using System.ComponentModel;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors;

public abstract class FilterRangeItemBase : FilterFormItemBase {
    /// <summary>
    /// One registrar with this type as owner. Every property below is created through it.
    /// </summary>
    static readonly BindableRegistrar<FilterRangeItemBase> builder = BindableRegistrar.New<FilterRangeItemBase>();
    public static readonly BindableProperty EditorBackgroundColorProperty = builder.Create(it => it.EditorBackgroundColor).AsProperty();
    public Color EditorBackgroundColor {
        get { return (Color)GetValue(EditorBackgroundColorProperty); }
        set { SetValue(EditorBackgroundColorProperty, value); }
    }
    public static readonly BindableProperty EditorTextColorProperty = builder.Create(it => it.EditorTextColor).AsProperty();
    public Color EditorTextColor {
        get { return (Color)GetValue(EditorTextColorProperty); }
        set { SetValue(EditorTextColorProperty, value); }
    }
    public static readonly BindableProperty EditorBorderColorProperty = builder.Create(it => it.EditorBorderColor).AsProperty();
    public Color EditorBorderColor {
        get { return (Color)GetValue(EditorBorderColorProperty); }
        set { SetValue(EditorBorderColorProperty, value); }
    }
    public static readonly BindableProperty EditorFocusedBorderColorProperty = builder.Create(it => it.EditorFocusedBorderColor).AsProperty();
    public Color EditorFocusedBorderColor {
        get { return (Color)GetValue(EditorFocusedBorderColorProperty); }
        set { SetValue(EditorFocusedBorderColorProperty, value); }
    }
    /// <summary>
    /// Internal, unlike the other editor settings. The TypeConverter attribute lets string values
    /// be converted to a double through FontSizeConverter.
    /// </summary>
    internal static readonly BindableProperty EditorTextFontSizeProperty = builder.Create(it => it.EditorTextFontSize).AsProperty();
    [TypeConverter(typeof(FontSizeConverter))]
    internal double EditorTextFontSize {
        get { return (double)GetValue(EditorTextFontSizeProperty); }
        set { SetValue(EditorTextFontSizeProperty, value); }
    }
    /// <summary>
    /// The only property here with an explicit default, Outlined. The others keep the registrar's
    /// default.
    /// </summary>
    public static readonly BindableProperty EditorBoxModeProperty = builder.Create(it => it.EditorBoxMode)
        .WithDefaultValue(BoxMode.Outlined).AsProperty();
    public BoxMode EditorBoxMode {
        get { return (BoxMode)GetValue(EditorBoxModeProperty); }
        set { SetValue(EditorBoxModeProperty, value); }
    }
    /// <summary>
    /// Hidden from editor IntelliSense and made read-only here. It only reports the value computed
    /// by the base class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public new bool AllowTap => base.AllowTap;
    /// <summary>
    /// Returning null means this type supplies no bindable property for AllowTap.
    /// </summary>
    protected override BindableProperty AllowTapVirtualProperty => null;
}
