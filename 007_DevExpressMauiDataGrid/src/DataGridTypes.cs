/*
 * Defines the data grid's public value types: enums for elements, modes and fixing, a cell
 * identity compared by row handle and field name, a reusable holder for what a cell shows, a
 * column layout that raises LayoutChanged when a row or column definition changes size, and
 * appearance classes whose unset values fall back. GridColumnActualAppearance resolves a column's
 * look by taking the column's own color or font size first and the owning grid's CellAppearance
 * second.
 */
using System;
using System.ComponentModel;
using DevExpress.Maui.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.DataGrid {
    public enum DataGridElement { Row, Header, GroupRow, TotalSummary }
    public enum AutoGenerateColumnsMode { None, Bind, Add, Replace }
    public enum EditorShowMode { Default, Tap, DoubleTap, TapSelectedRow }
    public enum SelectionMode { None, Single }
    public enum GridSortMode { Single, Multiple }
    public enum FixedStyle { None, Start, End }
    public enum RestoreCollectionsMode { Auto, Always, Never }

    /// <summary>A cell: the row handle and the column's field name; ColumnIndex is its visible column.</summary>
    public class CellIndex : IEquatable<CellIndex> {
        /// <summary>
        /// InvalidIndex pairs InvalidRowHandle with a null field name; since equality ignores
        /// ColumnIndex, any index with that handle and a null field name equals it whatever its
        /// ColumnIndex.
        /// </summary>
        public static readonly CellIndex InvalidIndex = new CellIndex(DataGridView.InvalidRowHandle, null);
        public CellIndex(int rowHandle, string fieldName) {
            RowHandle = rowHandle;
            FieldName = fieldName;
        }
        public int RowHandle { get; }
        public string FieldName { get; }
        /// <summary>
        /// ColumnIndex is mutable but left out of Equals and GetHashCode, so setting it after an
        /// index is used as a hash key does not lose the entry.
        /// </summary>
        public int ColumnIndex { get; set; } = -1;
        /// <summary>Two indexes are the same cell when row handle and field name match.</summary>
        public bool Equals(CellIndex other) => other is not null && RowHandle == other.RowHandle && FieldName == other.FieldName;
        public override bool Equals(object obj) => Equals(obj as CellIndex);
        /// <summary>
        /// The hash combines exactly the two parts Equals compares, so equal cells always hash
        /// alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(RowHandle, FieldName);
    }

    /// <summary>What a cell shows: reused for other cells as rows are drawn.</summary>
    public class CellData {
        public CellIndex Index { get; internal set; }
        /// <summary>
        /// RowHandle and FieldName read through Index, so they throw NullReferenceException until
        /// Index has been set.
        /// </summary>
        public int RowHandle => Index.RowHandle;
        public string FieldName => Index.FieldName;
        public object Item { get; internal set; }
        public object Value { get; internal set; }
        public string DisplayText { get; internal set; }
        public bool IsSelected { get; internal set; }
        public bool IsValueChanged { get; internal set; }
    }

    /// <summary>
    /// A layout of columns in cells of a grid: a column shows at its Row and Column and spans
    /// RowSpan and ColumnSpan cells.
    /// </summary>
    public class AdvancedColumnLayout : BindableObject {
        public AdvancedColumnLayout() {
            // A size change in either definition collection is forwarded as one LayoutChanged
            // event, so listeners need not watch both collections.
            RowDefinitions.ItemSizeChanged += (s, e) => RaiseLayoutChanged();
            ColumnDefinitions.ItemSizeChanged += (s, e) => RaiseLayoutChanged();
        }
        public RowDefinitionCollection RowDefinitions { get; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; } = new ColumnDefinitionCollection();
        public event EventHandler LayoutChanged;
        void RaiseLayoutChanged() => LayoutChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Shared look of one kind of grid element; a value left unset keeps the grid's default.</summary>
    public abstract class DataGridItemAppearanceBase : AppearanceBase {
        /// <summary>
        /// Colors default to null, which marks them unset; every change goes through RaiseChanged
        /// so owners of the appearance can refresh.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(DataGridItemAppearanceBase), null, propertyChanged: (b, o, n) => RaiseChanged<DataGridItemAppearanceBase, object>((DataGridItemAppearanceBase)b, o, n));
        public static readonly BindableProperty FontColorProperty = BindableProperty.Create(nameof(FontColor), typeof(Color), typeof(DataGridItemAppearanceBase), null, propertyChanged: (b, o, n) => RaiseChanged<DataGridItemAppearanceBase, object>((DataGridItemAppearanceBase)b, o, n));
        /// <summary>
        /// FontSize defaults to -1 as its unset marker; the actual-appearance code treats only
        /// positive sizes as set.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(DataGridItemAppearanceBase), -1d, propertyChanged: (b, o, n) => RaiseChanged<DataGridItemAppearanceBase, object>((DataGridItemAppearanceBase)b, o, n));
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Color FontColor { get => (Color)GetValue(FontColorProperty); set => SetValue(FontColorProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
    }
    public class CellAppearance : DataGridItemAppearanceBase { }
    public class ColumnHeaderAppearance : DataGridItemAppearanceBase { }
    public class GroupRowAppearance : DataGridItemAppearanceBase { }
    public class TotalSummaryAppearance : DataGridItemAppearanceBase { }
    public class SwipeItemAppearance : DataGridItemAppearanceBase { }

    /// <summary>The look a column's cells get: the column's own values, else the grid's cell appearance.</summary>
    public class GridColumnActualAppearance {
        readonly GridColumn column;
        internal GridColumnActualAppearance(GridColumn column) {
            this.column = column;
        }
        /// <summary>
        /// Owner can be null for a column not yet in a grid, in which case the fallbacks below give
        /// null colors and a FontSize of -1.
        /// </summary>
        CellAppearance GridAppearance => column.Owner?.CellAppearance;
        public Color BackgroundColor => column.BackgroundColor ?? GridAppearance?.BackgroundColor;
        public Color FontColor => column.FontColor ?? GridAppearance?.FontColor;
        /// <summary>
        /// Example: column FontSize 0 with grid FontSize 14 gives 14; column FontSize 12 gives 12;
        /// no owner and column 0 gives -1.
        /// </summary>
        public double FontSize => column.FontSize > 0 ? column.FontSize : GridAppearance?.FontSize ?? -1;
    }
}
