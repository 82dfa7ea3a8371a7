using System;

namespace DevExpress.Maui.CollectionView {
    /// <summary>The direction the collection view lays its items out and scrolls in.</summary>
    public enum LayoutOrientation { Vertical, Horizontal }

    /// <summary>The edges from which a full swipe runs the edge's first swipe item.</summary>
    [Flags]
    public enum FullSwipeMode { None = 0, Start = 1, End = 2, Both = Start | End }

    /// <summary>Keys of the collection view's localizable strings (CollectionViewLocalizer).</summary>
    public enum CollectionViewStringId {
        OutlookIntervals,
        GroupIntervalMonthDisplayFormat,
        GroupIntervalYearDisplayFormat,
        GroupCaptionDisplayFormat,
    }
}
