/*
 * Edits a value through a ComboBoxEdit picker inside a data form. The list of choices comes from
 * ItemsSource when it is set, otherwise from an enumerable passed in by the caller of
 * MakeItemSource, otherwise from the members of the bound property's enum type, and the result is
 * cached in actualItemsSource. GetIndexByValue and GetValueByIndex translate between a stored
 * value and a position in that cached list, reading each item's ValueMember when one is named.
 * RegisterMapper forwards every bindable property to the editor, replacing a null ItemsSource with
 * the cached list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors;

namespace DevExpress.Maui.DataForm {
    public class DataFormComboBoxItem : DataFormTextItemBase {
        /// <summary>
        /// Shared registrar for all the bindable property fields below; each Create call registers
        /// one property on this type.
        /// </summary>
        static readonly BindableRegistrar<DataFormComboBoxItem> builder = BindableRegistrar.New<DataFormComboBoxItem>();
        /// <summary>
        /// Setting the obsolete FilterMode converts the new value and writes it to FilterCondition,
        /// so both stay in step; FilterCondition never writes back to FilterMode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use FilterConditionProperty instead.")]
        public static readonly BindableProperty FilterModeProperty = builder.Create(it => it.FilterMode).WithDefaultValue(FilterMode.StartsWith)
            .WhenChanged((x, o, n) => x.FilterCondition = n.ToFilterCondition())
            .AsProperty();
        public static readonly BindableProperty ItemsSourceProperty = builder.Create(it => it.ItemsSource)
            .AsProperty();
        public static readonly BindableProperty DisplayMemberProperty = builder.Create(it => it.DisplayMember)
            .AsProperty();
        public static readonly BindableProperty ValueMemberProperty = builder.Create(it => it.ValueMember)
            .AsProperty();
        public static readonly BindableProperty ItemTemplateProperty = builder.Create(it => it.ItemTemplate)
            .AsProperty();
        public static readonly BindableProperty DisplayItemTemplateProperty = builder.Create(it => it.DisplayItemTemplate)
            .AsProperty();
        public static readonly BindableProperty IsFilterEnabledProperty = builder.Create(it => it.IsFilterEnabled)
            .AsProperty();
        public static readonly BindableProperty FilterConditionProperty = builder.Create(it => it.FilterCondition).WithDefaultValue(DataFilterCondition.Contains)
            .AsProperty();
        /// <summary>
        /// The default is read from ComboBoxEditBase's own property default, so the item and the
        /// editor start with the same comparison.
        /// </summary>
        public static readonly BindableProperty FilterComparisonTypeProperty = builder.Create(it => it.FilterComparisonType).WithDefaultValue((StringComparison)ComboBoxEditBase.FilterComparisonTypeProperty.DefaultValue)
            .AsProperty();
        public static readonly BindableProperty NoResultsFoundTextProperty = builder.Create(it => it.NoResultsFoundText)
            .AsProperty();
        public static readonly BindableProperty PickerShowModeProperty = builder.Create(it => it.PickerShowMode).WithDefaultValue(DropDownShowMode.DropDown)
            .AsProperty();
        /// <summary>
        /// Null until MakeItemSource builds it, and set back to null when no enum type can be
        /// found; it never holds null items.
        /// </summary>
        List<object> actualItemsSource;
        /// <summary>
        /// Created lazily from the type of the first item read and reused for every later item, so
        /// all items must expose the ValueMember property in a compatible way; it is not reset when
        /// ValueMember changes.
        /// </summary>
        PropertyAccessor actualValuePropertyAccessor;

        internal static new void Init() { }

        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use FilterCondition instead.")]
        public FilterMode FilterMode {
            get { return (FilterMode)GetValue(FilterModeProperty); }
            set { SetValue(FilterModeProperty, value); }
        }
        internal override EditorType EditorType { get { return EditorType.Picker; } }
        public IEnumerable ItemsSource {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public string DisplayMember {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }
        public string ValueMember {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }
        public DataTemplate ItemTemplate {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        public DataTemplate DisplayItemTemplate {
            get { return (DataTemplate)GetValue(DisplayItemTemplateProperty); }
            set { SetValue(DisplayItemTemplateProperty, value); }
        }
        public bool IsFilterEnabled {
            get { return (bool)GetValue(IsFilterEnabledProperty); }
            set { SetValue(IsFilterEnabledProperty, value); }
        }
        public DataFilterCondition FilterCondition {
            get { return (DataFilterCondition)GetValue(FilterConditionProperty); }
            set { SetValue(FilterConditionProperty, value); }
        }
        public StringComparison FilterComparisonType {
            get { return (StringComparison)GetValue(FilterComparisonTypeProperty); }
            set { SetValue(FilterComparisonTypeProperty, value); }
        }
        public string NoResultsFoundText {
            get { return (string)GetValue(NoResultsFoundTextProperty); }
            set { SetValue(NoResultsFoundTextProperty, value); }
        }

        public DropDownShowMode PickerShowMode {
            get { return (DropDownShowMode)GetValue(PickerShowModeProperty); }
            set { SetValue(PickerShowModeProperty, value); }
        }

        public DataFormComboBoxItem() {
        }
        /// <summary>
        /// Copies only the attribute values marked as set, so any unset ones keep the defaults
        /// registered above.
        /// </summary>
        internal DataFormComboBoxItem(DataFormComboBoxEditorAttribute editorAttribute) : base(editorAttribute) {
            if(editorAttribute.IsSet(nameof(DisplayMember)))
                DisplayMember = editorAttribute.DisplayMember;
            if(editorAttribute.IsSet(nameof(ValueMember)))
                ValueMember = editorAttribute.ValueMember;
            if(editorAttribute.IsSet(nameof(NoResultsFoundText)))
                NoResultsFoundText = editorAttribute.NoResultsFoundText;
            if(editorAttribute.IsSet(nameof(IsFilterEnabled)))
                IsFilterEnabled = editorAttribute.IsFilterEnabled;
            if(editorAttribute.IsSet(nameof(FilterCondition)))
                FilterCondition = editorAttribute.FilterCondition;
            if(editorAttribute.IsSet(nameof(FilterComparisonType)))
                FilterComparisonType = editorAttribute.FilterComparisonType;
            if(editorAttribute.IsSet(nameof(PickerShowMode)))
                PickerShowMode = editorAttribute.PickerShowMode;
        }
        internal override Type GetDefaultPropertyType() {
            return null;
        }
        /// <summary>
        /// Never returns null: when nothing has been built, each call hands back a new empty list.
        /// </summary>
        public IList ActualItemsSource {
            get {
                if(actualItemsSource == null)
                    return new List<object>(0);
                return actualItemsSource;
            }
        }
        /// <summary>
        /// Returns whether the list of choices changed. A set ItemsSource always wins and reports
        /// true. Otherwise the list is rebuilt and compared with the old one by element, e.g. old
        /// [A,B] and new [A,B] give false, while old null and new [A] give true.
        /// </summary>
        internal bool MakeItemSource(IEnumerable pickerProviderItemSource) {
            if(ItemsSource != null) {
                MakeActualValues(ItemsSource);
                return true;
            }
            // Kept so the rebuilt list can be compared with it below.
            List<object> oldActualItemsSource = actualItemsSource;

            // With no caller-supplied list, fall back to the enum members of the bound property's
            // type, or to null.
            if(pickerProviderItemSource == null)
                TryUpdateAutoValues();
            else
                MakeActualValues(pickerProviderItemSource);

            // When either side is null the list changed only if exactly one side is null; two
            // nulls give false.
            if(oldActualItemsSource == null || actualItemsSource == null)
                return (oldActualItemsSource == null) ^ (actualItemsSource == null);
            return !oldActualItemsSource.SequenceEqual(actualItemsSource);
        }
        /// <summary>
        /// For an enum-typed property, fills the list with every enum member in Enum.GetValues
        /// order; any other or undeterminable type clears it to null.
        /// </summary>
        void TryUpdateAutoValues() {
            Type propertyType;
            if(!TryGetType(PropertyAccessor, out propertyType) || !propertyType.GetTypeInfo().IsEnum) {
                actualItemsSource = null;
                return;
            }
            actualItemsSource = new List<object>();
            foreach(object value in Enum.GetValues(propertyType)) {
                actualItemsSource.Add(value);
            }
        }
        /// <summary>
        /// Prefers the accessor's declared PropertyType; otherwise uses the runtime type of the
        /// current value on SourceObject. Returns false for a null accessor or a null current
        /// value.
        /// </summary>
        bool TryGetType(PropertyAccessor accessor, out Type propertyType) {
            if(accessor == null) {
                propertyType = null;
                return false;
            }
            if(accessor.PropertyType != null) {
                propertyType = accessor.PropertyType;
                return true;
            }
            propertyType = accessor.GetValue(SourceObject)?.GetType();
            return propertyType != null;
        }
        /// <summary>
        /// Linear search that compares the value with Equals against each item's ValueMember value,
        /// or against the item itself; returns -1 for an empty list or no match.
        /// </summary>
        internal int GetIndexByValue(object value) {
            if(ActualItemsSource == null || ActualItemsSource.Count <= 0)
                return -1;
            for(int i = 0; i < ActualItemsSource.Count; i++) {
                if(Equals(GetActualSourceValue(ActualItemsSource[i]), value))
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Any out-of-range index, including -1 from GetIndexByValue, yields null.
        /// </summary>
        internal object GetValueByIndex(int index) {
            if(index >= 0 && index < this.ActualItemsSource.Count) {
                object item = this.ActualItemsSource[index];
                return GetActualSourceValue(item);
            }
            return null;
        }
        /// <summary>
        /// A null source leaves the current list untouched. Null items are dropped, so indexes
        /// refer to the filtered list, e.g. [A, null, B] places B at index 1.
        /// </summary>
        void MakeActualValues(IEnumerable itemSource) {
            if(itemSource == null)
                return;

            actualItemsSource = new List<object>();
            foreach(object item in itemSource) {
                if(item != null)
                    actualItemsSource.Add(item);
            }
        }
        /// <summary>
        /// Without a ValueMember the item itself serves as the value.
        /// </summary>
        object GetActualSourceValue(object item) {
            if(actualValuePropertyAccessor == null && !string.IsNullOrEmpty(ValueMember))
                actualValuePropertyAccessor = PropertyAccessor.Create(item.GetType(), ValueMember, null);
            if(actualValuePropertyAccessor != null)
                return actualValuePropertyAccessor.GetValue(item);
            return item;
        }
        /// <summary>
        /// Sealed so derived items cannot swap the editor for a different control.
        /// </summary>
        private protected sealed override VisualElement CreateEditor() {
            return new ComboBoxEdit();
        }
        /// <summary>
        /// The base mapper is built first and chained in; each mapping then copies one item
        /// property to the editor property of the same name.
        /// </summary>
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            var mapper = PropertyMapper.Create(this, (ComboBoxEdit)editor, base.RegisterMapper(editor));
            // A null ItemsSource maps to the cached list, so the editor shows the enum or
            // caller-supplied choices.
            mapper.RegisterMapping<IEnumerable>(ItemsSourceProperty, (e, v) => { e.ItemsSource = v ?? ActualItemsSource; });
            mapper.RegisterMapping<string>(DisplayMemberProperty, (e, v) => { e.DisplayMember = v; });
            mapper.RegisterMapping<string>(ValueMemberProperty, (e, v) => { e.ValueMember = v; });
            mapper.RegisterMapping<DataTemplate>(ItemTemplateProperty, (e, v) => { e.ItemTemplate = v; });
            mapper.RegisterMapping<bool>(IsFilterEnabledProperty, (e, v) => { e.IsFilterEnabled = v; });
            mapper.RegisterMapping<DataFilterCondition>(FilterConditionProperty, (e, v) => { e.FilterCondition = v; });
            mapper.RegisterMapping<StringComparison>(FilterComparisonTypeProperty, (e, v) => { e.FilterComparisonType = v; });
            mapper.RegisterMapping<DataTemplate>(DisplayItemTemplateProperty, (e, v) => { e.DisplayItemTemplate = v; });
            mapper.RegisterMapping<string>(NoResultsFoundTextProperty, (e, v) => { e.NoResultsFoundText = v; });
            mapper.RegisterMapping<DropDownShowMode>(PickerShowModeProperty, (e, v) => { e.PickerShowMode = v; });
            return mapper;
        }
    }
}
