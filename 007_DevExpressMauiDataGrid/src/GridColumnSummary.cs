using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DevExpress.Maui.Core;
using DevExpress.Maui.DataGrid.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.DataGrid {
    /// <summary>
    /// A summary of a field over the grid's rows (Type: Sum, Min, Max, Count, Average or Custom),
    /// shown under the column of that field as text by DisplayFormat.
    /// </summary>
    public class GridColumnSummary : Element {
        public static readonly BindableProperty FieldNameProperty = Create(nameof(FieldName), typeof(string), null);
        public static readonly BindableProperty TypeProperty = Create(nameof(Type), typeof(DataSummaryType), DataSummaryType.None);
        public static readonly BindableProperty DisplayFormatProperty = Create(nameof(DisplayFormat), typeof(string), null);

        static BindableProperty Create(string name, Type type, object defaultValue) =>
            BindableProperty.Create(name, type, typeof(GridColumnSummary), defaultValue, propertyChanged: (b, o, n) => ((GridColumnSummary)b).Owner?.UpdateTotalSummaryPanel());

        public string FieldName { get => (string)GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
        public DataSummaryType Type { get => (DataSummaryType)GetValue(TypeProperty); set => SetValue(TypeProperty, value); }
        public string DisplayFormat { get => (string)GetValue(DisplayFormatProperty); set => SetValue(DisplayFormatProperty, value); }

        internal DataGridView Owner { get; set; }

        /// <summary>
        /// The value by DisplayFormat; with no format, the type and the value: "Sum: 12.5". A summary of
        /// no rows (null value) shows nothing.
        /// </summary>
        internal string GetDisplayText(object value) {
            if(value == null) return string.Empty;
            if(!string.IsNullOrEmpty(DisplayFormat))
                return DisplayFormatHelper.Format(DisplayFormat, value);
            return Type + ": " + DisplayFormatHelper.Format(null, value);
        }
    }

    public class GridColumnSummaryCollection : ObservableCollection<GridColumnSummary> { }

    /// <summary>
    /// An action shown when a row is swiped: StartSwipeItems from the left edge, EndSwipeItems from
    /// the right. A tap runs Command and raises Tap with the row's handle and item.
    /// </summary>
    public class SwipeItem : VisualElement {
        public static readonly BindableProperty CaptionProperty = Create(nameof(Caption), typeof(string), null);
        public static readonly BindableProperty FontColorProperty = Create(nameof(FontColor), typeof(Color), null);
        public static readonly BindableProperty FontSizeProperty = Create(nameof(FontSize), typeof(double), -1d);
        public static readonly BindableProperty CommandProperty = Create(nameof(Command), typeof(ICommand), null);
        public static readonly BindableProperty CommandParameterProperty = Create(nameof(CommandParameter), typeof(object), null);

        static BindableProperty Create(string name, Type type, object defaultValue) =>
            BindableProperty.Create(name, type, typeof(SwipeItem), defaultValue, propertyChanged: (b, o, n) => ((SwipeItem)b).Owner?.UpdateNativeSwipeItemsAppearance());

        public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public Color FontColor { get => (Color)GetValue(FontColorProperty); set => SetValue(FontColorProperty, value); }
        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public event EventHandler<SwipeItemTapEventArgs> Tap;

        internal DataGridView Owner { get; set; }

        /// <summary>
        /// The command gets CommandParameter when it is set, else the row item; it runs only when
        /// CanExecute allows, and Tap is raised after it in either case.
        /// </summary>
        internal void DoTap(int rowHandle, object item) {
            object parameter = IsSet(CommandParameterProperty) ? CommandParameter : item;
            if(Command != null && Command.CanExecute(parameter))
                Command.Execute(parameter);
            Tap?.Invoke(this, new SwipeItemTapEventArgs(rowHandle, item));
        }
    }

    public class SwipeItemCollection : ObservableCollection<SwipeItem> { }
}
