// Stand-in for the vendor's native Android grid view (DevExpress.Android.Grid): it pulls what it shows - column
// headers, rows of cell texts, total summary texts and a row's swipe actions - from the adapter the handler gives it,
// keeps the settings the handler sets, and reports gestures to the handler's listener.
//
// Entry points for the host (the phone's screen on a terminal); a DataGridView's native view is its handler's
// PlatformView: (GridView)((IViewHandler)grid.Handler).PlatformView.
//   RowCount, ColumnCount, GetHeaderText(column), GetCellText(row, column), GetTotalSummaryText(column): what it shows;
//   Invalidated: raised whenever the handler asks for a redraw (rebuild, row change, focus, scroll);
//   PerformTap(row, column), PerformDoubleTap(row, column), PerformLongPress(row, column), PerformHeaderTap(column);
//   Swipe(row, isStart): opens a row's start (left) or end (right) swipe actions and returns their captions;
//   PerformSwipeActionTap(row, isStart, index): swipes the row if it is not open and taps one of its actions;
//   PerformPullToRefresh(), PerformLoadMore().
// Rows are visible indexes, 0 for the first row shown; columns are visible column indexes.
using System;
using System.Collections.Generic;
using Android.Content;
using DevExpress.Android.Core;

namespace DevExpress.Android.Grid {
    public enum GridElementType { Row, Header, GroupRow, TotalSummary }

    /// <summary>What the grid view shows, asked for each time a row or panel is drawn.</summary>
    public interface IGridAdapter {
        int RowCount { get; }
        int ColumnCount { get; }
        string GetHeaderText(int column);
        string GetCellText(int row, int column);
        string GetTotalSummaryText(int column);
        IList<string> GetSwipeActions(int row, bool isStart);
    }

    public interface IGridListener {
        void OnTap(int row, int column, GridElementType element);
        void OnTapConfirmed(int row, int column, GridElementType element);
        void OnDoubleTap(int row, int column, GridElementType element);
        void OnLongPress(int row, int column, GridElementType element);
        void OnSwipeActionTap(int row, bool isStart, int index);
        void OnScrolled(int firstVisibleRow, int lastVisibleRow);
        void OnPullToRefresh();
        void OnLoadMore();
    }

    public partial class GridView : DXNativeView {
        public GridView(Context context) : base(context) { }

        public IGridAdapter Adapter { get; set; }
        public IGridListener Listener { get; set; }

        public int RowHeight { get; set; } = -1;
        public int FilterRowHeight { get; set; } = -1;
        public int TotalSummaryHeight { get; set; } = -1;
        public global::Android.Graphics.Color BorderColor { get; set; }
        public int BorderThickness { get; set; }
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public bool HorizontalScrollBarEnabled { get; set; } = true;
        public bool AllowCascadeUpdate { get; set; }
        public bool AllowVirtualHorizontalScrolling { get; set; } = true;
        public bool ReduceHeightToContent { get; set; }
        public bool RequestCustomCellAppearance { get; set; }
        public bool ShowFilterRow { get; set; }
        public bool ShowFilterIcon { get; set; }
        public bool ShowTotalSummary { get; set; }
        public bool PullToRefreshEnabled { get; set; }
        public bool LoadMoreEnabled { get; set; }
        public bool IsRefreshing { get; set; }
        public int FocusedRowIndex { get; set; } = -1;
        public int FirstVisibleRow { get; private set; }
        /// <summary>The row whose swipe actions are open, or -1.</summary>
        public int SwipedRow { get; private set; } = -1;
        public bool SwipedIsStart { get; private set; }

        public event EventHandler Invalidated;

        public int RowCount => Adapter?.RowCount ?? 0;
        public int ColumnCount => Adapter?.ColumnCount ?? 0;
        public string GetHeaderText(int column) => Adapter.GetHeaderText(column);
        public string GetCellText(int row, int column) => Adapter.GetCellText(row, column);
        public string GetTotalSummaryText(int column) => Adapter.GetTotalSummaryText(column);

        /// <summary>Drops every row and the open swipe container and draws anew.</summary>
        public void Rebuild() {
            SwipedRow = -1;
            Invalidate();
        }
        public void NotifyRowChanged(int row) => Invalidate();
        public void Invalidate() => Invalidated?.Invoke(this, EventArgs.Empty);
        public void SetFocusedRowIndex(int row) {
            FocusedRowIndex = row;
            Invalidate();
        }
        /// <summary>Brings the row to the top of the viewport (kept within the rows) and reports the scroll.</summary>
        public void ScrollToRow(int row) {
            FirstVisibleRow = Math.Max(0, Math.Min(row, RowCount - 1));
            Listener?.OnScrolled(FirstVisibleRow, RowCount - 1);
            Invalidate();
        }
        public void EndRefreshing() => IsRefreshing = false;

        public void PerformTap(int row, int column = 0) {
            CloseSwipe();
            Listener?.OnTap(row, column, GridElementType.Row);
            Listener?.OnTapConfirmed(row, column, GridElementType.Row);
        }
        public void PerformHeaderTap(int column) => Listener?.OnTap(-1, column, GridElementType.Header);
        public void PerformDoubleTap(int row, int column = 0) => Listener?.OnDoubleTap(row, column, GridElementType.Row);
        public void PerformLongPress(int row, int column = 0) => Listener?.OnLongPress(row, column, GridElementType.Row);

        public IList<string> Swipe(int row, bool isStart) {
            var actions = Adapter?.GetSwipeActions(row, isStart) ?? Array.Empty<string>();
            SwipedRow = actions.Count > 0 ? row : -1;
            SwipedIsStart = isStart;
            return actions;
        }
        /// <summary>The swipe container closes as the action is tapped, then the tap is reported.</summary>
        public void PerformSwipeActionTap(int row, bool isStart, int index) {
            if(SwipedRow != row || SwipedIsStart != isStart) {
                var actions = Swipe(row, isStart);
                if(index < 0 || index >= actions.Count)
                    throw new ArgumentOutOfRangeException(nameof(index), $"Row {row} has {actions.Count} {(isStart ? "start" : "end")} swipe actions");
            }
            CloseSwipe();
            Listener?.OnSwipeActionTap(row, isStart, index);
        }
        void CloseSwipe() => SwipedRow = -1;

        public void PerformPullToRefresh() {
            if(!PullToRefreshEnabled || IsRefreshing) return;
            IsRefreshing = true;
            Listener?.OnPullToRefresh();
        }
        public void PerformLoadMore() {
            if(!LoadMoreEnabled || IsRefreshing) return;
            Listener?.OnLoadMore();
        }
    }
}
