/*
 * Defines the abstract base for one field of a data form. It is a visual element that holds
 * bindable label, layout, font and color settings, is tied to one property of a source object
 * through a property accessor, and owns a lazily built inner editor. Reads and writes go through
 * GetValue and SetValue to the accessor against SourceObject, and writes are converted to a
 * nullable property's underlying type first. Reading InnerEditor creates the editor, parents it to
 * the item and has a mapper copy item properties onto it. ConfigureEditor applies automation id,
 * enabled state and box mode, remaps, then lets subclasses customize. Changing FieldName makes the
 * generator for SourceObject reset the item's data provider.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Editors.Internal;

namespace DevExpress.Maui.DataForm {
    /// <summary>
    /// Subclasses supply the editor type, a fallback property type and the concrete editor;
    /// everything else here is shared by every kind of form item.
    /// </summary>
    public abstract class DataFormItem : VisualElement {
        /// <summary>
        /// Shared default for both RowOrder and ItemOrderInRow, so an item whose order was never
        /// assigned reports -1 for each.
        /// </summary>
        internal const int DefaultRowOrder = -1;
        /// <summary>
        /// Zero-star default for LabelWidth.
        /// </summary>
        internal static readonly GridLength DefaultLabelWidth = new GridLength(0, GridUnitType.Star);
        /// <summary>
        /// Defaults to "&lt;default&gt;", the same key GetGroupName returns for a null or empty
        /// name, so unset and cleared names fall into one group.
        /// </summary>
        public static readonly BindableProperty GroupNameProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, string>(o => o.GroupName, "<default>");
        /// <summary>
        /// One-way by default; every change runs UpdatePropertyData, which rebuilds the item's data
        /// provider for the new field.
        /// </summary>
        public static readonly BindableProperty FieldNameProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, string>(o => o.FieldName, string.Empty, defaultBindingMode: BindingMode.OneWay, propertyChanged: UpdatePropertyData);
        public static readonly BindableProperty IsVisibleProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, bool>(o => o.IsVisible, true);
        public static readonly BindableProperty IsEnabledProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, bool>(o => o.IsEnabled, true);
        /// <summary>
        /// Second, internal enabled flag, combined with IsEnabled in GetActualIsEnabled and mapped
        /// onto the editor's IsEnabled alongside it.
        /// </summary>
        internal static readonly BindableProperty NestedIsEnabledProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, bool>(o => o.NestedIsEnabled, true);
        public static readonly BindableProperty LabelIconProperty =
             BindingUtils.Instance.CreateBindableProperty<DataFormItem, ImageSource>(o => o.LabelIcon, null);
        public static readonly BindableProperty LabelTextProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, string>(o => o.LabelText, null);
        public static readonly BindableProperty LabelPositionProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, DataFormLabelPosition?>(o => o.LabelPosition, null);
        public static readonly BindableProperty HelpTextProperty =
          BindingUtils.Instance.CreateBindableProperty<DataFormItem, string>(o => o.HelpText, null);
        public static readonly BindableProperty LabelHorizontalAlignmentProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, LayoutAlignment?>(o => o.LabelHorizontalAlignment, null);

        public static readonly BindableProperty RowOrderProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, int>(o => o.RowOrder, DefaultRowOrder);
        public static readonly BindableProperty ItemOrderInRowProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, int>(o => o.ItemOrderInRow, DefaultRowOrder);
        public static readonly BindableProperty RowSpanProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, int>(o => o.RowSpan, 1);
        public static readonly BindableProperty IsLabelVisibleProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, bool?>(o => o.IsLabelVisible, null);
        public static readonly BindableProperty LabelWidthProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, GridLength>(o => o.LabelWidth, DefaultLabelWidth);
        /// <summary>
        /// NaN is used as the default for this and the other size and font-size properties; code
        /// reading them must test for NaN explicitly, since every ordinary comparison with NaN is
        /// false.
        /// </summary>
        public static readonly BindableProperty LabelMinWidthProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, double>(o => o.LabelMinWidth, double.NaN);
        public static readonly BindableProperty LabelMaxWidthProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, double>(o => o.LabelMaxWidth, double.NaN);
        public static readonly BindableProperty EditorWidthProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, DataFormItemLength>(o => o.EditorWidth, DataFormItemLength.Default);
        public static readonly BindableProperty EditorMinWidthProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, double>(o => o.EditorMinWidth, double.NaN);
        public static readonly BindableProperty EditorMaxWidthProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, double>(o => o.EditorMaxWidth, double.NaN);
        /// <summary>
        /// Default padding is taken from DataFormView.DefaultPadding, not from a value defined in
        /// this class.
        /// </summary>
        public static readonly BindableProperty PaddingProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, Thickness>(o => o.Padding, DataFormView.DefaultPadding);
        public static readonly BindableProperty LabelIndentProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, double>(o => o.LabelIndent, double.NaN);
        /// <summary>
        /// Unlike the other colors, which default to DXColor.Default, BackgroundColor defaults to
        /// null.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, Color>(o => o.BackgroundColor, null);
        public static readonly BindableProperty LabelColorProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, Color>(o => o.LabelColor, DXColor.Default);
        public static readonly BindableProperty ErrorColorProperty =
           BindingUtils.Instance.CreateBindableProperty<DataFormItem, Color>(o => o.ErrorColor, DXColor.Default);
        public static readonly BindableProperty HelpTextColorProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, Color>(o => o.HelpTextColor, DXColor.Default);
        public static readonly BindableProperty LabelFontSizeProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, double>(o => o.LabelFontSize, double.NaN);
        public static readonly BindableProperty BottomTextFontSizeProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, double>(o => o.BottomTextFontSize, double.NaN);
        public static readonly BindableProperty LabelFontAttributesProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, FontAttributes?>(o => o.LabelFontAttributes, null);
        public static readonly BindableProperty BottomTextFontAttributesProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, FontAttributes?>(o => o.BottomTextFontAttributes, null);
        public static readonly BindableProperty LabelFontFamilyProperty =
           BindingUtils.Instance.CreateBindableProperty<DataFormItem, string>(o => o.LabelFontFamily, null);
        public static readonly BindableProperty BottomTextFontFamilyProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, string>(o => o.BottomTextFontFamily, null);
        public static readonly BindableProperty ReserveBottomTextLineProperty =
            BindingUtils.Instance.CreateBindableProperty<DataFormItem, bool?>(o => o.ReserveBottomTextLine, null);

        /// <summary>
        /// Backing field for PropertyAccessor; it is only handed out while SourceObject is
        /// non-null.
        /// </summary>
        PropertyAccessor propertyAccessor;
        /// <summary>
        /// Created on first read of InnerEditor and kept for the item's lifetime.
        /// </summary>
        VisualElement innerEditor;

        public string GroupName {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }
        public string FieldName {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }
        public bool IsVisible {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
        public bool IsEnabled {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }
        internal bool NestedIsEnabled {
            get { return (bool)GetValue(NestedIsEnabledProperty); }
            set { SetValue(NestedIsEnabledProperty, value); }
        }
        public bool? IsLabelVisible {
            get { return (bool?)GetValue(IsLabelVisibleProperty); }
            set { SetValue(IsLabelVisibleProperty, value); }
        }
        public ImageSource LabelIcon {
            get { return (ImageSource)GetValue(LabelIconProperty); }
            set { SetValue(LabelIconProperty, value); }
        }
        public string LabelText {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        public string HelpText {
            get { return (string)GetValue(HelpTextProperty); }
            set { SetValue(HelpTextProperty, value); }
        }
        public DataFormLabelPosition? LabelPosition {
            get { return (DataFormLabelPosition?)GetValue(LabelPositionProperty); }
            set { SetValue(LabelPositionProperty, value); }
        }
        public LayoutAlignment? LabelHorizontalAlignment {
            get { return (LayoutAlignment?)GetValue(LabelHorizontalAlignmentProperty); }
            set { SetValue(LabelHorizontalAlignmentProperty, value); }
        }
        public int RowOrder {
            get { return (int)GetValue(RowOrderProperty); }
            set { SetValue(RowOrderProperty, value); }
        }
        public int ItemOrderInRow {
            get { return (int)GetValue(ItemOrderInRowProperty); }
            set { SetValue(ItemOrderInRowProperty, value); }
        }
        public int RowSpan {
            get { return (int)GetValue(RowSpanProperty); }
            set { SetValue(RowSpanProperty, value); }
        }
        [TypeConverter(typeof(GridLengthTypeConverter))]
        public GridLength LabelWidth {
            get { return (GridLength)GetValue(LabelWidthProperty); }
            set { SetValue(LabelWidthProperty, value); }
        }
        public double LabelMinWidth {
            get { return (double)GetValue(LabelMinWidthProperty); }
            set { SetValue(LabelMinWidthProperty, value); }
        }
        public double LabelMaxWidth {
            get { return (double)GetValue(LabelMaxWidthProperty); }
            set { SetValue(LabelMaxWidthProperty, value); }
        }
        public DataFormItemLength EditorWidth {
            get { return (DataFormItemLength)GetValue(EditorWidthProperty); }
            set { SetValue(EditorWidthProperty, value); }
        }
        public double EditorMinWidth {
            get { return (double)GetValue(EditorMinWidthProperty); }
            set { SetValue(EditorMinWidthProperty, value); }
        }
        public double EditorMaxWidth {
            get { return (double)GetValue(EditorMaxWidthProperty); }
            set { SetValue(EditorMaxWidthProperty, value); }
        }
        public Thickness Padding {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
        public double LabelIndent {
            get { return (double)GetValue(LabelIndentProperty); }
            set { SetValue(LabelIndentProperty, value); }
        }
        public Color BackgroundColor {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }
        public Color LabelColor {
            get { return (Color)GetValue(LabelColorProperty); }
            set { SetValue(LabelColorProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double LabelFontSize {
            get { return (double)GetValue(LabelFontSizeProperty); }
            set { SetValue(LabelFontSizeProperty, value); }
        }
        [TypeConverter(typeof(FontSizeConverter))]
        public double BottomTextFontSize {
            get { return (double)GetValue(BottomTextFontSizeProperty); }
            set { SetValue(BottomTextFontSizeProperty, value); }
        }
        public FontAttributes? LabelFontAttributes {
            get { return (FontAttributes?)GetValue(LabelFontAttributesProperty); }
            set { SetValue(LabelFontAttributesProperty, value); }
        }
        public FontAttributes? BottomTextFontAttributes {
            get { return (FontAttributes?)GetValue(BottomTextFontAttributesProperty); }
            set { SetValue(BottomTextFontAttributesProperty, value); }
        }
        public string LabelFontFamily {
            get { return (string)GetValue(LabelFontFamilyProperty); }
            set { SetValue(LabelFontFamilyProperty, value); }
        }
        public string BottomTextFontFamily {
            get { return (string)GetValue(BottomTextFontFamilyProperty); }
            set { SetValue(BottomTextFontFamilyProperty, value); }
        }
        public Color HelpTextColor {
            get { return (Color)GetValue(HelpTextColorProperty); }
            set { SetValue(HelpTextColorProperty, value); }
        }
        public Color ErrorColor {
            get { return (Color)GetValue(ErrorColorProperty); }
            set { SetValue(ErrorColorProperty, value); }
        }
        public bool? ReserveBottomTextLine {
            get { return (bool?)GetValue(ReserveBottomTextLineProperty); }
            set { SetValue(ReserveBottomTextLineProperty, value); }
        }
        public bool ActualIsEnabled => GetActualIsEnabled();
        /// <summary>
        /// Any one of three checks can disable the item: a read-only accessor, an explicitly set
        /// IsEnabled of false, or an explicitly set NestedIsEnabled of false. Unset flags are
        /// ignored, and if nothing disables the item the result is the IsEnabled default, true.
        /// Example: IsEnabled never set, NestedIsEnabled set to false, writable accessor: the first
        /// two checks pass and the third returns false.
        /// </summary>
        bool GetActualIsEnabled() {
            if(PropertyAccessor?.IsReadOnly == true) return false;
            if(!(IsSet(IsEnabledProperty) ? IsEnabled : true)) return false;
            if(!(IsSet(NestedIsEnabledProperty) ? NestedIsEnabled : true)) return false;
            return (bool)IsEnabledProperty.DefaultValue;
        }
        internal bool IsAutoGenerated { get; set; }
        internal IEnumerable<Attribute> CustomAttributes { get; set; }
        internal BoxMode? BoxMode { get; set; }
        internal object SourceObject { get; set; }
        internal PropertyAccessor PropertyAccessor {
            // Returning null without a source object makes GetValue, SetValue, the read-only check
            // and GetActualPropertyType all behave as if no accessor existed, even when one has
            // been assigned.
            get {
                if(SourceObject == null)
                    return null;
                return propertyAccessor;
            }
            set { propertyAccessor = value; }
        }

        /// <summary>
        /// Parameterless overload beside BindableObject.GetValue(BindableProperty); it returns null
        /// when there is no accessor or source object.
        /// </summary>
        public object GetValue() {
            return PropertyAccessor?.GetValue(SourceObject);
        }
        /// <summary>
        /// The target type comes from the accessor, or from the value itself when there is none.
        /// Example: property type int? and newValue a boxed long 5. The underlying type int differs
        /// from long, so Convert.ChangeType yields int 5 before it is stored. For a non-nullable
        /// int property the underlying type is null and the value is passed through unchanged. Any
        /// exception, for example from an impossible conversion or from the accessor, is written to
        /// the console and the stored value stays as it was.
        /// </summary>
        public virtual void SetValue(object newValue) {
            try {
                var newValueType = newValue?.GetType();
                var propertyType = PropertyAccessor?.PropertyType ?? newValueType;
                // Only reached with no accessor type and a null value; SetValueCore then passes
                // the null on, and without an accessor that does nothing.
                if(propertyType == null) {
                    SetValueCore(newValue);
                    return;
                }
                var propertyUnderlyingType = Nullable.GetUnderlyingType(propertyType);
                if(newValue != null && propertyUnderlyingType != null && propertyUnderlyingType != newValueType) {
                    var changedValue = Convert.ChangeType(newValue, propertyUnderlyingType);
                    SetValueCore(changedValue);
                }
                else
                    SetValueCore(newValue);
            }
            catch(Exception e) {
                Console.WriteLine(e.ToString());
            }
        }
        /// <summary>
        /// Writes through the accessor to SourceObject; a no-op when PropertyAccessor is null.
        /// </summary>
        void SetValueCore(object newValue) {
            PropertyAccessor?.SetValue(SourceObject, newValue);
        }
        /// <summary>
        /// Uses the subclass's default type when there is no accessor or it reports no type;
        /// otherwise EditorTypeResolver maps the accessor's declared type.
        /// </summary>
        internal Type GetActualPropertyType() {
            if(PropertyAccessor == null || PropertyAccessor.PropertyType == null)
                return GetDefaultPropertyType();
            return EditorTypeResolver.GetPropertyType(PropertyAccessor.PropertyType);
        }
        internal string GetGroupName() {
            if(string.IsNullOrEmpty(GroupName))
                return "<default>";
            return GroupName;
        }
        /// <summary>
        /// Property-changed callback for FieldName; non-item bindables are ignored.
        /// </summary>
        static void UpdatePropertyData(BindableObject bindable, object oldvalue, object newvalue) {
            DataFormItem item = bindable as DataFormItem;
            if(item != null)
                ApplyPropertyInfo(item);
        }
        /// <summary>
        /// The generator is looked up by the item's SourceObject and asked to reset this item's
        /// data provider.
        /// </summary>
        static void ApplyPropertyInfo(DataFormItem item) {
            DataFormGenerator generator = DataFormGeneratorProvider.Get(item.SourceObject);
            generator.ResetItemDataProvider(item);
        }
        /// <summary>
        /// Editors fill their space unless a subclass overrides this alignment.
        /// </summary>
        internal virtual LayoutAlignment GetEditorAlignment() {
            return LayoutAlignment.Fill;
        }
        internal virtual VisualElement InnerEditor {
            get {
                // innerEditor is assigned before Mapper is touched, so when Mapper builds itself
                // from InnerEditor it gets this editor back instead of creating another one.
                if(innerEditor == null) {
                    innerEditor = InitEditor();
                    Mapper.MapProperties();
                }
                return innerEditor;
            }
        }
        /// <summary>
        /// The new editor is parented to the item so it sits in the item's element tree.
        /// </summary>
        VisualElement InitEditor() {
            VisualElement editor = CreateEditor();
            editor.Parent = this;
            return editor;
        }
        IDataFormPropertyMapper mapper;
        /// <summary>
        /// Built once from InnerEditor, so reading Mapper first also creates the editor.
        /// </summary>
        internal IDataFormPropertyMapper Mapper {
            get { return mapper ?? (mapper = RegisterMapper(InnerEditor)); }
        }
        /// <summary>
        /// Each instance takes the next id from DataFormItemIdGenerator when it is constructed.
        /// </summary>
        internal string Id { get; } = DataFormItemIdGenerator.GetNext();
        protected DataFormItem() {
        }
        /// <summary>
        /// Only members the attribute marks as set are copied, so unset attribute members leave
        /// this item's defaults in place.
        /// </summary>
        internal DataFormItem(EditorDataTypeAttribute editorAttribute) : this() {
            if(editorAttribute.IsSet(nameof(editorAttribute.AutomationId)))
                AutomationId = editorAttribute.AutomationId;
            if(editorAttribute.IsSet(nameof(editorAttribute.IsEnabled)))
                IsEnabled = editorAttribute.IsEnabled;
        }
        /// <summary>
        /// Subclasses report which editor kind they represent.
        /// </summary>
        internal abstract EditorType EditorType { get; }
        /// <summary>
        /// Fallback type for GetActualPropertyType when no accessor type is available.
        /// </summary>
        internal abstract Type GetDefaultPropertyType();
        /// <summary>
        /// Called once, from InitEditor, the first time InnerEditor is read.
        /// </summary>
        private protected abstract VisualElement CreateEditor();
        /// <summary>
        /// Runs last in ConfigureEditor, so the base version overwrites the IsEnabled values set
        /// earlier and by the mapper with ActualIsEnabled, which also reflects a read-only
        /// accessor. An override that skips base leaves those earlier values in place.
        /// </summary>
        protected virtual void CustomizeEditor(VisualElement editor) {
            editor.IsEnabled = ActualIsEnabled;
        }
        /// <summary>
        /// A null editor is ignored.
        /// </summary>
        internal void ConfigureEditor(VisualElement editor) {
            if(editor == null) return;
            // An automation id already set on the editor wins over the item's.
            if(!editor.IsSet(AutomationIdProperty))
                editor.AutomationId = AutomationId;
            // IsEnabled is copied only when set on the item, so the editor's own default otherwise
            // stands until CustomizeEditor runs.
            if(IsSet(IsEnabledProperty))
                editor.IsEnabled = IsEnabled;
            // Box mode only applies to EditBase editors and only when the item has one.
            if(editor is EditBase editBase) {
                if(BoxMode.HasValue)
                    editBase.BoxMode = BoxMode.Value;
            }
            // Mapper is bound to InnerEditor, not necessarily the editor passed in, and reading it
            // may create InnerEditor.
            Mapper.MapProperties();
            CustomizeEditor(editor);
        }

        /// <summary>
        /// Both enabled flags are registered as one multi-mapping onto the editor's IsEnabled;
        /// subclasses override this to add mappings for their own editor and must return the
        /// mapper.
        /// </summary>
        internal virtual IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            var mapper = PropertyMapper.Create(this, editor);
            mapper.RegisterMultiMapping(
                mapper.CreateMapping<bool>(IsEnabledProperty, (e, v) => e.IsEnabled = v),
                mapper.CreateMapping<bool>(NestedIsEnabledProperty, (e, v) => e.IsEnabled = v)
            );
            return mapper;
        }
        /// <summary>
        /// Default comparison is Object.Equals. Two nulls are equal, but a boxed int 5 and a boxed
        /// long 5 are not; subclasses can override this to loosen it.
        /// </summary>
        internal virtual bool IsValuesEquals(object value1, object value2) {
            return Equals(value1, value2);
        }
    }
}
