/*
 * Converts an item to display text through the ItemFormatter of a DropDownItemViewBase that is set
 * as FormatterOwner. A null value or any other kind of owner passes the value through unchanged,
 * and ConvertBack returns its input.
 */
using System;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors.Internal {
    public class DisplayNameConverter : IValueConverter {
        /// <summary>
        /// Expects a non-null owner whose ItemFormatter is set, because both are dereferenced
        /// without checks.
        /// </summary>
        public static string Convert(object value, DropDownItemViewBase itemFormatterOwner) {
            return itemFormatterOwner.ItemFormatter.Format(value);
        }
        public object FormatterOwner { get; set; }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if(FormatterOwner is DropDownItemViewBase ownerView && value != null)
                return Convert(value, ownerView);
            return value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return value;
        }
    }
}
