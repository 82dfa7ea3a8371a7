/*
 * Support types for the data form. Enums give the commit moment, label placement and length unit.
 * An interface supplies picker lists by property name. Event-argument classes carry a field's
 * value check, the check of the whole form, and each generated item. DataFormGroup holds per-group
 * settings as bindable properties, with NaN, null or the form's default padding meaning unset.
 * DataFormViewActualAppearance reads the form's effective looks, with theme colour keys for
 * colours. In the internal namespace, a type converter reads item lengths from XAML strings. The
 * items collection keeps each item's Parent pointing at the form while the item is in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.DataForm {
    /// <summary>When an edited value reaches the object (or is checked): on Commit/Validate only, as it is typed, or when its editor loses focus.</summary>
    public enum CommitMode { Manually, Input, LostFocus }
    /// <summary>
    /// Left puts an editor's label beside it; Top puts the label above it.
    /// </summary>
    public enum DataFormLabelPosition { Left, Top }
    /// <summary>
    /// Absolute lengths are in device-independent units. Star lengths are shares of the row;
    /// DataFormItemLengthConverter produces both.
    /// </summary>
    public enum DataFormItemLengthUnitType { Absolute, Star }

    /// <summary>Gives the picker of a field its list (the combo box items of a field without an ItemsSource of their own).</summary>
    public interface IPickerSourceProvider {
        /// <summary>
        /// Called with the name of the field whose picker needs a list. The returned sequence is
        /// used as that picker's items.
        /// </summary>
        System.Collections.IEnumerable GetSource(string propertyName);
    }

    public delegate void DataFormPropertyValidationEventHandler(object sender, DataFormPropertyValidationEventArgs e);
    public delegate void DataFormValidationEventHandler(object sender, DataFormValidationEventArgs e);
    public delegate void DataFormPropertyGenerationEventHandler(object sender, DataFormPropertyGenerationEventArgs e);

    /// <summary>A field's new value before it is written: a handler reports a failure through HasError and ErrorText.</summary>
    public class DataFormPropertyValidationEventArgs : EventArgs {
        /// <summary>
        /// The three values are fixed at construction. Only HasError and ErrorText are meant to be
        /// written by a handler.
        /// </summary>
        public DataFormPropertyValidationEventArgs(string propertyName, object newValue, object previousValue) {
            PropertyName = propertyName;
            NewValue = newValue;
            PreviousValue = previousValue;
        }
        public string PropertyName { get; }
        public object NewValue { get; }
        public object PreviousValue { get; }
        /// <summary>
        /// False until a handler sets it, so a check with no handler counts as passed.
        /// </summary>
        public bool HasError { get; set; }
        public string ErrorText { get; set; }
    }

    /// <summary>All the form's values together with the object: a handler adds an error text by field name to Errors.</summary>
    public class DataFormValidationEventArgs : EventArgs {
        /// <summary>
        /// Values maps field names to the values the form holds. DataObject is the bound object,
        /// which may still have its earlier values.
        /// </summary>
        public DataFormValidationEventArgs(IReadOnlyDictionary<string, object> values, object dataObject) {
            Values = values;
            DataObject = dataObject;
        }
        public IReadOnlyDictionary<string, object> Values { get; }
        public object DataObject { get; }
        /// <summary>
        /// Starts empty. Errors["Name"] = text overwrites an earlier entry, while Add with an
        /// existing key throws ArgumentException.
        /// </summary>
        public Dictionary<string, string> Errors { get; } = new Dictionary<string, string>();
        /// <summary>
        /// True as soon as any field has an entry, even one whose text is null or empty.
        /// </summary>
        public bool HasErrors => Errors.Count > 0;
    }

    /// <summary>An item generated for a property of DataObject, before the form shows it: a handler may change it.</summary>
    public class DataFormPropertyGenerationEventArgs : EventArgs {
        /// <summary>
        /// The item is read-only as a reference, but a handler may change the item's own
        /// properties.
        /// </summary>
        public DataFormPropertyGenerationEventArgs(DataFormItem item) { Item = item; }
        public DataFormItem Item { get; }
    }

    /// <summary>
    /// The settings of the group of items whose GroupName is GroupName. Unset sizes are NaN, unset paddings
    /// DataFormView.DefaultPadding and unset flags null: the form's values stand in for them.
    /// </summary>
    public class DataFormGroup : BindableObject {
        /// <summary>
        /// Registers each bindable property from a lambda that names the CLR property, so the
        /// property names below follow the lambdas.
        /// </summary>
        static readonly BindableRegistrar<DataFormGroup> builder = BindableRegistrar.New<DataFormGroup>();
        public static readonly BindableProperty GroupNameProperty = builder.Create(it => it.GroupName).AsProperty();
        public static readonly BindableProperty HeaderTextProperty = builder.Create(it => it.HeaderText).AsProperty();
        public static readonly BindableProperty IsCollapsedProperty = builder.Create(it => it.IsCollapsed).AsProperty();
        public static readonly BindableProperty AllowCollapseProperty = builder.Create(it => it.AllowCollapse).AsProperty();
        public static readonly BindableProperty IsHeaderVisibleProperty = builder.Create(it => it.IsHeaderVisible).AsProperty();
        public static readonly BindableProperty HeaderFontFamilyProperty = builder.Create(it => it.HeaderFontFamily).AsProperty();
        /// <summary>
        /// NaN marks an unset size. NaN never compares equal, not even to itself, so an unset value
        /// can only be found with double.IsNaN.
        /// </summary>
        public static readonly BindableProperty HeaderFontSizeProperty = builder.Create(it => it.HeaderFontSize).WithDefaultValue(double.NaN).AsProperty();
        public static readonly BindableProperty HeaderFontAttributesProperty = builder.Create(it => it.HeaderFontAttributes).AsProperty();
        public static readonly BindableProperty HeaderTextColorProperty = builder.Create(it => it.HeaderTextColor).AsProperty();
        public static readonly BindableProperty HeaderBackgroundColorProperty = builder.Create(it => it.HeaderBackgroundColor).AsProperty();
        public static readonly BindableProperty ContentBackgroundColorProperty = builder.Create(it => it.ContentBackgroundColor).AsProperty();
        /// <summary>
        /// An unset padding equals DataFormView.DefaultPadding. A group set explicitly to that same
        /// value cannot be told apart from one left unset.
        /// </summary>
        public static readonly BindableProperty HeaderPaddingProperty = builder.Create(it => it.HeaderPadding).WithDefaultValue(DataFormView.DefaultPadding).AsProperty();
        public static readonly BindableProperty ContentPaddingProperty = builder.Create(it => it.ContentPadding).WithDefaultValue(DataFormView.DefaultPadding).AsProperty();
        public static readonly BindableProperty RowSeparatorColorProperty = builder.Create(it => it.RowSeparatorColor).AsProperty();
        /// <summary>
        /// Like HeaderFontSize, NaN means unset and the form's separator thickness is used.
        /// </summary>
        public static readonly BindableProperty RowSeparatorThicknessProperty = builder.Create(it => it.RowSeparatorThickness).WithDefaultValue(double.NaN).AsProperty();
        public static readonly BindableProperty IsLastRowSeparatorVisibleProperty = builder.Create(it => it.IsLastRowSeparatorVisible).AsProperty();
        public static readonly BindableProperty EditorHorizontalSpacingProperty = builder.Create(it => it.EditorHorizontalSpacing).WithDefaultValue(double.NaN).AsProperty();
        public static readonly BindableProperty CustomHeaderProperty = builder.Create(it => it.CustomHeader).AsProperty();

        internal static void Init() { }

        public string GroupName { get => (string)GetValue(GroupNameProperty); set => SetValue(GroupNameProperty, value); }
        public string HeaderText { get => (string)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
        public bool IsCollapsed { get => (bool)GetValue(IsCollapsedProperty); set => SetValue(IsCollapsedProperty, value); }
        /// <summary>
        /// A nullable flag: null leaves the choice to the form, while true or false overrides it
        /// for this group.
        /// </summary>
        public bool? AllowCollapse { get => (bool?)GetValue(AllowCollapseProperty); set => SetValue(AllowCollapseProperty, value); }
        public bool? IsHeaderVisible { get => (bool?)GetValue(IsHeaderVisibleProperty); set => SetValue(IsHeaderVisibleProperty, value); }
        public string HeaderFontFamily { get => (string)GetValue(HeaderFontFamilyProperty); set => SetValue(HeaderFontFamilyProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML give this as a number or as a named size.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double HeaderFontSize { get => (double)GetValue(HeaderFontSizeProperty); set => SetValue(HeaderFontSizeProperty, value); }
        /// <summary>
        /// Null leaves the font attributes to the form's group header setting.
        /// </summary>
        public FontAttributes? HeaderFontAttributes { get => (FontAttributes?)GetValue(HeaderFontAttributesProperty); set => SetValue(HeaderFontAttributesProperty, value); }
        public Color HeaderTextColor { get => (Color)GetValue(HeaderTextColorProperty); set => SetValue(HeaderTextColorProperty, value); }
        public Color HeaderBackgroundColor { get => (Color)GetValue(HeaderBackgroundColorProperty); set => SetValue(HeaderBackgroundColorProperty, value); }
        public Color ContentBackgroundColor { get => (Color)GetValue(ContentBackgroundColorProperty); set => SetValue(ContentBackgroundColorProperty, value); }
        public Thickness HeaderPadding { get => (Thickness)GetValue(HeaderPaddingProperty); set => SetValue(HeaderPaddingProperty, value); }
        public Thickness ContentPadding { get => (Thickness)GetValue(ContentPaddingProperty); set => SetValue(ContentPaddingProperty, value); }
        public Color RowSeparatorColor { get => (Color)GetValue(RowSeparatorColorProperty); set => SetValue(RowSeparatorColorProperty, value); }
        public double RowSeparatorThickness { get => (double)GetValue(RowSeparatorThicknessProperty); set => SetValue(RowSeparatorThicknessProperty, value); }
        public bool? IsLastRowSeparatorVisible { get => (bool?)GetValue(IsLastRowSeparatorVisibleProperty); set => SetValue(IsLastRowSeparatorVisibleProperty, value); }
        public double EditorHorizontalSpacing { get => (double)GetValue(EditorHorizontalSpacingProperty); set => SetValue(EditorHorizontalSpacingProperty, value); }
        /// <summary>
        /// A view given here stands for the header of this group.
        /// </summary>
        public View CustomHeader { get => (View)GetValue(CustomHeaderProperty); set => SetValue(CustomHeaderProperty, value); }
    }

    /// <summary>The form's effective looks: a value set on the form, else the theme's colour, else the property's default.</summary>
    public class DataFormViewActualAppearance : EditorsActualAppearance {
        /// <summary>
        /// Only the form creates this, with itself as owner, so every value below is read from that
        /// form's properties.
        /// </summary>
        internal DataFormViewActualAppearance(DataFormView owner) : base(owner) { }
        public string GroupHeaderFontFamily => (string)GetValue(DataFormView.GroupHeaderFontFamilyProperty);
        public double GroupHeaderFontSize => (double)GetValue(DataFormView.GroupHeaderFontSizeProperty);
        public FontAttributes GroupHeaderFontAttributes => (FontAttributes)GetValue(DataFormView.GroupHeaderFontAttributesProperty);
        /// <summary>
        /// The second argument is a theme colour key, used when the form sets no value. Only the
        /// colour properties that pass such a key have a theme fallback.
        /// </summary>
        public Color GroupHeaderTextColor => (Color)GetValue(DataFormView.GroupHeaderTextColorProperty, "Default_Foreground");
        public Color GroupHeaderBackgroundColor => (Color)GetValue(DataFormView.GroupHeaderBackgroundColorProperty);
        public Color GroupContentBackgroundColor => (Color)GetValue(DataFormView.GroupContentBackgroundColorProperty);
        public Thickness GroupHeaderPadding => (Thickness)GetValue(DataFormView.GroupHeaderPaddingProperty);
        public Thickness ContentPadding => (Thickness)GetValue(DataFormView.ContentPaddingProperty);
        public Color RowSeparatorColor => (Color)GetValue(DataFormView.RowSeparatorColorProperty, "EditorStroke");
        public double RowSeparatorThickness => (double)GetValue(DataFormView.RowSeparatorThicknessProperty);
        /// <summary>
        /// Unlike DataFormGroup's nullable flag, the form's effective value is always a plain bool.
        /// </summary>
        public bool IsLastRowSeparatorVisible => (bool)GetValue(DataFormView.IsLastRowSeparatorVisibleProperty);
        public double EditorHorizontalSpacing => (double)GetValue(DataFormView.EditorHorizontalSpacingProperty);
        public Thickness EditorPadding => (Thickness)GetValue(DataFormView.EditorPaddingProperty);
        public DataFormLabelPosition EditorLabelPosition => (DataFormLabelPosition)GetValue(DataFormView.EditorLabelPositionProperty);
        public LayoutAlignment EditorLabelHorizontalAlignment => (LayoutAlignment)GetValue(DataFormView.EditorLabelHorizontalAlignmentProperty);
        public bool ReserveBottomTextLine => (bool)GetValue(DataFormView.ReserveBottomTextLineProperty);
        public GridLength EditorLabelWidth => (GridLength)GetValue(DataFormView.EditorLabelWidthProperty);
        public double EditorLabelMinWidth => (double)GetValue(DataFormView.EditorLabelMinWidthProperty);
        public double EditorLabelMaxWidth => (double)GetValue(DataFormView.EditorLabelMaxWidthProperty);
        /// <summary>
        /// A DataFormItemLength, which in XAML is written in the forms DataFormItemLengthConverter
        /// reads.
        /// </summary>
        public DataFormItemLength EditorWidth => (DataFormItemLength)GetValue(DataFormView.EditorWidthProperty);
        public double EditorMinWidth => (double)GetValue(DataFormView.EditorMinWidthProperty);
        public double EditorMaxWidth => (double)GetValue(DataFormView.EditorMaxWidthProperty);
        public double EditorLabelIndent => (double)GetValue(DataFormView.EditorLabelIndentProperty);
        public string EditorLabelFontFamily => (string)GetValue(DataFormView.EditorLabelFontFamilyProperty);
        public double EditorLabelFontSize => (double)GetValue(DataFormView.EditorLabelFontSizeProperty);
        public FontAttributes EditorLabelFontAttributes => (FontAttributes)GetValue(DataFormView.EditorLabelFontAttributesProperty);
        public string EditorBottomTextFontFamily => (string)GetValue(DataFormView.EditorBottomTextFontFamilyProperty);
        public double EditorBottomTextFontSize => (double)GetValue(DataFormView.EditorBottomTextFontSizeProperty);
        public FontAttributes EditorBottomTextFontAttributes => (FontAttributes)GetValue(DataFormView.EditorBottomTextFontAttributesProperty);
        public Color EditorLabelColor => (Color)GetValue(DataFormView.EditorLabelColorProperty, "Default_Foreground");
        public Color EditorHelpTextColor => (Color)GetValue(DataFormView.EditorHelpTextColorProperty, "Alt_Foreground");
        /// <summary>
        /// Falls back to the theme's "Validation_Error" colour when the form sets none.
        /// </summary>
        public Color EditorErrorColor => (Color)GetValue(DataFormView.EditorErrorColorProperty, "Validation_Error");
    }
}

namespace DevExpress.Maui.DataForm.Internal {
    /// <summary>
    /// Reads a length as XAML gives it: "*" or "2*" (a share of the row), a number (device-independent units), or
    /// "Default" (the form's length).
    /// </summary>
    public class DataFormItemLengthConverter : TypeConverter {
        /// <summary>
        /// Only strings are handled here. Any other source type is answered by the base class.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // Non-string input goes to TypeConverter.ConvertFrom, which throws
            // NotSupportedException when it cannot convert.
            if(value is not string text)
                return base.ConvertFrom(context, culture, value);
            // Surrounding spaces are dropped, so " 2* " is read the same as "2*".
            text = text.Trim();
            // "Default", "default" and "DEFAULT" all yield the shared Default length.
            if(string.Equals(text, "Default", StringComparison.OrdinalIgnoreCase))
                return DataFormItemLength.Default;
            // "*" is one share. "2*" drops the last character and parses "2", giving two shares.
            // "x*" and "**" throw FormatException from double.Parse.
            if(text.EndsWith("*"))
                return new DataFormItemLength(text.Length == 1 ? 1 : double.Parse(text[..^1], CultureInfo.InvariantCulture), DataFormItemLengthUnitType.Star);
            // Any other text must be a number: "120" gives a length built with the one-argument
            // constructor. The invariant culture makes a point the decimal separator on every
            // device.
            return new DataFormItemLength(double.Parse(text, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>The form's items: each added item belongs to the form (its parent) and takes the form's box mode.</summary>
    class DataFormItemsCollection : ObservableCollection<DataFormItem> {
        readonly DataFormView owner;
        public DataFormItemsCollection(DataFormView owner) { this.owner = owner; }
        /// <summary>
        /// Parent and BoxMode are set before the base call, so CollectionChanged handlers already
        /// see the item attached to the form. The box mode is copied when the item is added; the
        /// collection does not update it afterwards.
        /// </summary>
        protected override void InsertItem(int index, DataFormItem item) {
            item.Parent = owner;
            item.BoxMode = owner.EditorBoxMode;
            base.InsertItem(index, item);
        }
        protected override void SetItem(int index, DataFormItem item) {
            // The replaced item is detached first, so that it no longer reports the form as its
            // Parent.
            this[index].Parent = null;
            item.Parent = owner;
            item.BoxMode = owner.EditorBoxMode;
            base.SetItem(index, item);
        }
        protected override void RemoveItem(int index) {
            // The item is detached while it can still be read at this index, before the base call
            // removes it.
            this[index].Parent = null;
            base.RemoveItem(index);
        }
        protected override void ClearItems() {
            // Items are detached before the base call, because once the collection is cleared it
            // can no longer list them.
            foreach(var item in this)
                item.Parent = null;
            base.ClearItems();
        }
    }

    /// <summary>
    /// A plain collection: unlike the items collection, it sets no parent and copies no settings
    /// onto the groups it holds.
    /// </summary>
    class DataFormGroupsCollection : ObservableCollection<DataFormGroup> { }
}
