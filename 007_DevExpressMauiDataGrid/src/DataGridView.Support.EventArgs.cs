/*
 * Argument objects for the grid's events, through which handlers read a row, cell, column, drag or
 * scroll position and sometimes write back a decision. Most of the classes keep read-only public
 * properties and have an internal Set that fills them all at once, so the grid can refill one
 * instance for each raise; Clear drops the object references the instance still holds once a raise
 * is done. The values handlers write back are Visible, Result, DisplayText, Values, the cell
 * colors and font size, and the inherited Cancel. AutoGeneratingColumnEventArgs and
 * CustomSortEventArgs instead take their column in the constructor, and CustomizeCellEventArgs and
 * CustomUniqueValuesEventArgs are filled through internal setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.DataGrid {
    /// <summary>
    /// A handler can set the inherited Cancel; the column is fixed when the object is made, so each
    /// instance describes one column.
    /// </summary>
    public class AutoGeneratingColumnEventArgs : CancelEventArgs {
        public AutoGeneratingColumnEventArgs(GridColumn column) {
            Column = column;
        }
        public GridColumn Column { get; }
    }

    /// <summary>Reused for every row: Visible comes in as the grid's decision and goes out as the handler's.</summary>
    public class CustomFilterEventArgs : EventArgs {
        public int SourceIndex { get; private set; }
        public object Item { get; private set; }
        public bool Visible { get; set; }
        /// <summary>
        /// All three values are overwritten on every call, so nothing from the previous row stays
        /// behind in the reused object.
        /// </summary>
        internal void Set(int sourceIndex, object item, bool visible) {
            SourceIndex = sourceIndex;
            Item = item;
            Visible = visible;
        }
        /// <summary>
        /// Only the item reference is dropped; SourceIndex and Visible keep their last values.
        /// </summary>
        internal void Clear() {
            Item = null;
        }
    }

    /// <summary>One comparison of two rows' values; a handler sets Result (negative, 0, positive) to decide it.</summary>
    public class CustomSortEventArgs : EventArgs {
        /// <summary>
        /// The column is fixed at construction, so one instance can be reused only for comparisons
        /// within that column.
        /// </summary>
        internal CustomSortEventArgs(GridColumn column) {
            Column = column;
        }
        public GridColumn Column { get; }
        public int SourceIndex1 { get; private set; }
        public int SourceIndex2 { get; private set; }
        public object Value1 { get; private set; }
        public object Value2 { get; private set; }
        /// <summary>
        /// Null means no handler decided this comparison.
        /// </summary>
        public int? Result { get; set; }
        internal void Set(int sourceIndex1, int sourceIndex2, object value1, object value2) {
            SourceIndex1 = sourceIndex1;
            SourceIndex2 = sourceIndex2;
            Value1 = value1;
            Value2 = value2;
            // Resetting Result on each call keeps one comparison's answer from carrying over into
            // the next one made with the same object.
            Result = null;
        }
        /// <summary>
        /// The two values are released; the source indexes and Result stay as they were.
        /// </summary>
        internal void Clear() {
            Value1 = null;
            Value2 = null;
        }
    }

    public class CustomizeCellEventArgs : EventArgs {
        public int RowHandle { get; internal set; }
        public string FieldName { get; internal set; }
        public object Value { get; internal set; }
        /// <summary>
        /// DisplayText is the only member a handler can set; the row, field and value are filled by
        /// the grid through internal setters.
        /// </summary>
        public string DisplayText { get; set; }
    }

    internal class CustomUniqueValuesEventArgs : EventArgs {
        public string FieldName { get; internal set; }
        /// <summary>
        /// Values has a public setter, so a handler can replace the whole list and not only change
        /// its contents.
        /// </summary>
        public IList<object> Values { get; set; }
    }

    public class DataGridViewScrolledEventArgs : EventArgs {
        public double DeltaX { get; private set; }
        public double DeltaY { get; private set; }
        public double OffsetX { get; private set; }
        public double OffsetY { get; private set; }
        public int FirstVisibleRowHandle { get; private set; }
        public int LastVisibleRowHandle { get; private set; }
        public double ViewportWidth { get; private set; }
        public double ViewportHeight { get; private set; }
        public double ExtentWidth { get; private set; }
        public double ExtentHeight { get; private set; }
        /// <summary>
        /// All ten values are replaced together, so a reused instance never mixes the figures of
        /// two scroll events.
        /// </summary>
        internal void Set(double deltaX, double deltaY, double offsetX, double offsetY, int firstVisibleRowHandle, int lastVisibleRowHandle, double viewportWidth, double viewportHeight, double extentWidth, double extentHeight) {
            DeltaX = deltaX;
            DeltaY = deltaY;
            OffsetX = offsetX;
            OffsetY = offsetY;
            FirstVisibleRowHandle = firstVisibleRowHandle;
            LastVisibleRowHandle = lastVisibleRowHandle;
            ViewportWidth = viewportWidth;
            ViewportHeight = viewportHeight;
            ExtentWidth = extentWidth;
            ExtentHeight = extentHeight;
        }
    }

    /// <summary>A finished drag: the dragged row and the row it was dropped on.</summary>
    public class CompleteRowDragDropEventArgs : EventArgs {
        public int RowHandle { get; private set; }
        public object DragItem { get; private set; }
        public int DropRowHandle { get; private set; }
        public object DropItem { get; private set; }
        /// <summary>
        /// Both items are looked up through grid.GetRowItem when Set runs, not when a handler reads
        /// them.
        /// </summary>
        internal void Set(DataGridView grid, int fromRowHandle, int toRowHandle) {
            RowHandle = fromRowHandle;
            DragItem = grid.GetRowItem(fromRowHandle);
            DropRowHandle = toRowHandle;
            DropItem = grid.GetRowItem(toRowHandle);
        }
        /// <summary>
        /// The item references are dropped; the two row handles keep their values.
        /// </summary>
        internal void Clear() {
            DragItem = null;
            DropItem = null;
        }
    }

    public class EditorShownEventArgs : EventArgs {
        public VisualElement Editor { get; private set; }
        public int RowHandle { get; private set; }
        public string FieldName { get; private set; }
        public object Item { get; private set; }
        public object Value { get; private set; }
        internal void Set(VisualElement editor, int rowHandle, string fieldName, object item, object value) {
            Editor = editor;
            RowHandle = rowHandle;
            FieldName = fieldName;
            Item = item;
            Value = value;
        }
        /// <summary>
        /// Editor, Item and Value are released; RowHandle and FieldName keep their last values.
        /// </summary>
        internal void Clear() {
            Editor = null;
            Item = null;
            Value = null;
        }
    }

    /// <summary>
    /// A cell's look before it is drawn: starts from the column's appearance, and a handler may change
    /// it. The row item is read only when the handler asks for it.
    /// </summary>
    public class CustomCellAppearanceEventArgs : EventArgs {
        /// <summary>
        /// Each read of Item calls this getter again, so the row item is fetched only if a handler
        /// reads it, and once more for each further read.
        /// </summary>
        Func<object> getItem;
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        /// <summary>
        /// Through ?. this gives null once Clear has dropped the column.
        /// </summary>
        public string FieldName => Column?.FieldName;
        public bool IsSelected { get; private set; }
        public object Item => getItem?.Invoke();
        public Color BackgroundColor { get; set; }
        public Color FontColor { get; set; }
        public double FontSize { get; set; }
        /// <summary>
        /// The three look values start from the column's actual appearance; whatever a handler
        /// leaves in them after the raise is what the grid can read back.
        /// </summary>
        internal void Set(GridColumnActualAppearance appearance, int rowHandle, GridColumn column, bool isSelected, Func<object> getItem) {
            RowHandle = rowHandle;
            Column = column;
            IsSelected = isSelected;
            this.getItem = getItem;
            BackgroundColor = appearance.BackgroundColor;
            FontColor = appearance.FontColor;
            FontSize = appearance.FontSize;
        }
        /// <summary>Drops the column and the item getter; the colors stay for the caller to read.</summary>
        internal void Clear() {
            Column = null;
            getItem = null;
        }
    }
}
