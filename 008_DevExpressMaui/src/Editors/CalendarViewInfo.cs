/*
 * Plain property bags holding the resolved text, colors, fonts and padding used to draw a
 * calendar's header and cells. HeaderViewInfo styles a title and a subtitle separately,
 * CellViewInfo carries one cell's text and style, and SelectableCellViewInfo adds an ellipse
 * background color.
 */
using Microsoft.Maui.Controls;
using Color = Microsoft.Maui.Graphics.Color;
using Microsoft.Maui;

namespace DevExpress.Maui.Editors {
    internal class HeaderViewInfo {
        public string TitleText { get; internal set; }
        public string SubtitleText { get; internal set; }
        public Color BackgroundColor { get; set; }
        public Color TitleTextColor { get; set; }
        public string TitleFontFamily { get; set; }
        public double TitleFontSize { get; set; }
        public FontAttributes TitleFontAttributes { get; set; }
        public Color SubtitleTextColor { get; set; }
        public string SubtitleFontFamily { get; set; }
        public double SubtitleFontSize { get; set; }
        public FontAttributes SubtitleFontAttributes { get; set; }
    }
    internal class CellViewInfo {
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
        public string FontFamily { get; set; }
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        /// <summary>
        /// Padding and DisplayText have internal accessors, so only code in this assembly reads or
        /// sets them.
        /// </summary>
        internal Thickness Padding { get; set; }
        internal string DisplayText { get;  set; }
        /// <summary>
        /// Internal constructor, so cell infos can be created only inside this assembly.
        /// </summary>
        internal CellViewInfo() {
        }
    }
    internal class SelectableCellViewInfo : CellViewInfo {
        public Color EllipseBackgroundColor { get; set; }
    }
}
