/*
 * Defines a MAUI view that holds a data form's layout and styling as two-way bindable properties,
 * and sends editing, validation and commit requests to a native form implementation. Public
 * Commit, Validate and GetValue forward to an INativeDataForm that is attached through
 * SetNativeForm; until then they do nothing, return true or return null. Committing one item's
 * value runs the pre-validators, writes the value into the item, then runs the post-validators on
 * what the item now holds. Whole-form checks go through a separate form validator. The
 * ValidateProperty, ValidateForm and GeneratePropertyItem events let application code report
 * errors or adjust generated items. Box mode and binding context changes are copied down to the
 * items.
 */
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors;
using DevExpress.Maui.Editors.Internal;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using static DevExpress.Maui.DataForm.Internal.DataFormPropertyValidatorFactory;
using static DevExpress.Maui.DataForm.Internal.DataFormValidatorFactory;
using MauiColor = Microsoft.Maui.Graphics.Color;

namespace DevExpress.Maui.DataForm {
    /// <summary>
    /// In XAML, children placed directly inside the element without a property tag go into Items.
    /// </summary>
    [Microsoft.Maui.Controls.ContentProperty(nameof(DataFormView.Items))]
    public class DataFormView : Microsoft.Maui.Controls.View, IDXViewController, IAppearanceOwner, Microsoft.Maui.IVisualTreeElement {
        /// <summary>
        /// Every side is NaN, and NaN is unequal to every number including itself, so code that
        /// tests a thickness against this value must use double.IsNaN rather than ==.
        /// </summary>
        internal static readonly Microsoft.Maui.Thickness DefaultPadding = new Microsoft.Maui.Thickness(double.NaN);
        /// <summary>
        /// The body is empty, but calling any static member runs the static constructor first, so
        /// this call is enough to trigger EditorsHandlersRegistrar.Init and the static field
        /// initializers.
        /// </summary>
        internal static void Init() { }
        static readonly BindableRegistrar<DataFormView> builder = BindableRegistrar.New<DataFormView>();
        /// <summary>
        /// The object the form edits; RaiseValidateForm passes it to ValidateForm handlers beside
        /// the proposed values. Like every property registered in this class, it defaults to
        /// two-way binding, so values the form changes flow back to the bound source.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty DataObjectProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, object>(
            o => o.DataObject,
            null,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// Defaults to true; only the flag is stored here, and nothing in this class reads it.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty IsAutoGenerationEnabledProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, bool>(
            o => o.IsAutoGenerationEnabled,
            true,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// CommitMode and ValidationMode use the same CommitMode enum, and both default to
        /// Manually.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty CommitModeProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, CommitMode>(
            o => o.CommitMode,
            DataForm.CommitMode.Manually,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty ValidationModeProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, CommitMode>(
            o => o.ValidationMode,
            DataForm.CommitMode.Manually,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// The default is a proportional GridLength of 0.3 star, not a fixed size in device units.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelWidthProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, Microsoft.Maui.GridLength>(
          o => o.EditorLabelWidth,
          new Microsoft.Maui.GridLength(0.3, Microsoft.Maui.GridUnitType.Star),
          Microsoft.Maui.Controls.BindingMode.TwoWay
          );
        /// <summary>
        /// The minimum and maximum defaults, 0 and positive infinity, place no limit on the label
        /// width.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelMinWidthProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.EditorLabelMinWidth,
            0d,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelMaxWidthProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.EditorLabelMaxWidth,
            double.PositiveInfinity,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// Unlike the label width, this is a DataFormItemLength rather than a GridLength, and it
        /// defaults to Star.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorWidthProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, DataFormItemLength>(
            o => o.EditorWidth,
            DataFormItemLength.Star,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// The editor limits default to 0 and positive infinity, the same open range as the label
        /// limits.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorMinWidthProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.EditorMinWidth,
            0d,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorMaxWidthProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.EditorMaxWidth,
            double.PositiveInfinity,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorPaddingProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, Microsoft.Maui.Thickness>(
          o => o.EditorPadding,
            new Microsoft.Maui.Thickness(),
             Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// Defaults to -1 rather than 0, the same default used by the label indent and the font
        /// size properties below.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorHorizontalSpacingProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.EditorHorizontalSpacing,
            -1d,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelIndentProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.EditorLabelIndent,
            -1d,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// Default colours are black for labels, light gray for help text and red for errors.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelColorProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, MauiColor>(
            o => o.EditorLabelColor,
            DXColor.Black,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, Microsoft.Maui.Controls.FontAttributes>(
            o => o.EditorLabelFontAttributes,
            Microsoft.Maui.Controls.FontAttributes.None,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, string>(
            o => o.EditorLabelFontFamily,
            null,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// Defaults to -1, so a zero font size and the unset value stay distinct.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.EditorLabelFontSize,
            -1d,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorBottomTextFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, Microsoft.Maui.Controls.FontAttributes>(
            o => o.EditorBottomTextFontAttributes,
            Microsoft.Maui.Controls.FontAttributes.None,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorBottomTextFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, string>(
            o => o.EditorBottomTextFontFamily,
            null,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorBottomTextFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.EditorBottomTextFontSize,
            -1d,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorHelpTextColorProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, MauiColor>(
            o => o.EditorHelpTextColor,
            DXColor.LightGray,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorErrorColorProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, MauiColor>(
            o => o.EditorErrorColor,
            DXColor.Red,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// Defaults to true, so groups may be collapsed unless this is turned off.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty AllowCollapseGroupsProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, bool>(
                    o => o.AllowCollapseGroups,
                    true,
                    Microsoft.Maui.Controls.BindingMode.TwoWay
                    );
        public static readonly Microsoft.Maui.Controls.BindableProperty IsGroupHeaderVisibleProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, bool>(
            o => o.IsGroupHeaderVisible
            , true,
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );

        /// <summary>
        /// The group header colours and font family default to default(T), which is null for these
        /// reference types.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty GroupHeaderBackgroundColorProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, MauiColor>(
            o => o.GroupHeaderBackgroundColor
            , default,
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );
        public static readonly Microsoft.Maui.Controls.BindableProperty GroupHeaderFontAttributesProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, Microsoft.Maui.Controls.FontAttributes>(
            o => o.GroupHeaderFontAttributes,
            Microsoft.Maui.Controls.FontAttributes.None,
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );
        public static readonly Microsoft.Maui.Controls.BindableProperty GroupHeaderTextColorProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, MauiColor>(
            o => o.GroupHeaderTextColor,
            default,
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );
        public static readonly Microsoft.Maui.Controls.BindableProperty GroupHeaderFontFamilyProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, string>(
            o => o.GroupHeaderFontFamily,
            default,
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );
        public static readonly Microsoft.Maui.Controls.BindableProperty GroupHeaderFontSizeProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
            o => o.GroupHeaderFontSize,
            -1d,
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );
        public static readonly Microsoft.Maui.Controls.BindableProperty GroupHeaderPaddingProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, Microsoft.Maui.Thickness>(
            o => o.GroupHeaderPadding,
            new Microsoft.Maui.Thickness(),
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );

        /// <summary>
        /// Defaults to a null colour and a thickness of 0, and the last row's separator is hidden
        /// by default.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty RowSeparatorColorProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, MauiColor>(
                    o => o.RowSeparatorColor,
                    null,
                    Microsoft.Maui.Controls.BindingMode.TwoWay
                            );
        public static readonly Microsoft.Maui.Controls.BindableProperty RowSeparatorThicknessProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, double>(
                    o => o.RowSeparatorThickness,
                    0d,
                    Microsoft.Maui.Controls.BindingMode.TwoWay
                            );

        public static readonly Microsoft.Maui.Controls.BindableProperty IsLastRowSeparatorVisibleProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, bool>(
                    o => o.IsLastRowSeparatorVisible,
                    false,
                    Microsoft.Maui.Controls.BindingMode.TwoWay
                    );
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty IsReadOnlyProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, bool>(
            o => o.IsReadOnly,
            false,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// Defaults to null, so no provider is set unless one is assigned.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty PickerSourceProviderProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, IPickerSourceProvider>(
            o => o.PickerSourceProvider,
            null,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// This is the only property in the class registered with a change callback, passed after
        /// the binding mode and a null argument. BoxModeChanged copies the new mode onto every
        /// item.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorBoxModeProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, BoxMode>(
            o => o.EditorBoxMode,
            DevExpress.Maui.Editors.BoxMode.Outlined,
            Microsoft.Maui.Controls.BindingMode.TwoWay,
            null,
            BoxModeChanged
            );
        /// <summary>
        /// Reads EditorBoxMode from the view rather than using newValue; by the time the callback
        /// runs the property already holds the new value, so both give the same result. Items added
        /// later are not touched here and keep whatever BoxMode they have.
        /// </summary>
        private static void BoxModeChanged(Microsoft.Maui.Controls.BindableObject bindable, object oldValue, object newValue) {
            DataFormView dataFormView = bindable as DataFormView;
            // The cast gives null if the bindable is not a DataFormView, and the null-conditional
            // then skips the loop instead of throwing.
            if(dataFormView?.Items != null) {
                foreach(var item in dataFormView.Items) {
                    item.BoxMode = dataFormView.EditorBoxMode;
                }
            }
        }
        /// <summary>
        /// All four sides default to -1, unlike EditorPadding and GroupHeaderPadding, which default
        /// to zero thickness.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty ContentPaddingProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, Microsoft.Maui.Thickness>(
            o => o.ContentPadding,
            new Microsoft.Maui.Thickness(-1),
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty ReserveBottomTextLineProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, bool>(
            o => o.ReserveBottomTextLine,
            false,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelHorizontalAlignmentProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, Microsoft.Maui.Controls.LayoutAlignment>(
            it => it.EditorLabelHorizontalAlignment,
            Microsoft.Maui.Controls.LayoutAlignment.Start,
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );
        public static readonly Microsoft.Maui.Controls.BindableProperty EditorLabelPositionProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, DataFormLabelPosition>(
            o => o.EditorLabelPosition,
            DataFormLabelPosition.Left,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );
        public static readonly Microsoft.Maui.Controls.BindableProperty IsEditorLabelVisibleProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, bool>(
            o => o.IsEditorLabelVisible,
            true,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );

        /// <summary>
        /// Defaults to false; only the flag is stored here, and nothing in this class reads it.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty IgnoreDataAnnotationValidationProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, bool>(
            o => o.IgnoreDataAnnotationValidation,
            false,
            Microsoft.Maui.Controls.BindingMode.TwoWay
            );

        /// <summary>
        /// Internal, so it cannot be set from outside the assembly, although it is registered the
        /// same way as the public properties.
        /// </summary>
        internal static readonly Microsoft.Maui.Controls.BindableProperty GroupContentBackgroundColorProperty = BindingUtils.Instance.CreateBindableProperty<DataFormView, MauiColor>(
            it => it.GroupContentBackgroundColor,
            default,
            Microsoft.Maui.Controls.BindingMode.TwoWay
        );

        /// <summary>
        /// Runs once per app domain, before the first instance is created or any static member is
        /// used, so the editor handlers are registered before any form is built.
        /// </summary>
        static DataFormView() {
            EditorsHandlersRegistrar.Init();
        }

        /// <summary>
        /// Holds groups in display order; GetItem treats its first argument as an index into this
        /// list.
        /// </summary>
        internal List<DataFormGroup> VisibleGroups { get; } = new List<DataFormGroup>();
        /// <summary>
        /// Maps a group name to that group's items in a SortedList; GetItem looks up a group's name
        /// here and then indexes the result.
        /// </summary>
        internal Dictionary<string, SortedList<DataFormItem>> GroupToItems { get;} = new Dictionary<string, SortedList<DataFormItem>>();

        /// <summary>
        /// Each instance gets its own validator chains from the statically imported factories.
        /// Pre-validators check a value before it is written to an item, post-validators check the
        /// value the item holds, and formValidator checks a whole set of values.
        /// </summary>
        private DataFormPropertyValidator preValidators = CreatePreValidators();
        private DataFormPropertyValidator postValidators = CreatePostValidators();
        private DataFormValidator formValidator = CreateValidators();

        /// <summary>
        /// Both collections are created once in the constructor and never replaced, so Items and
        /// Groups always return the same instances.
        /// </summary>
        DataFormItemsCollection itemsCollection;
        DataFormGroupsCollection groupsCollection;
        /// <summary>
        /// Stays null until SetNativeForm is called; every method that uses it checks for null
        /// first.
        /// </summary>
        INativeDataForm nativeDataForm;
        public DataFormView() {
            // The items collection receives this view, so it can refer back to the form it belongs
            // to.
            itemsCollection = new DataFormItemsCollection(this);
            groupsCollection = new DataFormGroupsCollection();
            // Assigned last, after both collections exist, in case the appearance object looks at
            // them while it is being built.
            ActualAppearance = new DataFormViewActualAppearance(this);
        }
        public DataFormViewActualAppearance ActualAppearance { get; }
        public object DataObject {
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); }
        }

        public bool IsAutoGenerationEnabled {
            get { return (bool)GetValue(IsAutoGenerationEnabledProperty);}
            set { SetValue(IsAutoGenerationEnabledProperty,value);}
        }
        public CommitMode CommitMode {
            get { return (CommitMode)GetValue(CommitModeProperty); }
            set { SetValue(CommitModeProperty, value); }
        }
        public CommitMode ValidationMode {
            get { return (CommitMode)GetValue(ValidationModeProperty); }
            set { SetValue(ValidationModeProperty, value); }
        }
        public bool ReserveBottomTextLine {
            get { return (bool)GetValue(ReserveBottomTextLineProperty); }
            set { SetValue(ReserveBottomTextLineProperty, value); }
        }

        public bool AllowCollapseGroups {
            get { return (bool)GetValue(AllowCollapseGroupsProperty); }
            set { SetValue(AllowCollapseGroupsProperty, value); }
        }


        public bool IsGroupHeaderVisible {
            get { return (bool)GetValue(IsGroupHeaderVisibleProperty); }
            set { SetValue(IsGroupHeaderVisibleProperty, value); }
        }


        public MauiColor GroupHeaderBackgroundColor {
            get { return (MauiColor)GetValue(GroupHeaderBackgroundColorProperty); }
            set { SetValue(GroupHeaderBackgroundColorProperty, value); }
        }

        public MauiColor GroupHeaderTextColor {
            get { return (MauiColor)GetValue(GroupHeaderTextColorProperty); }
            set { SetValue(GroupHeaderTextColorProperty, value); }
        }
        /// <summary>
        /// FontSizeConverter lets XAML set this with a named size as well as a number.
        /// </summary>
        [TypeConverter(typeof(Microsoft.Maui.Controls.FontSizeConverter))]
        public double GroupHeaderFontSize {
            get { return (double)GetValue(GroupHeaderFontSizeProperty); }
            set { SetValue(GroupHeaderFontSizeProperty, value); }
        }

        public string GroupHeaderFontFamily {
            get { return (string)GetValue(GroupHeaderFontFamilyProperty); }
            set { SetValue(GroupHeaderFontFamilyProperty, value); }
        }
        public Microsoft.Maui.Controls.FontAttributes GroupHeaderFontAttributes {
            get { return (Microsoft.Maui.Controls.FontAttributes)GetValue(GroupHeaderFontAttributesProperty); }
            set { SetValue(GroupHeaderFontAttributesProperty, value); }
        }

        public Microsoft.Maui.Thickness GroupHeaderPadding {
            get { return (Microsoft.Maui.Thickness)GetValue(GroupHeaderPaddingProperty); }
            set { SetValue(GroupHeaderPaddingProperty, value); }
        }

        public MauiColor RowSeparatorColor {
            get { return (MauiColor)GetValue(RowSeparatorColorProperty); }
            set { SetValue(RowSeparatorColorProperty, value); }
        }
        public double RowSeparatorThickness {
            get { return (double)GetValue(RowSeparatorThicknessProperty); }
            set { SetValue(RowSeparatorThicknessProperty, value); }
        }
        public bool IsLastRowSeparatorVisible {
            get { return (bool)GetValue(IsLastRowSeparatorVisibleProperty); }
            set { SetValue(IsLastRowSeparatorVisibleProperty, value); }
        }
        public bool IsReadOnly {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Has no setter, so callers add to or clear this collection but cannot swap it for
        /// another.
        /// </summary>
        public ObservableCollection<DataFormGroup> Groups {
            get { return groupsCollection; }
        }
        public ObservableCollection<DataFormItem> Items {
            get { return itemsCollection; }
        }
        public IPickerSourceProvider PickerSourceProvider {
            get { return (IPickerSourceProvider)GetValue(PickerSourceProviderProperty); }
            set { SetValue(PickerSourceProviderProperty, value); }
        }
        public BoxMode EditorBoxMode {
            get { return (BoxMode)GetValue(EditorBoxModeProperty); }
            set { SetValue(EditorBoxModeProperty, value); }
        }

        internal MauiColor GroupContentBackgroundColor {
            get { return (MauiColor)GetValue(GroupContentBackgroundColorProperty); }
            set { SetValue(GroupContentBackgroundColorProperty, value); }
        }
        /// <summary>
        /// These internal accessors return the concrete collection types, while Items and Groups
        /// expose them as ObservableCollection.
        /// </summary>
        internal DataFormItemsCollection ItemsInternal => itemsCollection;
        internal DataFormGroupsCollection GroupsInternal => groupsCollection;

        public Microsoft.Maui.Controls.LayoutAlignment EditorLabelHorizontalAlignment {
            get { return (Microsoft.Maui.Controls.LayoutAlignment)GetValue(EditorLabelHorizontalAlignmentProperty); }
            set { SetValue(EditorLabelHorizontalAlignmentProperty, value); }
        }
        public DataFormLabelPosition EditorLabelPosition {
            get { return (DataFormLabelPosition)GetValue(EditorLabelPositionProperty); }
            set { SetValue(EditorLabelPositionProperty, value); }
        }
        public bool IsEditorLabelVisible {
            get { return (bool)GetValue(IsEditorLabelVisibleProperty); }
            set { SetValue(IsEditorLabelVisibleProperty, value); }
        }
        /// <summary>
        /// GridLengthTypeConverter lets XAML give strings such as "Auto", "2*" or "120" for this
        /// value.
        /// </summary>
        [TypeConverter(typeof(Microsoft.Maui.Controls.GridLengthTypeConverter))]
        public Microsoft.Maui.GridLength EditorLabelWidth {
            get { return (Microsoft.Maui.GridLength)GetValue(EditorLabelWidthProperty); }
            set { SetValue(EditorLabelWidthProperty, value); }
        }
        public double EditorLabelMinWidth {
            get { return (double)GetValue(EditorLabelMinWidthProperty); }
            set { SetValue(EditorLabelMinWidthProperty, value); }
        }
        public double EditorLabelMaxWidth {
            get { return (double)GetValue(EditorLabelMaxWidthProperty); }
            set { SetValue(EditorLabelMaxWidthProperty, value); }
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
        public MauiColor EditorLabelColor {
            get { return (MauiColor)GetValue(EditorLabelColorProperty); }
            set { SetValue(EditorLabelColorProperty, value); }
        }
        [TypeConverter(typeof(Microsoft.Maui.Controls.FontSizeConverter))]
        public double EditorLabelFontSize {
            get { return (double)GetValue(EditorLabelFontSizeProperty); }
            set { SetValue(EditorLabelFontSizeProperty, value); }
        }
        public Microsoft.Maui.Controls.FontAttributes EditorLabelFontAttributes {
            get { return (Microsoft.Maui.Controls.FontAttributes)GetValue(EditorLabelFontAttributesProperty); }
            set { SetValue(EditorLabelFontAttributesProperty, value); }
        }
        public string EditorLabelFontFamily {
            get { return (string)GetValue(EditorLabelFontFamilyProperty); }
            set { SetValue(EditorLabelFontFamilyProperty, value); }
        }
        [TypeConverter(typeof(Microsoft.Maui.Controls.FontSizeConverter))]
        public double EditorBottomTextFontSize {
            get { return (double)GetValue(EditorBottomTextFontSizeProperty); }
            set { SetValue(EditorBottomTextFontSizeProperty, value); }
        }
        public Microsoft.Maui.Controls.FontAttributes EditorBottomTextFontAttributes {
            get { return (Microsoft.Maui.Controls.FontAttributes)GetValue(EditorBottomTextFontAttributesProperty); }
            set { SetValue(EditorBottomTextFontAttributesProperty, value); }
        }
        public string EditorBottomTextFontFamily {
            get { return (string)GetValue(EditorBottomTextFontFamilyProperty); }
            set { SetValue(EditorBottomTextFontFamilyProperty, value); }
        }
        public MauiColor EditorHelpTextColor {
            get { return (MauiColor)GetValue(EditorHelpTextColorProperty); }
            set { SetValue(EditorHelpTextColorProperty, value); }
        }
        public MauiColor EditorErrorColor {
            get { return (MauiColor)GetValue(EditorErrorColorProperty); }
            set { SetValue(EditorErrorColorProperty, value); }
        }
        public Microsoft.Maui.Thickness EditorPadding {
            get { return (Microsoft.Maui.Thickness)GetValue(EditorPaddingProperty); }
            set { SetValue(EditorPaddingProperty, value); }
        }
        public double EditorHorizontalSpacing {
            get { return (double)GetValue(EditorHorizontalSpacingProperty); }
            set { SetValue(EditorHorizontalSpacingProperty, value); }
        }
        public double EditorLabelIndent {
            get { return (double)GetValue(EditorLabelIndentProperty); }
            set { SetValue(EditorLabelIndentProperty, value); }
        }
        public Microsoft.Maui.Thickness ContentPadding {
            get { return (Microsoft.Maui.Thickness)GetValue(ContentPaddingProperty); }
            set { SetValue(ContentPaddingProperty, value); }
        }

        public bool IgnoreDataAnnotationValidation {
            get { return (bool)GetValue(IgnoreDataAnnotationValidationProperty); }
            set { SetValue(IgnoreDataAnnotationValidationProperty, value); }
        }

        /// <summary>
        /// Raised once for each property check that reaches RaiseValidateProperty; a handler
        /// reports a problem by setting HasError and ErrorText on the args.
        /// </summary>
        public event DataFormPropertyValidationEventHandler ValidateProperty;
        /// <summary>
        /// Returns Valid at once when nobody is subscribed, so no args object is created in that
        /// case. All subscribers share the same args instance and run in subscription order, so a
        /// later handler can overwrite or clear an error set by an earlier one; only the final
        /// state is read. For example, if handler A sets HasError with text "Required" and handler
        /// B then clears HasError, the result is Valid.
        /// </summary>
        internal ErrorInfo RaiseValidateProperty(string fieldName, object newValue, object previousValue) {
            if(ValidateProperty == null)
                return ErrorInfo.Valid();
            DataFormPropertyValidationEventArgs args = new DataFormPropertyValidationEventArgs(fieldName, newValue, previousValue);
            ValidateProperty(this, args);
            if(args == null || !args.HasError)
                return ErrorInfo.Valid();
            return ErrorInfo.Error(args.ErrorText);
        }
        public event DataFormValidationEventHandler ValidateForm;
        /// <summary>
        /// Handlers get the proposed values keyed by field name plus the current DataObject, so
        /// they can compare the edits against the object before anything is written.
        /// </summary>
        internal FormErrorInfo RaiseValidateForm(Dictionary<string, object> newValues) {
            if(ValidateForm == null)
                return FormErrorInfo.Valid();
            DataFormValidationEventArgs args = new DataFormValidationEventArgs(newValues, DataObject);
            ValidateForm(this, args);
            // Any errors left on the args become a FormErrorInfo; with none, the result is Valid.
            if(!args.HasErrors)
                return FormErrorInfo.Valid();
            return FormErrorInfo.WithErrors(args.Errors);
        }

        public event DataFormPropertyGenerationEventHandler GeneratePropertyItem;
        /// <summary>
        /// Handlers work on the item through the args; nothing is read back from the args
        /// afterwards, so any change has to be made to the item itself.
        /// </summary>
        internal void RaiseGeneratePropertyItem(DataFormItem item) {
            if(GeneratePropertyItem == null)
                return;
            DataFormPropertyGenerationEventArgs args = new DataFormPropertyGenerationEventArgs(item);
            GeneratePropertyItem(this, args);
        }
        /// <summary>
        /// Asks the native form to reset the value of each item's FieldName, in Items order. Before
        /// a native form is attached this does nothing.
        /// </summary>
        internal void ResetEditors() {
            if(nativeDataForm == null)
                return;
            foreach(var item in Items)
                nativeDataForm.ResetValue(item.FieldName);
        }
        /// <summary>
        /// Null groups and groups with a null or empty GroupName are dropped without a warning.
        /// Nothing here looks for an existing group with the same name before adding.
        /// </summary>
        public void RegisterGroup(DataFormGroup group) {
            if(group == null || string.IsNullOrEmpty(group.GroupName))
                return;
            Groups.Add(group);
        }
        /// <summary>
        /// Forwards to the native form and does nothing if none is attached yet.
        /// </summary>
        public void Commit() {
            nativeDataForm?.Commit();
        }
        /// <summary>
        /// Returns true when no native form is attached, so a form that has not been realized
        /// reports itself valid without checking anything.
        /// </summary>
        public bool Validate() {
            if(nativeDataForm == null) return true;
            return nativeDataForm.Validate();
        }
        /// <summary>
        /// Checks a single property by name, with the same true result when no native form is
        /// attached.
        /// </summary>
        public bool Validate(string propertyName) {
            if(nativeDataForm == null) return true;
            return nativeDataForm.Validate(propertyName);
        }
        /// <summary>
        /// Returns null both when no native form is attached and when the property's value is null,
        /// so callers cannot tell these two cases apart.
        /// </summary>
        public object GetValue(string propertyName) {
            return nativeDataForm?.GetValue(propertyName);
        }
        /// <summary>
        /// Attaches the native form; passing null detaches it, after which the public methods fall
        /// back to their no-native-form behaviour.
        /// </summary>
        internal void SetNativeForm(INativeDataForm nativeDataForm) {
            this.nativeDataForm = nativeDataForm;
        }

        /// <summary>
        /// A three-step commit for one item. The value is pre-validated and, on error, returned
        /// without touching the item. Otherwise it is written through PostValue, and the item's
        /// stored value is re-read and checked by the post-validators. So a value that passes the
        /// pre-checks but fails a post-check is already stored when the error comes back.
        /// </summary>
        internal ErrorInfo Commit(object value, DataFormItem item) {
            var ret = PreValidate(value, item);
            if(ret.HasError) return ret;
            PostValue(value, item);
            return PostValidate(item);
        }
        /// <summary>
        /// The only place in this class that writes an editor value into an item.
        /// </summary>
        internal void PostValue(object value, DataFormItem item) {
            item.SetValue(value);
        }

        /// <summary>
        /// Picks the chain from whether the value has already been stored. If the item holds 5 and
        /// the editor shows 5, IsValuesEquals is true and the post-validators run, as after a
        /// commit; if the editor shows 7, the value is still pending and the pre-validators run.
        /// </summary>
        internal ErrorInfo Validate(object value, DataFormItem item) {
            object oldValue = item.GetValue();
            DataFormPropertyValidator validator = item.IsValuesEquals(oldValue, value) ? postValidators : preValidators;
            return ValidateCore(value, item, validator);
        }
     
        internal ErrorInfo PreValidate(object value, DataFormItem item) {
            return ValidateCore(value, item, preValidators); 
        }
        /// <summary>
        /// Validates what the item holds now, not a value passed in, so it reflects whatever the
        /// last SetValue stored.
        /// </summary>
        internal ErrorInfo PostValidate(DataFormItem item) {
            object value = item.GetValue();
            return ValidateCore(value, item, postValidators);
        }
        /// <summary>
        /// Any exception thrown by a validator, including one raised inside a ValidateProperty
        /// handler it calls, becomes a localized generic validation error instead of propagating.
        /// The exception's details are not kept.
        /// </summary>
        ErrorInfo ValidateCore(object value, DataFormItem item, DataFormPropertyValidator validator) {
            try {
                return validator.ProceedValidation(this, item, value);
            }
            catch {
                return ErrorInfo.Error(EditorLocalizer.GetString(EditorStringId.DataForm_ValidationExceptionMessage));
            }
        }
        /// <summary>
        /// Unlike ValidateCore, this has no try/catch, so an exception thrown during form
        /// validation reaches the caller.
        /// </summary>
        internal FormErrorInfo ValidateValues(Dictionary<string, object> values) {
            return  formValidator.ProceedValidation(this,values);
        }
        /// <summary>
        /// The indexes must be in range: a bad groupIndex makes the List indexer throw
        /// ArgumentOutOfRangeException, and a group whose name has no entry in GroupToItems makes
        /// the Dictionary lookup throw KeyNotFoundException. Null is returned only when the list
        /// slot itself holds null.
        /// </summary>
        internal DataFormItem GetItem(int groupIndex, int itemIndex) {
            var group = VisibleGroups[groupIndex];
            if(group == null)
                return null;
            return GroupToItems[group.GroupName][itemIndex];
        }

        /// <summary>
        /// The binding context last passed down to the items, kept so the next change can tell
        /// inherited contexts from ones set on an item directly.
        /// </summary>
        object inheritedBindingContext;
        /// <summary>
        /// Items only inherit the form's binding context when they have none of their own or still
        /// hold the one previously passed down. An item given an explicit context keeps it across
        /// later changes to the form's context.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            foreach(var item in Items) {
                // For example, suppose the form's context changes from A to B. An item whose
                // context is null or is A gets B. An item explicitly given C keeps C. On the very
                // first change inheritedBindingContext is null, so only items with no context are
                // filled in.
                if (item.BindingContext == null || (inheritedBindingContext != null && ReferenceEquals(item.BindingContext, inheritedBindingContext)))
                    item.BindingContext = BindingContext;
            }
            // Stored after the loop, so the comparisons inside the loop use the previous context
            // and not the new one.
            inheritedBindingContext = BindingContext;
        }

        /// <summary>
        /// A private backing event that lets IDXViewController.InvalidateView, implemented
        /// explicitly, be raised from OnAppearanceChanged.
        /// </summary>
        event EventHandler<DXViewInvalidateEventArgs> invalidateView;
        event EventHandler<DXViewInvalidateEventArgs> IDXViewController.InvalidateView {
            add { invalidateView += value; }
            remove { invalidateView -= value; }
        }

        /// <summary>
        /// Passes the theme-change flag on to invalidation subscribers; with no subscriber nothing
        /// happens.
        /// </summary>
        void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) {
            invalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }

        /// <summary>
        /// Only Items are reported as visual children, so groups do not appear as separate nodes in
        /// the visual tree.
        /// </summary>
        System.Collections.Generic.IReadOnlyList<Microsoft.Maui.IVisualTreeElement> Microsoft.Maui.IVisualTreeElement.GetVisualChildren() => this.Items;
        /// <summary>
        /// Gives IAppearanceOwner the view's own loaded state from the base View.
        /// </summary>
        bool IAppearanceOwner.IsLoaded => base.IsLoaded;
    }
}
