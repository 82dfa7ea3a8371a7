/*
 * Supplies the native Android data form with the layout, appearance and values of the MAUI
 * DataFormView's groups and items. The native side asks by group and editor index. Each request is
 * resolved through DataFormDataSource and turned into a freshly built ExpanderInfo or
 * DataFormEditorInfo. Every setting is taken from the group or item when set there, and otherwise
 * from the form's ActualAppearance. Values arriving as Java objects are converted to the item's
 * property type before they are stored or passed to the form's validation methods.
 * Device-independent sizes are converted with the context's display metrics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using DevExpress.Android.Editors.DataForm;
using DevExpress.Android.Editors.DataForm.Protocols;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Android.Internal;
using EditorsAndroidInternal = DevExpress.Maui.Editors.Android.Internal;
using Element = Microsoft.Maui.Controls.Element;
using DevExpress.Maui.Core.Android.Internal;
using DXViewContainer = DevExpress.Maui.Core.Android.Internal.DXViewContainer;

namespace DevExpress.Maui.DataForm.Internal {
    /// <summary>
    /// Nothing is cached: each call rebuilds its info objects from the current data source and
    /// appearance.
    /// </summary>
    class DataFormDataProvider : DXDataFormDataProvider {
        readonly DataFormDataSource dataSource;
        readonly DataFormView xfDataForm;
        readonly Context context;

        public DataFormDataProvider(Context context, DataFormView xfDataForm, DataFormDataSource dataSource) {
            this.context = context;
            this.xfDataForm = xfDataForm;
            this.dataSource = dataSource;
        }
        /// <summary>
        /// Form-wide values used whenever a group or item leaves a setting unset.
        /// </summary>
        DataFormViewActualAppearance ActualAppearance {
            get { return xfDataForm.ActualAppearance; }
        }
        public override IList<DataFormEditorInfo> GetEditors(int groupIndex) {
            // The native index is first mapped to a group, and that group's items are then looked
            // up by group name.
            var items = dataSource.GetGroupItems(dataSource.GetGroup(groupIndex).GroupName);
            return MakeEditorsInfo(items);
        }
        /// <summary>
        /// A null list gives an empty array. Otherwise there is one info per item, in the
        /// collection's enumeration order.
        /// </summary>
        DataFormEditorInfo[] MakeEditorsInfo(System.Collections.Generic.ICollection<DataFormItem> items) {
            if (items == null)
                return Array.Empty<DataFormEditorInfo>();
            DataFormEditorInfo[] infos = new DataFormEditorInfo[items.Count];
            int i = 0;
            foreach (var item in items) {
                infos[i] = GetEditorInfo(item);
                i++;
            }
            return infos;
        }
        ExpanderInfo GetGroupInfo(DataFormGroup group) {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            ExpanderInfo groupInfo = new ExpanderInfo(group.GroupName) {
                HeaderText = group.HeaderText ?? group.GroupName,
                Collapsed = group.IsCollapsed,
                HeaderFont = GetFont(group.HeaderFontFamily, ActualAppearance.GroupHeaderFontFamily, group.HeaderFontSize, ActualAppearance.GroupHeaderFontSize, group.HeaderFontAttributes, ActualAppearance.GroupHeaderFontAttributes),
            };
            // NaN marks an unset group size. A non-negative size is converted to native units,
            // while a negative one is passed through unchanged.
            double headerGroupFontSize = !double.IsNaN(group.HeaderFontSize) ? group.HeaderFontSize : ActualAppearance.GroupHeaderFontSize;
            groupInfo.HeaderFontSize = (float)(headerGroupFontSize >= 0 ? MetadataConverter.ToNativeDimensionValue(headerGroupFontSize, metrics) : headerGroupFontSize);
            groupInfo.HeaderBackgroundColor = (int)GetColor(group.HeaderBackgroundColor, ActualAppearance.GroupHeaderBackgroundColor);
            groupInfo.ContentBackgroundColor = (int)GetColor(group.ContentBackgroundColor, ActualAppearance.GroupContentBackgroundColor);
            groupInfo.HeaderFontColor = (int)GetColor(group.HeaderTextColor, ActualAppearance.GroupHeaderTextColor);
            // DataFormView.DefaultPadding serves as the unset marker, so a group padding equal to
            // it falls back to the appearance padding.
            var headerPadding = group.HeaderPadding != DataFormView.DefaultPadding ? group.HeaderPadding : ActualAppearance.GroupHeaderPadding;
            groupInfo.SetHeaderPadding((int)MetadataConverter.ToNativeDimensionValue(headerPadding.Left, metrics), (int)MetadataConverter.ToNativeDimensionValue(headerPadding.Top, metrics),
                (int)MetadataConverter.ToNativeDimensionValue(headerPadding.Right, metrics), (int)MetadataConverter.ToNativeDimensionValue(headerPadding.Bottom, metrics));
            // Null flags on the group defer to the form-level settings.
            groupInfo.Collapsable = group.AllowCollapse ?? xfDataForm.AllowCollapseGroups;
            groupInfo.HeaderVisible = group.IsHeaderVisible ?? xfDataForm.IsGroupHeaderVisible;
            var contentPadding = group.ContentPadding != DataFormView.DefaultPadding ? group.ContentPadding : ActualAppearance.ContentPadding;
            groupInfo.SetContentPadding((int)MetadataConverter.ToNativeDimensionValue(contentPadding.Left, metrics), (int)MetadataConverter.ToNativeDimensionValue(contentPadding.Top, metrics),
                (int)MetadataConverter.ToNativeDimensionValue(contentPadding.Right, metrics), (int)MetadataConverter.ToNativeDimensionValue(contentPadding.Bottom, metrics));
            groupInfo.SeparatorColor = (int)GetColor(group.RowSeparatorColor, ActualAppearance.RowSeparatorColor);
            groupInfo.LastRowSeparatorVisible = group.IsLastRowSeparatorVisible ?? ActualAppearance.IsLastRowSeparatorVisible;
            var layoutSeparatorThickness = !double.IsNaN(group.RowSeparatorThickness) ? group.RowSeparatorThickness : ActualAppearance.RowSeparatorThickness;
            // Only positive thicknesses are converted. Zero or a negative value passes through to
            // the int cast unchanged, so 0 stays 0 and -1 stays -1.
            if (layoutSeparatorThickness > 0) {
                layoutSeparatorThickness = MetadataConverter.ToNativeDimensionValue(layoutSeparatorThickness, metrics);
            }
            groupInfo.SeparatorThickness = (int)layoutSeparatorThickness;
            var editorHorizontalSpacing = !double.IsNaN(group.EditorHorizontalSpacing) ? group.EditorHorizontalSpacing : ActualAppearance.EditorHorizontalSpacing;
            // Same rule as the separator thickness: only a positive spacing is converted to native
            // units.
            if (editorHorizontalSpacing > 0) {
                editorHorizontalSpacing = MetadataConverter.ToNativeDimensionValue(editorHorizontalSpacing, metrics);
            }
            groupInfo.EditorSpacing = (int)editorHorizontalSpacing;
            // The header view is replaced only when the group provides a custom header.
            if (group.CustomHeader != null) {
                groupInfo.CustomHeader = GetView(group.CustomHeader);
            }
            return groupInfo;
        }
        Typeface GetFont(string itemFontFamily, string formFontFamily, double itemFontSize, double formFontSize, Microsoft.Maui.Controls.FontAttributes? itemFontAttributes, Microsoft.Maui.Controls.FontAttributes formFontAttributes) {
            // Item values win over form values. An empty family, a NaN size or null attributes
            // fall back to the form.
            var fontFamily = !string.IsNullOrEmpty(itemFontFamily) ? itemFontFamily : formFontFamily;
            var fontSize = !double.IsNaN(itemFontSize) ? itemFontSize : formFontSize;
            var fontAttributes = itemFontAttributes.HasValue ? itemFontAttributes.Value : formFontAttributes;
            // A negative size is clamped to 0. For example, an item size of NaN with a form size
            // of -1 ends as 0. An empty family becomes null before the font is built.
            if (fontSize < 0)
                fontSize = 0;
            if (string.IsNullOrEmpty(fontFamily))
                fontFamily = null;
            var font = FontBuilder.CreateFont(fontAttributes, fontFamily, fontSize);
            return font.ConvertToTypeface(xfDataForm);
        }
        global::Android.Graphics.Color GetColor(Microsoft.Maui.Graphics.Color itemColor, Microsoft.Maui.Graphics.Color formColor) {
            // A null item color falls back to the form color.
            return (itemColor ?? formColor).ToAndroidColor();
        }
        DataFormEditorInfo GetEditorInfo(DataFormItem item) {
            DisplayMetrics displayMetrics = context.Resources.DisplayMetrics;
            // The label text falls back to the field name when no label is set.
            DataFormEditorInfo editorInfo = new DataFormEditorInfo(item.Id) {
                FieldName = item.FieldName,
                Type = MetadataConverter.ToNative(item.EditorType),
                Visible = item.IsVisible,
                RowIndex = item.RowOrder,
                RowItemIndex = item.ItemOrderInRow,
                RowSpan = item.RowSpan,
                LabelText = item.LabelText ?? item.FieldName,
                BackgroundColor = (int)item.BackgroundColor.ToAndroidColor()
            };
            if (item.LabelIcon != null) {
                // The icon is loaded unless it is a file source with an empty path. Loading runs
                // asynchronously through the form's dispatcher, and the image arrives later
                // through the info's SetImage callback.
                if(!(item.LabelIcon is Microsoft.Maui.Controls.FileImageSource labelIconPath) || !String.IsNullOrEmpty(labelIconPath.File)) {
                    editorInfo.LabelIconInfo = new AsyncImageInfo();
                    ImageConverter.SetPlatformImageAsync(xfDataForm.Dispatcher, item.LabelIcon, editorInfo.LabelIconInfo.SetImage);
                }
            }
            // Empty help text leaves HelpText unset.
            if (!string.IsNullOrEmpty(item.HelpText)) {
                editorInfo.HelpText = item.HelpText;
            }
            editorInfo.LabelPosition = MetadataConverter.ToNative(item.LabelPosition ?? ActualAppearance.EditorLabelPosition);
            editorInfo.LabelHorizontalAlignment = MetadataConverter.ToNative(item.LabelHorizontalAlignment ?? ActualAppearance.EditorLabelHorizontalAlignment);
            editorInfo.LabelVisible = item.IsLabelVisible ?? xfDataForm.IsEditorLabelVisible;
            editorInfo.ReserveBottomTextLine = item.ReserveBottomTextLine ?? ActualAppearance.ReserveBottomTextLine;
            // GetWidth decides between the item width and the form width, then the lambda converts
            // the chosen width together with the min and max bounds.
            editorInfo.LabelWidth = GetWidth(item.LabelMinWidth, ActualAppearance.EditorLabelMinWidth, item.LabelMaxWidth, ActualAppearance.EditorLabelMaxWidth, item.LabelWidth,
                ActualAppearance.EditorLabelWidth, DataFormItem.DefaultLabelWidth, (width, minWidth, maxWidth) => MetadataConverter.ToNative(width, minWidth, maxWidth, displayMetrics));
            editorInfo.EditorWidth = GetWidth(item.EditorMinWidth, ActualAppearance.EditorMinWidth, item.EditorMaxWidth, ActualAppearance.EditorMaxWidth, item.EditorWidth,
                ActualAppearance.EditorWidth, DataFormItemLength.Default, (width, minWidth, maxWidth) => MetadataConverter.ToNative(width, minWidth, maxWidth, displayMetrics));
            
            // Same padding rule as for groups: a value equal to DataFormView.DefaultPadding counts
            // as unset.
            var padding = item.Padding != DataFormView.DefaultPadding ? item.Padding : ActualAppearance.EditorPadding;
            editorInfo.SetPadding((int)MetadataConverter.ToNativeDimensionValue(padding.Left, displayMetrics), (int)MetadataConverter.ToNativeDimensionValue(padding.Top, displayMetrics),
                (int)MetadataConverter.ToNativeDimensionValue(padding.Right, displayMetrics), (int)MetadataConverter.ToNativeDimensionValue(padding.Bottom, displayMetrics));
            // A NaN label indent falls back to the appearance indent before conversion.
            editorInfo.LabelIndent = (int)MetadataConverter.ToNativeDimensionValue(!double.IsNaN(item.LabelIndent) ? item.LabelIndent : ActualAppearance.EditorLabelIndent, displayMetrics);
            editorInfo.EditorHorizontalAlignment = MetadataConverter.ToNative(item.GetEditorAlignment());
            editorInfo.LabelTextTypeface = GetFont(item.LabelFontFamily, ActualAppearance.EditorLabelFontFamily, item.LabelFontSize, ActualAppearance.EditorLabelFontSize, item.LabelFontAttributes, ActualAppearance.EditorLabelFontAttributes);
            // The label and bottom text sizes are passed as the chosen numbers, with no conversion
            // or clamping here.
            editorInfo.LabelTextSize = (float)(!double.IsNaN(item.LabelFontSize) ? item.LabelFontSize : ActualAppearance.EditorLabelFontSize);
            editorInfo.BottomTextTypeface = GetFont(item.BottomTextFontFamily, ActualAppearance.EditorBottomTextFontFamily, item.BottomTextFontSize, ActualAppearance.EditorBottomTextFontSize, item.BottomTextFontAttributes, ActualAppearance.EditorBottomTextFontAttributes);
            editorInfo.BottomTextSize = (float)(!double.IsNaN(item.BottomTextFontSize) ? item.BottomTextFontSize : ActualAppearance.EditorBottomTextFontSize);
            editorInfo.ErrorFontColor = (int)GetColor(item.ErrorColor, ActualAppearance.EditorErrorColor);
            editorInfo.HelperFontColor = (int)GetColor(item.HelpTextColor, ActualAppearance.EditorHelpTextColor);
            editorInfo.LabelFontColor = (int)GetColor(item.LabelColor, ActualAppearance.EditorLabelColor);
            return editorInfo;
        }
        /// <summary>
        /// Generic so that label widths and editor widths, which use different width types, share
        /// one fallback rule. Min and max use NaN as unset. The width counts as unset when it
        /// equals defaultWidth, so an item width set explicitly to that default still takes the
        /// form width.
        /// </summary>
        TResult GetWidth<TProperty, TResult>(double itemMinWidth, double formMinWidth, double itemMaxWidth, double formMaxWidth,
            TProperty itemWidth, TProperty formWidth, TProperty defaultWidth, Func<TProperty, double, double, TResult> getResult) {
            var minWidth = !double.IsNaN(itemMinWidth) ? itemMinWidth : formMinWidth;
            var maxWidth = !double.IsNaN(itemMaxWidth) ? itemMaxWidth : formMaxWidth;
            var width = !itemWidth.Equals(defaultWidth) ? itemWidth : formWidth;
            return getResult(width, minWidth, maxWidth);
        }
        /// <summary>
        /// A null group list gives an empty array. Otherwise there is one ExpanderInfo per group,
        /// in list order.
        /// </summary>
        ExpanderInfo[] MakeGroupsInfo(IList<DataFormGroup> groups) {
            if (groups == null)
                return Array.Empty<ExpanderInfo>();
            ExpanderInfo[] infos = new ExpanderInfo[groups.Count];
            for (int i = 0; i < groups.Count; i++) {
                infos[i] = GetGroupInfo(groups[i]);
            }
            return infos;
        }
        global::Android.Views.View GetView(Microsoft.Maui.Controls.View groupCustomHeader) {
            // A header without a handler has no platform view yet, so it is wrapped in a new
            // DXViewContainer.
            var handler = groupCustomHeader.Handler;
            if(handler == null)
                return new DXViewContainer(context, groupCustomHeader);
            // With a handler, the existing container is reused as the parent of the platform view.
            // The result is null if that parent is not a DXViewContainer.
            var xPlatformView = (handler.ContainerView ?? handler.PlatformView) as global::Android.Views.View;
            return xPlatformView.Parent as DXViewContainer;
        }

        /// <summary>
        /// Rebuilt on every access.
        /// </summary>
        public override IList<ExpanderInfo> Groups => MakeGroupsInfo(dataSource.GetGroups());
        public override bool IsLastElementInLine(int groupId, int editorId) {
            var item = dataSource.GetGroupItem(dataSource.GetGroup(groupId).GroupName, editorId);
            // An index with no item counts as the end of its line.
            if (item == null)
                return true;
            return dataSource.IsLastItemInLine(item);
        }
        public override DataFormEditorInfo GetEditor(int groupId, int editorId) {
            var item = dataSource.GetItem(groupId, editorId);
            return GetEditorInfo(item);
        }
        public override ExpanderInfo GetGroup(int groupId) {
            return GetGroupInfo(dataSource.GetGroup(groupId));
        }
        public override IList<Java.Lang.Object> GetPickerDataSource(int groupId, int editorId) {
            var item = dataSource.GetItem(groupId, editorId);
            return GetSource(item);
        }

        public override bool IsSourceUpdated(int groupId, int editorId) {
            var item = dataSource.GetItem(groupId, editorId);
            // Items without a field name report that no update happened.
            if (item == null || string.IsNullOrEmpty(item.FieldName))
                return false;
            if (item is DataFormComboBoxItem comboBoxItem) {
                // For combo box items, MakeItemSource decides from the provider's source, which
                // may be null, whether the items changed. All other items report true.
                var source = xfDataForm.PickerSourceProvider?.GetSource(item.FieldName);
                return comboBoxItem.MakeItemSource(source);
            }
            return true;
        }
        public override void PostValue(Java.Lang.Object newValue, int groupId, int editorId) {
            try {
                var item = dataSource.GetItem(groupId, editorId);
                // Converts the native value to the item's property type before setting it. Any
                // exception from the lookup, conversion or assignment is caught, and the call
                // returns quietly.
                var value = ValueConverter.ConvertFromNative(item.GetActualPropertyType(), newValue);
                item.SetValue(value);
            } catch {
            }
        }
        /// <summary>
        /// The validation calls share one pattern: look up the item, convert the native value to
        /// the item's property type, let the form validate, then convert the result to its native
        /// form.
        /// </summary>
        public override DataFormValueValidationError Validate(Java.Lang.Object value, int groupId, int editorId) {
            var item = dataSource.GetItem(groupId, editorId);
            var convertedValue = ValueConverter.ConvertFromNative(item.GetActualPropertyType(), value);
            return MetadataConverter.ToNative(xfDataForm.Validate(convertedValue, item));
        }
        public override DataFormValueValidationError PreValidate(Java.Lang.Object value, int groupId, int editorId) {
            var item = dataSource.GetItem(groupId, editorId);
            var convertedValue = ValueConverter.ConvertFromNative(item.GetActualPropertyType(), value);
            return MetadataConverter.ToNative(xfDataForm.PreValidate(convertedValue, item));
        }
        public override DataFormValueValidationError PostValidate(int groupId, int editorId) {
            var item = dataSource.GetItem(groupId, editorId);
            // No value is passed here; only the item goes to the form.
            return MetadataConverter.ToNative(xfDataForm.PostValidate(item));
        }
        public override DataFormValuesValidationErrors ValidateValues(IDictionary<string, Java.Lang.Object> newValues) {
            return MetadataConverter.ToNative(xfDataForm.ValidateValues(UnwrapValues(newValues)));
        }
        Dictionary<string, object> UnwrapValues(IDictionary<string, Java.Lang.Object> wrapped) {
            // Reverses the CSObjectWrapper wrapping while keeping the keys. An entry whose value
            // is not a wrapper becomes null.
            return wrapped.ToDictionary(it => it.Key, it => (it.Value as CSObjectWrapper)?.Item);
        }
        IList<Java.Lang.Object> GetSource(DataFormItem item) {
            if (item == null || string.IsNullOrEmpty(item.FieldName))
                return null;
            // Combo box items return their own ActualItemsSource whatever the provider returns.
            // For other items, a missing provider or source gives null.
            var source = xfDataForm.PickerSourceProvider?.GetSource(item.FieldName);
            if (item is DataFormComboBoxItem comboBoxItem) {
                return CollectionHelper.WrapElements(comboBoxItem.ActualItemsSource);
            }
            if (source == null)
                return null;
            return CollectionHelper.WrapElements(source);
        }
    }
}
