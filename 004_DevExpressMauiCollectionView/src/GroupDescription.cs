/*
 * Describes one grouping level for the collection view by adding a display format and a group
 * interval to the shared sort description base. Grouping is always sorted, because any order other
 * than Descending is treated as Ascending. CalculateActualColumnGroupInterval resolves the
 * configured interval against the field type, and AllowCreateSortDescriptorFor uses that result to
 * decide whether another sort descriptor may be created for a field.
 */
using System;
using Microsoft.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
namespace DevExpress.Maui.CollectionView {
    public class GroupDescription : SortDescriptionBase {
        static GroupDescription() {
        }
        /// <summary>
        /// Empty on purpose: calling it runs the static constructor and initializes the bindable
        /// property fields.
        /// </summary>
        internal static void Init() {}
        public GroupDescription() {
        }
        public string DisplayFormat {
            get { return (string)GetValue(DisplayFormatProperty); }
            set { SetValue(DisplayFormatProperty, value); }
        }
        public static readonly BindableProperty DisplayFormatProperty =
            BindingUtils.Instance.CreateBindableProperty<GroupDescription, string>(o => o.DisplayFormat, null);
        public DataGroupInterval GroupInterval {
            get { return (DataGroupInterval)GetValue(GroupIntervalProperty); }
            set { SetValue(GroupIntervalProperty, value); }
        }
        public static readonly BindableProperty GroupIntervalProperty =
            BindingUtils.Instance.CreateBindableProperty<GroupDescription, DataGroupInterval>(o => o.GroupInterval, DataGroupInterval.Default);
        protected override DataSortOrder ActualSortOrder {
            // Anything but Descending maps to Ascending, so groups never come out unsorted.
            get => SortOrder != DataSortOrder.Descending ? DataSortOrder.Ascending : DataSortOrder.Descending;
        }
        internal bool AllowCreateSortDescriptorFor(string fieldName) {
            // Returns false only for this group's own field when it is grouped by plain value. For
            // example, a "Price" group at Value rejects "Price", while a DateTime field grouped by
            // DateMonth allows it.
            return FieldName != fieldName || CalculateActualColumnGroupInterval() != DataGroupInterval.Value;
        }
        internal DataGroupInterval CalculateActualColumnGroupInterval() {
            if(FieldType == typeof(DateTime))
                return GroupInterval == DataGroupInterval.Default ? DataGroupInterval.DateMonth : GroupInterval;
            if(GroupInterval == DataGroupInterval.Default)
                return DataGroupInterval.Value;
            // For other field types only these two intervals are kept, and any other interval
            // falls back to Value.
            if(GroupInterval == DataGroupInterval.Alphabetical || GroupInterval == DataGroupInterval.FirstCharacter)
                return GroupInterval;
            return DataGroupInterval.Value;
        }
    }
}
