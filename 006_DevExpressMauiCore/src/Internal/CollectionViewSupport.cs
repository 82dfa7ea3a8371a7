using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core {
    /// <summary>Localized strings of a part, keyed by its string id enum; each part registers its defaults.</summary>
    public abstract class ViewLocalizerBase<TStringId> where TStringId : struct, Enum {
        static readonly Dictionary<TStringId, string> strings = new Dictionary<TStringId, string>();

        protected static void AddString(TStringId id, string value) {
            strings[id] = value;
        }
        protected static bool TryGetString(TStringId id, out string value) {
            return strings.TryGetValue(id, out value);
        }
    }
}

namespace DevExpress.Maui.Core.Internal {
    /// <summary>Bindable properties named by a member expression of the owner type.</summary>
    public class BindingUtils {
        public static BindingUtils Instance { get; } = new BindingUtils();

        static string GetName<TOwner, TProperty>(Expression<Func<TOwner, TProperty>> getter) {
            var body = getter.Body is UnaryExpression unary ? unary.Operand : getter.Body;
            return ((MemberExpression)body).Member.Name;
        }
        public BindableProperty CreateBindableProperty<TOwner, TProperty>(Expression<Func<TOwner, TProperty>> getter, TProperty defaultValue = default,
            BindingMode defaultBindingMode = BindingMode.OneWay, BindableProperty.ValidateValueDelegate validateValue = null,
            BindableProperty.BindingPropertyChangedDelegate propertyChanged = null, BindableProperty.BindingPropertyChangingDelegate propertyChanging = null,
            BindableProperty.CoerceValueDelegate coerceValue = null, BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null) {
            return BindableProperty.Create(GetName(getter), typeof(TProperty), typeof(TOwner), defaultValue, defaultBindingMode, validateValue, propertyChanged,
                propertyChanging, coerceValue, defaultValueCreator);
        }
        public BindablePropertyKey CreateBindablePropertyReadOnly<TOwner, TProperty>(Expression<Func<TOwner, TProperty>> getter, TProperty defaultValue = default) {
            return BindableProperty.CreateReadOnly(GetName(getter), typeof(TProperty), typeof(TOwner), defaultValue);
        }
    }

    /// <summary>A counting lock: true while any Lock is not yet matched by Unlock.</summary>
    public class Locker {
        int count;
        public bool IsLocked => count > 0;
        public void Lock() { count++; }
        public void Unlock() { if(count > 0) count--; }
        public void DoLockedAction(Action action) {
            Lock();
            try { action(); } finally { Unlock(); }
        }
        /// <summary>Runs the action only while not locked (it does not lock).</summary>
        public void DoIfNotLocked(Action action) {
            if(!IsLocked)
                action();
        }
        /// <summary>Runs the action holding the locker, unless it is already held (then the action is skipped).</summary>
        public void DoLockedActionIfNotLocked(Action action) {
            if(!IsLocked)
                DoLockedAction(action);
        }
        public static implicit operator bool(Locker locker) => locker.IsLocked;
    }

    public static class SplitStringHelper {
        /// <summary>Splits a PascalCase name into words: "FirstName" gives "First Name", "ItemID" stays "Item ID".</summary>
        public static string SplitPascalCaseString(string value) {
            if(string.IsNullOrEmpty(value)) return value;
            var result = new StringBuilder();
            for(int i = 0; i < value.Length; i++) {
                char c = value[i];
                if(i > 0 && char.IsUpper(c) && (!char.IsUpper(value[i - 1]) || (i + 1 < value.Length && char.IsLower(value[i + 1]))) && value[i - 1] != ' ')
                    result.Append(' ');
                result.Append(c);
            }
            return result.ToString();
        }
    }

    /// <summary>Formats a value by a display format: a bare format ("N2") or a composite one ("{0:N2} pcs").</summary>
    public class DisplayTextHelper {
        public static DisplayTextHelper Instance { get; } = new DisplayTextHelper();

        public string GetDisplayText(string displayFormat, object value) {
            return Format(value, displayFormat)?.ToString() ?? string.Empty;
        }
        public object Format(object value, string displayFormat) {
            if(string.IsNullOrEmpty(displayFormat)) return value;
            int start = displayFormat.IndexOf("{0");
            string format = start >= 0 && displayFormat.IndexOf("}") > start ? displayFormat : "{0:" + displayFormat + "}";
            return string.Format(CultureInfo.CurrentCulture, format, value);
        }
    }

    /// <summary>A data control whose columns (or sort and group rules) its data provider sorts and groups by.</summary>
    public interface IDataGrid {
        public interface IColumn {
            string FieldName { get; }
            DataSortOrder SortOrder { get; }
            int SortIndex { get; }
            DataSortMode SortMode { get; }
            DataGroupInterval GroupInterval { get; }
            bool IsGrouped { get; }
            DataFilterMode FilterMode { get; }
            bool IsUnbound { get; }
            UnboundDataType UnboundType { get; }
            string UnboundExpression { get; }
        }
    }

    /// <summary>
    /// Rows of a data source as a data control shows them: filtered, sorted and grouped. A data row's handle is its
    /// position in the sorted rows (0, 1, ...); group rows have negative handles (-1 for the first group);
    /// int.MinValue means no row.
    /// </summary>
    public interface IDataGridDataProvider {
        int VisibleRowCount { get; }
        bool IsSorted { get; }
        bool IsGrouped { get; }
        int GetRowHandleByVisibleIndex(int visibleIndex);
        int GetVisibleIndexByRowHandle(int rowHandle);
        object GetRow(int rowHandle);
        int FindRow(object row);
        int FindRow(Predicate<object> predicate);
        int GetSourceRowIndex(int rowHandle);
        int GetRowHandle(int sourceRowIndex);
        object GetCellValue(int rowHandle, string fieldName);
        void SetCellValue(int rowHandle, string fieldName, object value);
        bool IsGroupCollapsed(int groupRowHandle);
        int GetChildRowCount(int groupRowHandle);
        int GetChildRowHandle(int groupRowHandle, int childIndex);
        /// <summary>Moves a data row to the target row's place; sortFieldValues (if any) are given to the moved row first.</summary>
        void MoveRow(int sourceRowHandle, int targetRowHandle, Dictionary<string, object> sortFieldValues);
    }

    /// <summary>One data row of a data source, whose fields can be written.</summary>
    public interface IDataSourceRow {
        void SetFieldValue(string fieldName, object value);
    }

    /// <summary>Theme values a picker (popup, bottom sheet or page with a list) takes from the control that opens it.</summary>
    public interface IPickerContainerActualAppearance {
        Thickness ButtonPanelPadding { get; }
        Thickness ButtonPanelBoxModeNonePadding { get; }
        Color PickerPopupBackgroundColor { get; }
        Color PickerTitleColor { get; }
        Color PickerPageBackgroundColor { get; }
        Color PickerBottomSheetBackgroundColor { get; }
        Color PickerItemTextColor { get; }
        Color OutlineButtonTextColor { get; }
        Color OutlineButtonPressedTextColor { get; }
        Color OutlineButtonBorderColor { get; }
        double OutlineButtonFontSize { get; }
        FontAttributes OutlineButtonFontAttributes { get; }
        double OutlineButtonBorderThickness { get; }
        Thickness PickerItemPadding { get; }
        double PickerItemFontSize { get; }
        Color PickerSelectedItemBackgroundColor { get; }
        Color PickerSelectedItemTextColor { get; }
    }
}
