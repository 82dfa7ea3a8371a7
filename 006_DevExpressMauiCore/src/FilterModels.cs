using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core {
    /// <summary>
    /// What a filter item shows and changes: the state of one field's filter (a check, chosen values, a range), read
    /// from the data control's filter through the filtering context, and written back to it when the person changes
    /// it, so that the control's rows follow. The item's templates bind to it.
    /// </summary>
    public abstract class FilterModelBase : INotifyPropertyChanged {
        bool showValueCounts;
        bool updating;

        protected FilterModelBase(FilterModelClient client, object item) {
            Client = client;
            Item = item;
            ResetFilterCommand = new Command(ResetFilter);
            client.FilterChanged += (s, e) => Update();
        }
        /// <summary>The filter item that shows the model (its templates read the item's settings through it).</summary>
        public object Item { get; }
        public string FieldName => Client.FieldName;
        /// <summary>The part of the data control's filter that is on the field.</summary>
        public CriteriaOperator Filter { get; private set; }
        public ICommand ResetFilterCommand { get; }
        public bool ShowValueCounts {
            get => showValueCounts;
            set => SetAndUpdate(ref showValueCounts, value);
        }
        public event PropertyChangedEventHandler PropertyChanged;
        internal FilterModelClient Client { get; }
        /// <summary>Told when the field's filter changed; the item shows it as its FilterExpression.</summary>
        internal Action FilterChanged { get; set; }

        public void ResetFilter() {
            Client.ApplyFilter(null);
        }
        /// <summary>Reads the field's values and filter from the data control again.</summary>
        internal void Update() {
            var filter = Client.Filter;
            bool changed = !Equals(filter?.ToString(), Filter?.ToString());
            Filter = filter;
            updating = true;
            try {
                UpdateCore(filter);
            } finally {
                updating = false;
            }
            if(changed) {
                OnPropertyChanged(nameof(Filter));
                FilterChanged?.Invoke();
            }
        }
        /// <summary>Takes the model's state from the field's filter.</summary>
        protected abstract void UpdateCore(CriteriaOperator filter);
        /// <summary>Makes the state the person set the field's filter (unless it comes from the filter itself).</summary>
        protected void ApplyFilter(CriteriaOperator filter) {
            if(!updating)
                Client.ApplyFilter(filter);
        }
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>Sets a state that the person changed and makes it the field's filter.</summary>
        protected void SetState<T>(ref T field, T value, Func<T, CriteriaOperator> createFilter, [CallerMemberName] string propertyName = null) {
            if(EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propertyName);
            ApplyFilter(createFilter(value));
        }
        /// <summary>Sets a setting that changes the values shown; they are read again.</summary>
        protected void SetAndUpdate<T>(ref T field, T value, [CallerMemberName] string propertyName = null) {
            if(EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(propertyName);
            Update();
        }
        /// <summary>The values that the field's filter compares it with: [F] = a, or [F] = a Or [F] = b ...</summary>
        internal static IEnumerable<object> GetEqualValues(CriteriaOperator filter) => filter switch {
            BinaryOperator { OperatorType: BinaryOperatorType.Equal, RightOperand: OperandValue value } => new[] { value.Value },
            GroupOperator { OperatorType: GroupOperatorType.Or } group => group.Operands.SelectMany(GetEqualValues),
            _ => Enumerable.Empty<object>(),
        };
    }

    /// <summary>A value of the field as a list filter offers it: its text and the number of rows that have it.</summary>
    public class FilterValueInfo {
        public FilterValueInfo(object value, string displayText, int? count) {
            Value = value;
            DisplayText = displayText;
            Count = count;
        }
        public object Value { get; }
        public string DisplayText { get; }
        public int? Count { get; set; }
        /// <summary>The same value is the same entry, so that a selection outlives a new list of values.</summary>
        public override bool Equals(object obj) => obj is FilterValueInfo other && Equals(Value, other.Value);
        public override int GetHashCode() => Value?.GetHashCode() ?? 0;
        public override string ToString() => DisplayText;
    }

    /// <summary>
    /// A filter that offers the field's values: those in the rows that the rest of the control's filter lets through
    /// (or in all rows, or in an items source of the item's) and those it is filtered by, each with its text and
    /// number of rows, sorted and searched by text.
    /// </summary>
    public abstract class FilterListModelBase : FilterModelBase {
        readonly Func<object, string, string> getCustomDisplayText;
        FilterValuesSortMode filterValuesSortMode;
        bool? showValuesOutOfFilter;
        string valueMember;
        string displayMember;
        object itemsSource;
        string searchString;
        IList<FilterValueInfo> allValues = new List<FilterValueInfo>();

        protected FilterListModelBase(FilterModelClient client, object item, Func<object, string, string> getCustomDisplayText) : base(client, item) {
            this.getCustomDisplayText = getCustomDisplayText;
        }
        /// <summary>The values offered, narrowed by SearchString.</summary>
        public IList<FilterValueInfo> FilterValues { get; private set; } = new List<FilterValueInfo>();
        public FilterValuesSortMode FilterValuesSortMode {
            get => filterValuesSortMode;
            set => SetAndUpdate(ref filterValuesSortMode, value);
        }
        /// <summary>Whether the control filters the field by value or by text; null leaves it to the control.</summary>
        public DataFilterMode? FilterMode { get; set; }
        /// <summary>True offers the values of all rows, also those that the rest of the filter hides.</summary>
        public bool? ShowValuesOutOfFilter {
            get => showValuesOutOfFilter;
            set => SetAndUpdate(ref showValuesOutOfFilter, value);
        }
        /// <summary>With ItemsSource: the member of its items that holds the value.</summary>
        public string ValueMember {
            get => valueMember;
            set => SetAndUpdate(ref valueMember, value);
        }
        /// <summary>With ItemsSource: the member of its items that holds the text.</summary>
        public string DisplayMember {
            get => displayMember;
            set => SetAndUpdate(ref displayMember, value);
        }
        /// <summary>Items that give the values offered, instead of the data's values.</summary>
        public object ItemsSource {
            get => itemsSource;
            set => SetAndUpdate(ref itemsSource, value);
        }
        /// <summary>Only values whose text holds it are shown.</summary>
        public string SearchString {
            get => searchString;
            set {
                if(searchString == value)
                    return;
                searchString = value;
                OnPropertyChanged();
                UpdateFilterValues();
            }
        }
        /// <summary>Run when the person taps a value (the picker items close on it).</summary>
        public ICommand TapCommand { get; set; }

        protected override void UpdateCore(CriteriaOperator filter) {
            var rows = Client.GetValues(false);
            var counts = new Dictionary<object, int>();
            int nullCount = 0;
            foreach(var value in rows) {
                if(value == null)
                    nullCount++;
                else
                    counts[value] = counts.TryGetValue(value, out int count) ? count + 1 : 1;
            }
            int CountOf(object value) => value == null ? nullCount : counts.TryGetValue(value, out int count) ? count : 0;
            IEnumerable<(object Value, string Text)> values;
            if(ItemsSource is System.Collections.IEnumerable items) {
                values = items.Cast<object>().Select(i => (
                    string.IsNullOrEmpty(ValueMember) ? i : ReflectionUtils.GetPropertyValue(i, ValueMember),
                    string.IsNullOrEmpty(DisplayMember) ? null : Convert.ToString(ReflectionUtils.GetPropertyValue(i, DisplayMember), CultureInfo.CurrentCulture)));
            } else {
                values = (ShowValuesOutOfFilter == true ? Client.GetValues(true) : rows).Distinct().Select(v => (v, (string)null));
            }
            // The values the field is filtered by stay offered while the rest of the filter hides their rows.
            var list = values.ToList();
            list.AddRange(GetEqualValues(filter).Where(c => !list.Any(v => Equals(v.Value, c))).Select(c => (c, (string)null)));
            var infos = list.Select(v => new FilterValueInfo(v.Value, GetDisplayText(v.Value, v.Text), CountOf(v.Value))).ToList();
            var sorted = Sort(infos);
            // The same values keep their entries, so that a list or chip group showing them keeps its selection.
            if(!sorted.SequenceEqual(allValues) || !sorted.Select(v => v.Count).SequenceEqual(allValues.Select(v => v.Count)))
                allValues = sorted;
            UpdateFilterValues();
            OnValuesUpdated(filter, allValues);
        }
        /// <summary>Takes the chosen values from the field's filter, among the values offered.</summary>
        protected abstract void OnValuesUpdated(CriteriaOperator filter, IList<FilterValueInfo> values);

        string GetDisplayText(object value, string text) {
            text ??= Client.GetDisplayText(value);
            return getCustomDisplayText == null ? text : getCustomDisplayText(value, text);
        }
        /// <summary>
        /// NoSort keeps the order the rows give; AvailableFirst puts the values that rows have before the others,
        /// PopularFirst those of more rows first; then, and for Default and Ascending, by value.
        /// </summary>
        IList<FilterValueInfo> Sort(List<FilterValueInfo> values) {
            if(FilterValuesSortMode == FilterValuesSortMode.NoSort)
                return values;
            Func<FilterValueInfo, int> first = FilterValuesSortMode switch {
                FilterValuesSortMode.AvailableFirst => v => v.Count > 0 ? 0 : 1,
                FilterValuesSortMode.PopularFirst => v => -(v.Count ?? 0),
                _ => v => 0,
            };
            return values.OrderBy(first).ThenBy(v => v.Value, Comparer<object>.Create(CompareValues)).ToList();
        }
        static int CompareValues(object value1, object value2) {
            if(value1 == null || value2 == null)
                return value1 == null ? (value2 == null ? 0 : -1) : 1;
            if(value1.GetType() == value2.GetType() && value1 is IComparable comparable)
                return comparable.CompareTo(value2);
            return string.Compare(value1.ToString(), value2.ToString(), StringComparison.CurrentCulture);
        }
        void UpdateFilterValues() {
            var shown = string.IsNullOrEmpty(SearchString) ? allValues
                : allValues.Where(v => v.DisplayText?.Contains(SearchString, StringComparison.CurrentCultureIgnoreCase) == true).ToList();
            if(shown.Count == FilterValues.Count && shown.Zip(FilterValues).All(p => ReferenceEquals(p.First, p.Second)))
                return;
            FilterValues = shown;
            OnPropertyChanged(nameof(FilterValues));
        }
    }

    /// <summary>One value chosen of the list: the field equals it.</summary>
    public class FilterListModel : FilterListModelBase {
        FilterValueInfo selectedFilterValue;

        public FilterListModel(FilterModelClient client, object item, Func<object, string, string> getCustomDisplayText)
            : base(client, item, getCustomDisplayText) { }
        /// <summary>The value the field is filtered by; null shows every row.</summary>
        public FilterValueInfo SelectedFilterValue {
            get => selectedFilterValue;
            set => SetState(ref selectedFilterValue, value, v => v == null ? null : new BinaryOperator(FieldName, v.Value));
        }
        protected override void OnValuesUpdated(CriteriaOperator filter, IList<FilterValueInfo> values) {
            var chosen = GetEqualValues(filter).ToList();
            SelectedFilterValue = chosen.Count == 1 ? values.FirstOrDefault(v => Equals(v.Value, chosen[0])) : null;
        }
    }

    /// <summary>Several values checked of the list: the field equals one of them.</summary>
    public class FilterCheckedListModel : FilterListModelBase {
        bool selectAllWhenFilterIsNull;

        public FilterCheckedListModel(FilterModelClient client, object item, Func<object, string, string> getCustomDisplayText)
            : base(client, item, getCustomDisplayText) {
            SelectedFilterValues.CollectionChanged += (s, e) => ApplyFilter(CreateFilter());
        }
        /// <summary>The values checked; the person's list adds and removes them.</summary>
        public ObservableCollection<FilterValueInfo> SelectedFilterValues { get; } = new ObservableCollection<FilterValueInfo>();
        /// <summary>With no filter on the field every value shows checked, and checking all of them drops the filter.</summary>
        public bool SelectAllWhenFilterIsNull {
            get => selectAllWhenFilterIsNull;
            set => SetAndUpdate(ref selectAllWhenFilterIsNull, value);
        }
        CriteriaOperator CreateFilter() {
            if(SelectedFilterValues.Count == 0 || SelectAllWhenFilterIsNull && FilterValues.All(SelectedFilterValues.Contains))
                return null;
            var operands = SelectedFilterValues.Select(v => (CriteriaOperator)new BinaryOperator(FieldName, v.Value)).ToArray();
            return operands.Length == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands);
        }
        protected override void OnValuesUpdated(CriteriaOperator filter, IList<FilterValueInfo> values) {
            var chosen = filter is null && SelectAllWhenFilterIsNull ? values.ToList()
                : values.Where(v => GetEqualValues(filter).Contains(v.Value)).ToList();
            if(chosen.Count == SelectedFilterValues.Count && chosen.All(c => SelectedFilterValues.Any(v => ReferenceEquals(v, c))))
                return;
            SelectedFilterValues.Clear();
            foreach(var value in chosen)
                SelectedFilterValues.Add(value);
        }
    }

    /// <summary>A check of three states: checked keeps the rows whose field is true, unchecked those where it is false, indeterminate all.</summary>
    public class FilterCheckItemModel : FilterModelBase {
        bool? value;

        public FilterCheckItemModel(FilterModelClient client, object item) : base(client, item) { }
        public bool? Value {
            get => value;
            set => SetState(ref this.value, value, v => v == null ? null : new BinaryOperator(FieldName, v.Value));
        }
        protected override void UpdateCore(CriteriaOperator filter) {
            var values = GetEqualValues(filter).ToList();
            Value = values.Count == 1 && values[0] is bool check ? check : null;
        }
    }

    /// <summary>A switch: on keeps the rows whose field is true, off shows all.</summary>
    public class FilterSwitchItemModel : FilterModelBase {
        bool value;

        public FilterSwitchItemModel(FilterModelClient client, object item) : base(client, item) { }
        public bool Value {
            get => value;
            set => SetState(ref this.value, value, v => v ? new BinaryOperator(FieldName, true) : null);
        }
        protected override void UpdateCore(CriteriaOperator filter) {
            Value = GetEqualValues(filter).SequenceEqual(new object[] { true });
        }
    }

    /// <summary>
    /// A range of the field: From and To bound it (either may be left open); Minimum and Maximum are the smallest and
    /// largest values in the rows that the rest of the control's filter lets through.
    /// </summary>
    public abstract class FilterRangeModelBase<T> : FilterModelBase where T : struct, IComparable<T> {
        T? from, to, minimum, maximum;

        protected FilterRangeModelBase(FilterModelClient client, object item) : base(client, item) { }
        public T? Minimum {
            get => minimum;
            private set { minimum = value; OnPropertyChanged(); }
        }
        public T? Maximum {
            get => maximum;
            private set { maximum = value; OnPropertyChanged(); }
        }
        public T? From {
            get => from;
            set => SetState(ref from, value, _ => CreateFilter());
        }
        public T? To {
            get => to;
            set => SetState(ref to, value, _ => CreateFilter());
        }
        CriteriaOperator CreateFilter() => CriteriaOperator.And(new[] {
            From is T low ? new BinaryOperator(FieldName, low, BinaryOperatorType.GreaterOrEqual) : null,
            To is T high ? new BinaryOperator(FieldName, high, BinaryOperatorType.LessOrEqual) : null,
        });
        protected override void UpdateCore(CriteriaOperator filter) {
            var values = Client.GetValues(false).Where(v => v != null).Select(Convert).ToList();
            Minimum = values.Count == 0 ? null : values.Min();
            Maximum = values.Count == 0 ? null : values.Max();
            var operands = filter is GroupOperator { OperatorType: GroupOperatorType.And } group ? group.Operands : new[] { filter };
            From = Bound(operands, BinaryOperatorType.GreaterOrEqual);
            To = Bound(operands, BinaryOperatorType.LessOrEqual);
        }
        T? Bound(IEnumerable<CriteriaOperator> operands, BinaryOperatorType type)
            => operands.OfType<BinaryOperator>().Where(b => b.OperatorType == type && b.RightOperand is OperandValue { Value: not null })
                .Select(b => (T?)Convert(((OperandValue)b.RightOperand).Value)).FirstOrDefault();
        protected abstract T Convert(object value);
    }

    public class FilterNumericRangeModel : FilterRangeModelBase<decimal> {
        public FilterNumericRangeModel(FilterModelClient client, object item) : base(client, item) { }
        protected override decimal Convert(object value) => System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
    }

    public class FilterDateRangeModel : FilterRangeModelBase<DateTime> {
        public FilterDateRangeModel(FilterModelClient client, object item) : base(client, item) { }
        protected override DateTime Convert(object value) => System.Convert.ToDateTime(value, CultureInfo.InvariantCulture);
    }
}
