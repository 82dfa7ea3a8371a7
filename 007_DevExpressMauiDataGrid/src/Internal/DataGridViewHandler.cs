/*
 * Backs the Android native grid view with the DataGridView element. The handler serves as the
 * native view's adapter, supplying row and column counts and the header, cell, summary and swipe
 * texts. It also serves as its listener, passing gestures on to the element's ElementTap-style
 * methods. While connected, the element holds this handler as its GridView and calls the update
 * methods to copy single settings; UpdateAll copies all of them and then rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Android.Grid;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;

namespace DevExpress.Maui.DataGrid.Internal {
    /// <summary>
    /// Joins DataGridView to the native grid view: the native view reads headers, cells, summaries
    /// and swipe actions from the grid through this handler, the grid's settings are copied to it,
    /// and its gestures come back to the grid as taps, long presses and swipe item taps.
    /// </summary>
    public class DataGridViewHandler : DXViewHandler<DataGridView, GridView>, IGridView, IGridAdapter, IGridListener {
        /// <summary>
        /// One CellData instance is refilled on every GetCellText call, so each call's DisplayText
        /// is read at once and is not kept across calls.
        /// </summary>
        readonly CellData cellData = new CellData();

        IGridDataProvider DataProvider => Element;
        ICellDataProvider CellDataProvider => Element;

        protected override GridView CreateNativeView() => new GridView(Context);
        /// <summary>
        /// This registers the handler as the native view's adapter and listener, so the view pulls
        /// its data from here and reports its gestures here.
        /// </summary>
        protected override void Setup() {
            Control.Adapter = this;
            Control.Listener = this;
        }
        protected override void ConnectHandler(GridView nativeView) {
            base.ConnectHandler(nativeView);
            // The element is given this handler before UpdateAll, so that calls the element makes
            // from now on reach this native view.
            Element.GridView = this;
            UpdateAll();
        }
        protected override void DisconnectHandler(GridView nativeView) {
            // The links are cleared both ways before the base disconnect, so neither the element
            // nor the native view keeps calling into this handler.
            Element.GridView = null;
            nativeView.Adapter = null;
            nativeView.Listener = null;
            base.DisconnectHandler(nativeView);
        }
        protected override void UpdateAll() {
            base.UpdateAll();
            UpdateAppearance();
            UpdateGridStyle();
            UpdateRowSettings();
            UpdateShowFilterRow();
            UpdateShowFilterIcon();
            UpdateFilterRowHeight();
            UpdatePullToRefresh();
            UpdateLoadMore();
            UpdateAllowCascadeUpdate();
            UpdateAllowVirtualHorizontalScrolling();
            UpdateReduceHeightToContent();
            UpdateShouldRequestCustomCellAppearance();
            UpdateTotalSummary();
            // The focused row is set from the element's selected row handle, turned into a visible
            // index. This happens after the settings above are copied and before the final
            // Rebuild.
            SetFocusedRowIndex(Element.GetRowVisibleIndex(Element.SelectedRowHandle));
            Rebuild();
        }

        #region IGridView
        public void Rebuild() => Control.Rebuild();
        public void UpdateRows() => Control.Invalidate();
        /// <summary>
        /// The row handle is converted to a visible index because the native view addresses rows by
        /// visible index.
        /// </summary>
        public void UpdateRow(int rowHandle) => Control.NotifyRowChanged(Element.GetRowVisibleIndex(rowHandle));
        public void SetFocusedRowIndex(int visibleIndex) => Control.SetFocusedRowIndex(visibleIndex);
        public void ScrollToRow(int visibleIndex) => Control.ScrollToRow(visibleIndex);
        public void UpdateTotalSummary() {
            Control.ShowTotalSummary = Element.IsTotalSummaryVisible;
            // A negative height is passed as -1 without conversion; any other value is converted
            // with ToNative. For example, -5 gives -1, while 0 is converted as a length. RowHeight
            // and AutoFilterRowHeight below follow the same rule.
            Control.TotalSummaryHeight = Element.TotalSummaryHeight < 0 ? -1 : Element.TotalSummaryHeight.ToNative(Context);
            Control.Invalidate();
        }
        public void UpdateAppearance() {
            Control.VerticalScrollBarEnabled = Element.IsVerticalScrollBarVisible;
            Control.HorizontalScrollBarEnabled = Element.IsHorizontalScrollBarVisible;
            Control.Invalidate();
        }
        /// <summary>The border takes the thickest of the four sides.</summary>
        public void UpdateGridStyle() {
            var thickness = Element.BorderThickness;
            // For example, Left 1, Top 2, Right 1 and Bottom 3 give a border thickness of 3.
            Control.BorderThickness = new[] { thickness.Left, thickness.Top, thickness.Right, thickness.Bottom }.Max().ToNative(Context);
            Control.BorderColor = Element.BorderColor.ToAndroidColor();
            Control.Invalidate();
        }
        public void UpdateRowSettings() => Control.RowHeight = Element.RowHeight < 0 ? -1 : Element.RowHeight.ToNative(Context);
        public void UpdateHeaderSettings() => Control.Invalidate();
        public void UpdateColumnLayout() => Control.Rebuild();
        public void UpdateSwipeItemsAppearance() => Control.Invalidate();
        public void UpdateShouldRequestCustomCellAppearance() => Control.RequestCustomCellAppearance = Element.ShouldRaiseCustomCellAppearance;
        public void UpdateAllowCascadeUpdate() => Control.AllowCascadeUpdate = Element.AllowCascadeUpdate;
        public void UpdateAllowVirtualHorizontalScrolling() => Control.AllowVirtualHorizontalScrolling = Element.AllowVirtualHorizontalScrolling;
        public void UpdateReduceHeightToContent() => Control.ReduceHeightToContent = Element.ReduceHeightToContent;
        public void UpdateShowFilterIcon() => Control.ShowFilterIcon = Element.ShowFilterIcon;
        public void UpdateShowFilterRow() => Control.ShowFilterRow = Element.ShowAutoFilterRow;
        public void UpdateFilterRowHeight() => Control.FilterRowHeight = Element.AutoFilterRowHeight < 0 ? -1 : Element.AutoFilterRowHeight.ToNative(Context);
        /// <summary>
        /// The value is copied only when this runs, so it must be called again whenever the
        /// command's ability to execute changes.
        /// </summary>
        public void UpdatePullToRefresh() => Control.PullToRefreshEnabled = Element.CanPullToRefreshExecute();
        public void UpdateLoadMore() => Control.LoadMoreEnabled = Element.CanLoadMoreExecute();
        public void EndRefreshing() => Control.EndRefreshing();
        #endregion

        #region IGridAdapter
        int IGridAdapter.RowCount => DataProvider.VisibleRowCount;
        int IGridAdapter.ColumnCount => DataProvider.VisibleColumns.Count;
        /// <summary>
        /// Every column index in this region indexes VisibleColumns, the same list that ColumnCount
        /// counts.
        /// </summary>
        string IGridAdapter.GetHeaderText(int column) => DataProvider.VisibleColumns[column].ActualCaption;
        string IGridAdapter.GetCellText(int row, int column) =>
            CellDataProvider.UpdateOrCreateCellData(row, DataProvider.VisibleColumns[column].FieldName, cellData).DisplayText;
        string IGridAdapter.GetTotalSummaryText(int column) => DataProvider.GetTotalSummaryText(DataProvider.VisibleColumns[column]);
        /// <summary>
        /// Only the captions go to the native view. A tap comes back as row, side and index, which
        /// OnSwipeActionTap hands to TapSwipeItem.
        /// </summary>
        IList<string> IGridAdapter.GetSwipeActions(int row, bool isStart) => DataProvider.GetSwipeItems(row, isStart).Select(s => s.Caption).ToList();
        #endregion

        #region IGridListener
        void IGridListener.OnTap(int row, int column, GridElementType element) => Element.ElementTap(row, column, ToElement(element));
        void IGridListener.OnTapConfirmed(int row, int column, GridElementType element) => Element.ElementTapConfirmed(row, column, ToElement(element));
        void IGridListener.OnDoubleTap(int row, int column, GridElementType element) => Element.ElementDoubleTap(row, column, ToElement(element));
        void IGridListener.OnLongPress(int row, int column, GridElementType element) => Element.ElementLongPress(row, column, ToElement(element));
        void IGridListener.OnSwipeActionTap(int row, bool isStart, int index) => DataProvider.TapSwipeItem(row, isStart, index);
        /// <summary>The native view scrolls by rows: offsets and extents in units are not known to it.</summary>
        void IGridListener.OnScrolled(int firstVisibleRow, int lastVisibleRow) =>
            Element.RaiseScrolled(0, 0, 0, 0, firstVisibleRow, lastVisibleRow, Element.Width, Element.Height, Element.Width, Element.Height);
        /// <summary>
        /// When the command cannot run, the native refresh indicator is ended at once so it does
        /// not stay shown. Otherwise, stopping it is left to a later EndRefreshing call.
        /// </summary>
        void IGridListener.OnPullToRefresh() {
            if(Element.CanPullToRefreshExecute())
                Element.StartPullToRefresh();
            else
                Control.EndRefreshing();
        }
        /// <summary>
        /// Unlike pull to refresh, a load request that cannot run is ignored, with no call back to
        /// the native view.
        /// </summary>
        void IGridListener.OnLoadMore() {
            if(Element.CanLoadMoreExecute())
                Element.StartLoadMore();
        }
        /// <summary>
        /// Header, group row and total summary map by name; every other native element type becomes
        /// Row.
        /// </summary>
        static DataGridElement ToElement(GridElementType element) => element switch {
            GridElementType.Header => DataGridElement.Header,
            GridElementType.GroupRow => DataGridElement.GroupRow,
            GridElementType.TotalSummary => DataGridElement.TotalSummary,
            _ => DataGridElement.Row,
        };
        #endregion
    }
}
