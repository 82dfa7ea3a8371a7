/*
 * Measures and arranges a form cell built from up to seven child views: an image on the left, an
 * arrow on the right, a separator along the bottom, and up to three stacked rows between them
 * (text label with optional inline content, then detail label, then content). Measure takes
 * padding, separator and side items off the constraints, measures each visible child against the
 * width left over, and adds up row heights and vertical gaps. ArrangeChildren places the
 * separator, image and arrow first. It then builds RowInfo rows and lays each one out from right
 * to left. When the image is centered or end-aligned and taller than the rows, it shifts them down
 * before arranging them. The visibility checks are recomputed on every read.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using System;
using System.Collections.Generic;
using System.Linq;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace DevExpress.Maui.Editors.Internal
{
    /// <summary>
    /// Layout manager for a FormItemLayout, which it reads back through the base Layout property.
    /// </summary>
    class CellViewLayoutManager : LayoutManager
    {
        internal CellViewLayoutManager(FormItemLayout layout) : base(layout) {
        }
        /// <summary>
        /// One horizontal row of views. ViewsBounds holds one rectangle per view at the same index,
        /// and Add keeps the two lists in step.
        /// </summary>
        class RowInfo
        {
            public IList<Rect> ViewsBounds { get; } = new List<Rect>();
            List<IView> InnerViews { get; } = new List<IView>();

            public RowInfo() {
            }

            public RowInfo(IView view) {
                Add(view);
            }

            public IReadOnlyList<IView> Views {
                get { return InnerViews; }
            }

            /// <summary>
            /// -1 means not yet computed. The first read caches the tallest desired height, so it
            /// reflects desired sizes as they were at that moment; a new RowInfo is built on each
            /// ArrangeChildren call.
            /// </summary>
            double height = -1;
            public double DesiredHeight {
                get {
                    if(height == -1) {
                        height = 0;

                        // For example, views with desired heights 20 and 32 give a row height of
                        // 32.
                        height = Views.Max((v) => v.DesiredSize.Height);
                    }
                    return height;
                }
            }

            /// <summary>
            /// Gap added above this row when it is placed; ArrangeChildren sets it only when an
            /// earlier row exists.
            /// </summary>
            public double TopVerticalIndent { get; set; }

            /// <summary>
            /// Span from the first view's bounds to the last, set after layout; it is not moved by
            /// ShiftY.
            /// </summary>
            public Rect Bounds { get; set; }

            /// <summary>
            /// A placeholder rectangle keeps ViewsBounds index-aligned with Views so that bounds
            /// can later be assigned by index.
            /// </summary>
            public void Add(IView view) {
                InnerViews.Add(view);
                ViewsBounds.Add(new Rect());
            }

            /// <summary>
            /// Must run after the bounds are filled in and any ShiftY is applied, because it
            /// arranges each view at its stored rectangle.
            /// </summary>
            public void Arrange() {
                for(int i = 0; i < ViewsBounds.Count; i++)
                    Views[i].Arrange(ViewsBounds[i]);
            }

            /// <summary>
            /// Moves every stored rectangle down by delta; zero leaves them unchanged.
            /// </summary>
            public void ShiftY(double delta) {
                if(delta == 0)
                    return;

                for(int i = 0; i < ViewsBounds.Count; i++)
                    ViewsBounds[i] = ViewsBounds[i].Offset(0, delta);
            }
        }

        FormItemLayout CellViewLayout { get { return (FormItemLayout)Layout; } }
        IView ImageContent { get { return CellViewLayout.ImageContent; } }
        IView TextLabel { get { return CellViewLayout.TextLabel; } }
        IView DetailLabel { get { return CellViewLayout.DetailLabel; } }
        IView ArrowImage { get { return CellViewLayout.ArrowContent; } }
        IView Content { get { return CellViewLayout.Content; } }
        IView BottomLineView { get { return CellViewLayout.Separator; } }
        IView InlineContent { get { return CellViewLayout.InlineContent; } }

        /// <summary>
        /// A visible Image counts only when it has a Source; any other visible view type counts as
        /// soon as it is visible; a null ImageContent never counts.
        /// </summary>
        bool IsImageVisible {
            get {
                if(ImageContent?.Visibility == Microsoft.Maui.Visibility.Visible) {
                    var imageView = CellViewLayout.ImageContent as Microsoft.Maui.Controls.Image;
                    return imageView != null && imageView.Source != null || CellViewLayout.ImageContent is not Microsoft.Maui.Controls.Image;
                }
                return false;
            }
        }
        /// <summary>
        /// A label that is visible but has empty text takes no row and no space.
        /// </summary>
        bool IsTextVisible {
            get {
                if(TextLabel?.Visibility == Microsoft.Maui.Visibility.Visible)
                    return !string.IsNullOrEmpty(CellViewLayout.TextLabel?.Text);
                return false;
            }
        }

        bool IsDetailVisible {
            get {
                if(DetailLabel?.Visibility == Microsoft.Maui.Visibility.Visible)
                    return !string.IsNullOrEmpty(CellViewLayout.DetailLabel?.Text);
                return false;
            }
        }
        bool IsInlineContentVisible {
            get {
                return InlineContent?.Visibility == Microsoft.Maui.Visibility.Visible;
            }
        }
        bool IsArrowVisible {
            get {
                return ArrowImage?.Visibility == Microsoft.Maui.Visibility.Visible;
            }
        }
        /// <summary>
        /// When either flag is set, ArrangeChildren computes the first row's vertical center so the
        /// side items can line up with it.
        /// </summary>
        bool IsArrowAlignToText { get { return CellViewLayout.ArrowAlignToText; } }
        bool IsImageAlignToText { get { return CellViewLayout.ImageAlignToText; } }
        bool AlignSideItemsToText { get { return IsImageAlignToText || IsArrowAlignToText; } }

        public override Size Measure(double widthConstraint, double heightConstraint) {
            // A missing separator measures as zero; the separator's height is taken from the
            // height that the cell contents may use.
            SizeRequest bottomLine = (BottomLineView?.Measure(widthConstraint, heightConstraint) ?? new SizeRequest());
            // For example, a height constraint of 100, a separator of 1 and vertical padding of 16
            // leave 83.
            double contentHeightConstraint = heightConstraint - bottomLine.Request.Height - CellViewLayout.Padding.VerticalThickness;

            var imageSize = IsImageVisible ? (SizeRequest)ImageContent.Measure(widthConstraint, contentHeightConstraint) : new SizeRequest();
            // Width left for the middle column and the arrow: the constraint minus image width and
            // padding, minus one gap if the image shows. For example, 300 - 40 - 32 - 8 = 220.
            double totalWidth = widthConstraint - imageSize.Request.Width - CellViewLayout.Padding.HorizontalThickness;
            if(IsImageVisible)
                totalWidth -= CellViewLayout.HorizontalIndent;

            var arrowSize = new SizeRequest();
            // The arrow is measured against what the image left, then its width and one gap are
            // removed.
            if(ArrowImage?.Visibility == Microsoft.Maui.Visibility.Visible) {
                arrowSize = ArrowImage.Measure(totalWidth, contentHeightConstraint);
                totalWidth -= arrowSize.Request.Width;
                totalWidth -= CellViewLayout.HorizontalIndent;
            }

            // Inline content is measured before the text label so that the text gets only the
            // width that remains; the clamp to zero happens before the gap is subtracted.
            var inlineContentSize = IsInlineContentVisible ? (SizeRequest)(InlineContent?.Measure(totalWidth, contentHeightConstraint) ?? new Size()) : new SizeRequest();
            var textWidthConstraint = Math.Max(0, totalWidth - inlineContentSize.Request.Width);
            if(IsInlineContentVisible)
                textWidthConstraint -= CellViewLayout.HorizontalIndent;
            var textSize = IsTextVisible ? (SizeRequest)TextLabel.Measure(textWidthConstraint, contentHeightConstraint) : new SizeRequest();
            // Detail and content sit in their own rows, so they are measured against the full
            // middle width rather than the width after inline content.
            var detailSize = IsDetailVisible ? (SizeRequest)DetailLabel.Measure(totalWidth, contentHeightConstraint) : new SizeRequest();
            SizeRequest contentSize = Content?.Measure(totalWidth, contentHeightConstraint) ?? new Microsoft.Maui.Graphics.Size();
            // Content with no width or no height is treated as absent, adding neither height nor a
            // gap.
            if(!IsContentVisible(contentSize.Request))
                contentSize = new SizeRequest();

            // The middle column is as wide as the widest row; for example, text 100 plus inline
            // 50, detail 120 and content 80 give 150.
            double requestWidth = Math.Max(Math.Max(textSize.Request.Width + inlineContentSize.Request.Width, detailSize.Request.Width), contentSize.Request.Width);
            // With the text hidden, the top row falls back to the inline content's height.
            double textFirstRowHeigh = IsTextVisible ? textSize.Request.Height : inlineContentSize.Request.Height;

            double requestHeigh = 0;
            double firstRowHeight = IsInlineContentVisible ? inlineContentSize.Request.Height : 0;
            double topRowHeight;

            // The top row is the first present row of text/inline, detail and content, and the
            // rows under it add to requestHeigh. The arrow's height is counted only when the
            // text/inline row is the only row.
            if(IsTextVisible || IsInlineContentVisible) {
                topRowHeight = Math.Max(textFirstRowHeigh, firstRowHeight);
                requestHeigh += detailSize.Request.Height + contentSize.Request.Height;
                if(requestHeigh == 0) {
                    topRowHeight = Math.Max(topRowHeight, arrowSize.Request.Height);
                }
            } else if(IsDetailVisible) {
                topRowHeight = detailSize.Request.Height;
                requestHeigh += contentSize.Request.Height;
            } else {
                topRowHeight = contentSize.Request.Height;
            }

            // Gap between the text row and the detail row is VerticalIndent minus
            // TextDetailOverlap, and one VerticalIndent goes before content when any row precedes
            // it; for example, 8 and 2 with all three rows give 6 + 8 = 14.
            double separator = 0;
            if(IsTextVisible || IsInlineContentVisible) {
                if(IsDetailVisible)
                    separator += CellViewLayout.VerticalIndent - CellViewLayout.TextDetailOverlap;
            }
            if(IsTextVisible || IsInlineContentVisible || IsDetailVisible)
                if(IsContentVisible(contentSize.Request))
                    separator += CellViewLayout.VerticalIndent;

            double contentHeight = topRowHeight + requestHeigh + separator;
            // A Start-aligned image that follows the text is centered on the top row. For example,
            // with a top row of 20, 30 below it and an image of 40: 40 is not over 20 + 2*30 = 80,
            // so the height is 10 + 30 + max(20, 10) = 60.
            if(IsImageVisible) {
                if(ImageContent.VerticalLayoutAlignment == Microsoft.Maui.Primitives.LayoutAlignment.Start && IsImageAlignToText) {
                    double contentFullHeight = topRowHeight + 2 * (requestHeigh + separator);
                    if(imageSize.Request.Height > contentFullHeight)
                        contentHeight = imageSize.Request.Height;
                    else
                        contentHeight = topRowHeight / 2 + requestHeigh + separator + Math.Max(imageSize.Request.Height / 2, topRowHeight / 2);
                } else
                    contentHeight = Math.Max(contentHeight, imageSize.Request.Height);
            }
            // One HorizontalIndent separates each pair of horizontal slots; for example, image,
            // middle column and arrow give two gaps.
            int elementCount = GetHorizontalElementCount();
            double totalMeasuredWidth = imageSize.Request.Width + requestWidth + arrowSize.Request.Width + (elementCount - 1) * CellViewLayout.HorizontalIndent;
            double totalMeasuredHeight = contentHeight + bottomLine.Request.Height;

            // Padding is added back, then ResolveConstraints applies explicit Width or Height and
            // the minimum and maximum limits.
            var measured = new Microsoft.Maui.Graphics.Size(totalMeasuredWidth + Layout.Padding.HorizontalThickness, totalMeasuredHeight + Layout.Padding.VerticalThickness);
            measured.Width = ResolveConstraints(widthConstraint, Layout.Width, measured.Width, Layout.MinimumWidth, Layout.MaximumWidth);
            measured.Height = ResolveConstraints(heightConstraint, Layout.Height, measured.Height, Layout.MinimumHeight, Layout.MaximumHeight);
            return measured;
        }

        public override Size ArrangeChildren(Rect bounds) {
            // Content area inside the padding.
            double containerStartPosX = bounds.X + Layout.Padding.Left;
            double containerStartPosY = bounds.Y + Layout.Padding.Top;
            double containerWidth = bounds.Width - Layout.Padding.HorizontalThickness;

            var measuredBounds = new Rect(containerStartPosX, containerStartPosY, containerWidth, bounds.Height - Layout.Padding.VerticalThickness);
            // The separator spans the full bounds, ignoring padding, and sits at the bottom; the
            // content area loses its desired height.
            if(BottomLineView != null) {
                double lineX = bounds.X;
                double lineY = bounds.Bottom - BottomLineView.DesiredSize.Height;
                Rect lineRect = new Rect(lineX, lineY, bounds.Width, BottomLineView.DesiredSize.Height);
                BottomLineView.Arrange(lineRect);
                measuredBounds = new Rect(measuredBounds.X, measuredBounds.Y, measuredBounds.Width, measuredBounds.Height - lineRect.Height);
            }

            // Fixed slots: 0 holds text and inline content, 1 holds detail, 2 holds content; empty
            // slots stay null and are skipped. firstRow becomes the first slot filled.
            var rows = new RowInfo[3];
            RowInfo firstRow = null;
            if(IsTextVisible || IsInlineContentVisible) {
                rows[0] = new RowInfo();
                if(firstRow == null)
                    firstRow = rows[0];
                // Text is added before inline content, so text ends up at index 0 and takes the
                // leftover width.
                if(IsTextVisible)
                    rows[0].Add(TextLabel);
                if(IsInlineContentVisible)
                    rows[0].Add(InlineContent);
            }
            if(IsDetailVisible) {
                rows[1] = new RowInfo(DetailLabel);
                if(firstRow == null)
                    firstRow = rows[1];
                // Same gaps as Measure: text to detail uses the overlap-adjusted indent, and
                // content gets a full indent after any earlier row.
                if(rows[0] != null)
                    rows[1].TopVerticalIndent = CellViewLayout.VerticalIndent - CellViewLayout.TextDetailOverlap;
            }
            // Uses the content's desired size from the last measure pass.
            if(IsContentVisible(Content?.DesiredSize ?? Microsoft.Maui.Graphics.Size.Zero)) {
                rows[2] = new RowInfo(Content);
                if(firstRow == null)
                    firstRow = rows[2];
                if(rows[0] != null || rows[1] != null)
                    rows[2].TopVerticalIndent = CellViewLayout.VerticalIndent;
            }
            double firstRowH = firstRow?.DesiredHeight ?? 0;
            // Zero means that no alignment to text is wanted. For example, a content top of 16 and
            // a first row 20 high put the center at 26.
            double firstRowCenterY = AlignSideItemsToText ? measuredBounds.Y + (firstRowH / 2) : 0;
            double imageVerticalOffset = 0;
            Rect imageRect;
            if(IsImageVisible) {
                double imageX = measuredBounds.X;
                // If centering would push the image above the padding edge, the image is pinned
                // there and the push is recorded. For example, a center of 26 and an image of 40
                // give 6, which is under 16, so the offset is 10 and the center moves to 36.
                double imageY = firstRowCenterY != 0 && ImageContent.VerticalLayoutAlignment == Microsoft.Maui.Primitives.LayoutAlignment.Start && IsImageAlignToText ? firstRowCenterY - (ImageContent.DesiredSize.Height / 2) : measuredBounds.Y;
                if(imageY < bounds.Y + Layout.Padding.Top) {
                    imageVerticalOffset = (bounds.Y + Layout.Padding.Top) - imageY;
                    imageY = bounds.Y + Layout.Padding.Top;
                    firstRowCenterY += imageVerticalOffset;
                }
                // The image rectangle spans the whole content height, which the Center and End
                // handling below relies on.
                imageRect = new Rect(imageX, imageY, ImageContent.DesiredSize.Width, measuredBounds.Height);
                ImageContent.Arrange(imageRect);
            } else {
                imageRect = new Rect(measuredBounds.X, measuredBounds.Y, 0, 0);
            }

            Rect arrowRect;
            if(IsArrowVisible) {
                double arrowX = measuredBounds.Right - ArrowImage.DesiredSize.Width;
                // Uses the center after any image push; the arrow's margin is left out of its
                // height when centering, and the arrow itself is never pinned.
                double arrowY = firstRowCenterY != 0 && ArrowImage.VerticalLayoutAlignment == Microsoft.Maui.Primitives.LayoutAlignment.Start && IsArrowAlignToText ? firstRowCenterY - ((ArrowImage.DesiredSize.Height - ArrowImage.Margin.VerticalThickness) / 2) : measuredBounds.Y;
                arrowRect = new Rect(arrowX, arrowY, ArrowImage.DesiredSize.Width, measuredBounds.Height);
                ArrowImage.Arrange(arrowRect);
            } else {
                // Hidden side items get zero-width rectangles so the row math below adds no gaps
                // for them.
                arrowRect = new Rect(measuredBounds.Right, measuredBounds.Y, 0, 0);
            }

            // Rows start below the content top, plus any push from the image.
            double nextVerticalOffset = measuredBounds.Y + imageVerticalOffset;
            RowInfo lastRow = null;
            for(int i = 0; i < rows.Length; i++) {
                var r = rows[i];
                if(r == null)
                    continue;
                lastRow = r;

                // Row width is the area minus the arrow and the image, each with its gap;
                // positions run leftward from the arrow's gap.
                double w = measuredBounds.Width - arrowRect.Width;
                double currentPosX = measuredBounds.Right - arrowRect.Width;
                if(arrowRect.Width > 0) {
                    currentPosX -= CellViewLayout.HorizontalIndent;
                    w -= CellViewLayout.HorizontalIndent;
                }
                if(imageRect.Width > 0)
                    w -= imageRect.Width + CellViewLayout.HorizontalIndent;

                double baseY = nextVerticalOffset + r.TopVerticalIndent;
                // Views are placed from right to left. Later views keep their desired width plus a
                // gap on their left, and index 0 takes what remains. For example, w 200 and inline
                // 50 with indent 8 give inline 50, then text 142.
                for(int j = r.Views.Count - 1; j > -1; j--) {
                    var c = r.Views[j];
                    double leftIndent = j == 0 ? 0 : CellViewLayout.HorizontalIndent;
                    double componentWidth = j == 0 ? w : c.DesiredSize.Width;
                    currentPosX = currentPosX - componentWidth;
                    double currentPosY = baseY;
                    w = w - (componentWidth + leftIndent);
                    // Every view in the row takes the row's height, the tallest desired height in
                    // it.
                    double itemHeight = r.DesiredHeight;
                    var itemBounds = new Rect(currentPosX, currentPosY, componentWidth, itemHeight);
                    r.ViewsBounds[j] = itemBounds;
                    // The next row starts below the lowest bottom seen so far.
                    nextVerticalOffset = Math.Max(nextVerticalOffset, itemBounds.Bottom);
                    currentPosX = currentPosX - leftIndent;
                }

                var first = r.ViewsBounds[0];
                var last = r.ViewsBounds[r.ViewsBounds.Count - 1];
                // Index 0 is the leftmost view and the last index is the rightmost, so this
                // rectangle spans the row.
                r.Bounds = new Rect(first.X, first.Y, last.Right - first.X, last.Bottom - first.Y);
            }

            double scrollOffsetTop = 0;
            // When the rows are shorter than the image area, they move down by half the difference
            // for Center, or by all of it for End; for example, an image of 100 and rows of 60
            // give 20 or 40.
            if(IsImageVisible && ImageContent.VerticalLayoutAlignment == Microsoft.Maui.Primitives.LayoutAlignment.Center) {
                double rowHeightActual = (lastRow?.Bounds.Bottom ?? 0) - (firstRow?.Bounds.Top ?? 0);
                if(rowHeightActual < imageRect.Height)
                    scrollOffsetTop = (imageRect.Height - rowHeightActual) / 2;
            } else if(IsImageVisible && ImageContent.VerticalLayoutAlignment == Microsoft.Maui.Primitives.LayoutAlignment.End) {
                double rowHeightActual = (lastRow?.Bounds.Bottom ?? 0) - (firstRow?.Bounds.Top ?? 0);
                if(rowHeightActual < imageRect.Height)
                    scrollOffsetTop = imageRect.Height - rowHeightActual;
            }
            // The shift must happen before Arrange, since Arrange uses the stored bounds.
            for(int i = 0; i < rows.Length; i++) {
                var r = rows[i];
                if(r == null)
                    continue;

                r.ShiftY(scrollOffsetTop);
                r.Arrange();
            }

            // Hidden inline content and absent content are collapsed to an empty rectangle at the
            // origin.
            if(!IsInlineContentVisible && InlineContent != null) {
                InlineContent.Arrange(Microsoft.Maui.Graphics.Rect.Zero);
            }
            if(!IsContentVisible(Content?.DesiredSize ?? Microsoft.Maui.Graphics.Size.Zero)) {
                Content?.Arrange(Microsoft.Maui.Graphics.Rect.Zero);
            }
            // Reports the full bounds size whatever the rows used.
            return bounds.Size;
        }

        /// <summary>
        /// Content counts only when it is Visible and has a positive width and height.
        /// </summary>
        bool IsContentVisible(Microsoft.Maui.Graphics.Size contentSize) {
            return Content?.Visibility == Microsoft.Maui.Visibility.Visible && contentSize.Height > 0 && contentSize.Width > 0;
        }

        /// <summary>
        /// Counts the horizontal slots used for gap math: image, middle column, inline content and
        /// arrow. The middle column counts when Content is merely Visible, even with zero size.
        /// </summary>
        int GetHorizontalElementCount() {
            int count = 0;
            if(IsImageVisible)
                count++;
            if(IsTextVisible || IsDetailVisible || Content?.Visibility == Microsoft.Maui.Visibility.Visible)
                count++;
            if(InlineContent?.Visibility == Microsoft.Maui.Visibility.Visible)
                count++;
            if(ArrowImage?.Visibility == Microsoft.Maui.Visibility.Visible)
                count++;
            return count;
        }
    }
}
