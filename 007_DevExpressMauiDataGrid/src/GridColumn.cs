/*
 * Describes one grid column as a set of bindable properties. Every change to one of them is
 * passed, with the property's name, to the owning DataGridView through OnColumnPropertyChanged, so
 * the grid can update what that property affects. The abstract base also holds event-argument
 * objects that are made once per column and reused, a read-only state combined with the grid's,
 * and the text formatting of cell values. TextColumn and CheckBoxColumn differ only in the
 * in-place editor they build, and each wires its control to write back into the edit row.
 * GridColumnCollection adds lookup by field name and a batch pass over all columns.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataGrid.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.DataGrid {
    /// <summary>
    /// A column of the grid: the row field it shows (FieldName), its header (Caption), how values are
    /// turned into text (DisplayFormat), its place and look. Changes are reported to the grid.
    /// </summary>
    public abstract class GridColumn : Element {
        /// <summary>
        /// Each property is made through the Create helper below, so all of them share one change
        /// callback. The defaults are as given here: for example, Width starts as a star length,
        /// IsVisible as true and AllowSort as null.
        /// </summary>
        public static readonly BindableProperty FieldNameProperty = Create(nameof(FieldName), typeof(string), null);
        public static readonly BindableProperty CaptionProperty = Create(nameof(Caption), typeof(string), null);
        public static readonly BindableProperty DisplayFormatProperty = Create(nameof(DisplayFormat), typeof(string), null);
        public static readonly BindableProperty WidthProperty = Create(nameof(Width), typeof(GridLength), GridLength.Star);
        public static readonly BindableProperty IsVisibleProperty = Create(nameof(IsVisible), typeof(bool), true);
        public static readonly BindableProperty IsReadOnlyProperty = Create(nameof(IsReadOnly), typeof(bool), false);
        public static readonly BindableProperty AllowSortProperty = Create(nameof(AllowSort), typeof(bool?), null);
        public static readonly BindableProperty SortOrderProperty = Create(nameof(SortOrder), typeof(DataSortOrder), DataSortOrder.None);
        public static readonly BindableProperty FixedStyleProperty = Create(nameof(FixedStyle), typeof(FixedStyle), FixedStyle.None);
        public static readonly BindableProperty FilterModeProperty = Create(nameof(FilterMode), typeof(DataFilterMode), DataFilterMode.Value);
        public static readonly BindableProperty AutoFilterValueProperty = Create(nameof(AutoFilterValue), typeof(object), null);
        public static readonly BindableProperty RowProperty = Create(nameof(Row), typeof(int), 0);
        public static readonly BindableProperty ColumnProperty = Create(nameof(Column), typeof(int), 0);
        public static readonly BindableProperty RowSpanProperty = Create(nameof(RowSpan), typeof(int), 1);
        public static readonly BindableProperty ColumnSpanProperty = Create(nameof(ColumnSpan), typeof(int), 1);
        public static readonly BindableProperty HeaderBackgroundColorProperty = Create(nameof(HeaderBackgroundColor), typeof(Color), null);
        public static readonly BindableProperty BackgroundColorProperty = Create(nameof(BackgroundColor), typeof(Color), null);
        public static readonly BindableProperty FontColorProperty = Create(nameof(FontColor), typeof(Color), null);
        public static readonly BindableProperty FontSizeProperty = Create(nameof(FontSize), typeof(double), -1d);
        public static readonly BindableProperty HorizontalContentAlignmentProperty = Create(nameof(HorizontalContentAlignment), typeof(TextAlignment), TextAlignment.Start);
        public static readonly BindableProperty VerticalContentAlignmentProperty = Create(nameof(VerticalContentAlignment), typeof(TextAlignment), TextAlignment.Center);

        /// <summary>
        /// The property name is captured in the callback, so the owner learns which property
        /// changed, but not the old or new value. While Owner is null, changes are not reported at
        /// all.
        /// </summary>
        static BindableProperty Create(string name, Type type, object defaultValue) =>
            BindableProperty.Create(name, type, typeof(GridColumn), defaultValue, propertyChanged: (b, o, n) => ((GridColumn)b).Owner?.OnColumnPropertyChanged((GridColumn)b, name));

        /// <summary>
        /// These are the event-argument objects for the custom sort, group, unbound data and
        /// display-text events. Each is created on first read by the properties below and returned
        /// for every later read on this column.
        /// </summary>
        CustomSortEventArgs customSortEventArgs;
        CustomGroupEventArgs customGroupEventArgs;
        CustomUnboundDataEventArgs customUnboundDataEventArgs;
        CustomGroupDisplayTextEventArgs customGroupDisplayTextEventArgs;
        CustomCellDisplayTextEventArgs customCellDisplayTextEventArgs;

        /// <summary>
        /// ActualAppearance is bound to this column at construction and is get-only, so it is never
        /// null.
        /// </summary>
        protected GridColumn() {
            ActualAppearance = new GridColumnActualAppearance(this);
        }

        public string FieldName { get => (string)GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
        public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public string DisplayFormat { get => (string)GetValue(DisplayFormatProperty); set => SetValue(DisplayFormatProperty, value); }
        /// <summary>
        /// The type converter lets Width be given as text, for example in XAML.
        /// </summary>
        [TypeConverter(typeof(GridLengthTypeConverter))]
        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
        /// <summary>Null follows the grid's AllowSort.</summary>
        public bool? AllowSort { get => (bool?)GetValue(AllowSortProperty); set => SetValue(AllowSortProperty, value); }
        public DataSortOrder SortOrder { get => (DataSortOrder)GetValue(SortOrderProperty); set => SetValue(SortOrderProperty, value); }
        public FixedStyle FixedStyle { get => (FixedStyle)GetValue(FixedStyleProperty); set => SetValue(FixedStyleProperty, value); }
        public DataFilterMode FilterMode { get => (DataFilterMode)GetValue(FilterModeProperty); set => SetValue(FilterModeProperty, value); }
        /// <summary>The value typed in the auto-filter row: rows are filtered by it.</summary>
        public object AutoFilterValue { get => GetValue(AutoFilterValueProperty); set => SetValue(AutoFilterValueProperty, value); }
        public int Row { get => (int)GetValue(RowProperty); set => SetValue(RowProperty, value); }
        public int Column { get => (int)GetValue(ColumnProperty); set => SetValue(ColumnProperty, value); }
        public int RowSpan { get => (int)GetValue(RowSpanProperty); set => SetValue(RowSpanProperty, value); }
        public int ColumnSpan { get => (int)GetValue(ColumnSpanProperty); set => SetValue(ColumnSpanProperty, value); }
        public Color HeaderBackgroundColor { get => (Color)GetValue(HeaderBackgroundColorProperty); set => SetValue(HeaderBackgroundColorProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Color FontColor { get => (Color)GetValue(FontColorProperty); set => SetValue(FontColorProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public TextAlignment HorizontalContentAlignment { get => (TextAlignment)GetValue(HorizontalContentAlignmentProperty); set => SetValue(HorizontalContentAlignmentProperty, value); }
        public TextAlignment VerticalContentAlignment { get => (TextAlignment)GetValue(VerticalContentAlignmentProperty); set => SetValue(VerticalContentAlignmentProperty, value); }

        public GridColumnActualAppearance ActualAppearance { get; }
        /// <summary>The header text: the caption, else the field name.</summary>
        public string ActualCaption => Caption ?? FieldName;

        /// <summary>
        /// This is the grid that gets change reports; while it is null, property changes go
        /// unreported.
        /// </summary>
        internal DataGridView Owner { get; set; }
        internal bool IsAutoGenerated { get; set; }
        internal bool HasFixedSeparator { get; set; }
        /// <summary>The grid's IsReadOnly, which makes every column read-only.</summary>
        internal bool IsParentReadOnly { get; set; }
        /// <summary>
        /// This is true when either the column or its grid is read-only, so the column's own
        /// IsReadOnly cannot override a read-only grid.
        /// </summary>
        internal bool IsActuallyReadOnly => IsReadOnly || IsParentReadOnly;

        internal CustomSortEventArgs CustomSortEventArgs => customSortEventArgs ??= new CustomSortEventArgs(this);
        internal CustomGroupEventArgs CustomGroupEventArgs => customGroupEventArgs ??= new CustomGroupEventArgs(this);
        internal CustomUnboundDataEventArgs CustomUnboundDataEventArgs => customUnboundDataEventArgs ??= new CustomUnboundDataEventArgs(this);
        internal CustomGroupDisplayTextEventArgs CustomGroupDisplayTextEventArgs => customGroupDisplayTextEventArgs ??= new CustomGroupDisplayTextEventArgs(this);
        internal CustomCellDisplayTextEventArgs CustomCellDisplayTextEventArgs => customCellDisplayTextEventArgs ??= new CustomCellDisplayTextEventArgs(this);

        /// <summary>The value as text by DisplayFormat (see DisplayFormatHelper).</summary>
        internal virtual string GetDisplayText(object value) => DisplayFormatHelper.Format(DisplayFormat, value);
        /// <summary>
        /// The in-place editor of a cell: it shows the edited value and writes what the user enters
        /// back to it.
        /// </summary>
        internal abstract View CreateEditor(EditRowViewModel editRow);
    }

    public class TextColumn : GridColumn {
        internal override View CreateEditor(EditRowViewModel editRow) {
            // The Entry shows the current value as text; a null value sets no text.
            var entry = new Entry { Text = editRow.Value?.ToString(), HorizontalTextAlignment = HorizontalContentAlignment };
            // Every text change writes the raw string into the edit row, so conversion to the
            // field's type is left to whoever reads Value. For example, typing 12 stores "1" and
            // then "12".
            entry.TextChanged += (s, e) => editRow.Value = e.NewTextValue;
            return entry;
        }
    }

    public class CheckBoxColumn : GridColumn {
        internal override View CreateEditor(EditRowViewModel editRow) {
            // Only a boxed true checks the box; null, false, or a value of another type such as
            // the string "true" leaves it unchecked.
            var checkBox = new CheckBox { IsChecked = editRow.Value is true };
            // Each toggle writes a bool back, so after the first change Value holds a bool even if
            // it started as null.
            checkBox.CheckedChanged += (s, e) => editRow.Value = e.Value;
            return checkBox;
        }
    }

    /// <summary>The grid's columns; a column is found by its field name with the string indexer.</summary>
    public class GridColumnCollection : ObservableCollectionCore<GridColumn> {
        /// <summary>The first column showing the field, or null.</summary>
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        /// <summary>Runs the action on every column; with lockUpdate the collection reports one Reset afterwards.</summary>
        internal void ForEach(Action<GridColumn> action, bool lockUpdate) {
            // Without lockUpdate, no update bracket is opened, so changes the action makes are
            // reported as the collection normally reports them.
            if(lockUpdate) BeginUpdate();
            try {
                // The loop iterates a snapshot, so the action may add, remove or move columns
                // without breaking it. Columns added during the pass are not visited.
                foreach(var column in this.ToList())
                    action(column);
            } finally {
                // This runs in finally, so an action that throws still closes the update bracket
                // opened above.
                if(lockUpdate) EndUpdate();
            }
        }
    }
}
