// The native grid stand-in (DevExpress.Android.Grid.GridView) on the host's terminal screen: it prints the headers,
// rows and total summaries it pulls from its adapter, and takes a row tap and a swipe item tap through its Perform
// entry points, so the handler's listener runs. Rows are numbered from 1 as printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Android.Grid {
    public partial class GridView : global::Android.Stubs.IScreenView {
        public IEnumerable<string> ScreenLines {
            get {
                var columns = Enumerable.Range(0, ColumnCount).ToList();
                yield return "grid: " + string.Join(" | ", columns.Select(GetHeaderText));
                for(int row = 0; row < RowCount; row++)
                    yield return $"  #{row + 1}: " + string.Join(" | ", columns.Select(c => GetCellText(row, c)));
                if(ShowTotalSummary)
                    yield return "  total: " + string.Join(" | ", columns.Select(GetTotalSummaryText));
                if(SwipedRow >= 0)
                    yield return $"  #{SwipedRow + 1} swiped: " + string.Join(" | ", Adapter.GetSwipeActions(SwipedRow, SwipedIsStart).Select(a => $"[{a}]"));
            }
        }

        public bool ShowsContent => false;

        /// <summary>"tap ROW [COLUMN]" taps a cell; "swipe ROW ITEM" swipes the row to the side that has the item and taps it.</summary>
        public bool Act(string action, string[] words) {
            if(words.Length == 0 || !int.TryParse(words[0], out int row) || row < 1 || row > RowCount)
                return false;
            row--;
            if(action == "tap") {
                int column = words.Length > 1 && int.TryParse(words[1], out int c) ? c - 1 : 0;
                PerformTap(row, Math.Clamp(column, 0, Math.Max(0, ColumnCount - 1)));
                return true;
            }
            string item = string.Join(" ", words.Skip(1));
            if(action != "swipe" || item.Length == 0)
                return false;
            foreach(bool isStart in new[] { true, false }) {
                int index = Adapter.GetSwipeActions(row, isStart).ToList().FindIndex(a => string.Equals(a, item, StringComparison.OrdinalIgnoreCase));
                if(index >= 0) {
                    PerformSwipeActionTap(row, isStart, index);
                    return true;
                }
            }
            return false;
        }
    }
}
