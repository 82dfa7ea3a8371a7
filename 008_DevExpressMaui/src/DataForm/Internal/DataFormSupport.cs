using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Android.Util;
using DevExpress.Android.Editors.DataForm.Protocols;
using DevExpress.Maui.DataForm.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.DataForm.Internal {
    /// <summary>What the form asks of its native counterpart, by field and group name (DataFormNativeBridge).</summary>
    interface INativeDataForm {
        CommitMode CommitMode { get; set; }
        CommitMode ValidationMode { get; set; }
        void ResetValue(string propertyName);
        bool Validate(string propertyName);
        bool Validate();
        void Commit(string propertyName);
        void Commit();
        void UpdateBackground(Microsoft.Maui.Graphics.Color color);
        void UpdateGroup(string groupName);
        void UpdateAllGroups();
        void UpdateAllEditors();
        void ViewsStructureChanged();
        void ViewsStructureChanged(string groupName);
        void UpdateEditor(string propertyName);
        object GetValue(string propertyName);
    }

    /// <summary>The editor an item shows; the native form's editor types stand in the same order (MetadataConverter).</summary>
    enum EditorType { Text, Numeric, Password, Switch, Mask, MultilineText, Date, Time, Picker, AutoComplete, Checkbox, Custom }

    /// <summary>The result of a field's check: valid, or an error with its text.</summary>
    class ErrorInfo {
        static readonly ErrorInfo valid = new ErrorInfo(false, string.Empty);
        ErrorInfo(bool hasError, string errorMessage) {
            HasError = hasError;
            ErrorMessage = errorMessage;
        }
        public bool HasError { get; }
        public string ErrorMessage { get; }
        public static ErrorInfo Valid() => valid;
        public static ErrorInfo Error(string errorMessage) => new ErrorInfo(true, errorMessage);
    }

    /// <summary>The result of the check of all values together: error texts by field name.</summary>
    class FormErrorInfo {
        FormErrorInfo(IReadOnlyDictionary<string, string> errors) { Errors = errors; }
        public IReadOnlyDictionary<string, string> Errors { get; }
        public bool HasErrors => Errors.Count > 0;
        public static FormErrorInfo Valid() => new FormErrorInfo(new Dictionary<string, string>());
        public static FormErrorInfo WithErrors(IReadOnlyDictionary<string, string> errors) => new FormErrorInfo(new Dictionary<string, string>(errors));
    }

    /// <summary>A field's checks, run in order until one fails.</summary>
    class DataFormPropertyValidator {
        readonly Func<DataFormView, DataFormItem, object, ErrorInfo>[] rules;
        public DataFormPropertyValidator(params Func<DataFormView, DataFormItem, object, ErrorInfo>[] rules) { this.rules = rules; }
        public ErrorInfo ProceedValidation(DataFormView dataForm, DataFormItem item, object value) {
            foreach(var rule in rules) {
                var error = rule(dataForm, item, value);
                if(error.HasError)
                    return error;
            }
            return ErrorInfo.Valid();
        }
    }

    /// <summary>
    /// The checks before a value is written (the property's data annotations, then the form's ValidateProperty event) and
    /// after it (the annotations on the value the property holds now).
    /// </summary>
    static class DataFormPropertyValidatorFactory {
        public static DataFormPropertyValidator CreatePreValidators() => new DataFormPropertyValidator(ValidateDataAnnotations, RaiseValidateProperty);
        public static DataFormPropertyValidator CreatePostValidators() => new DataFormPropertyValidator(ValidateDataAnnotations);

        /// <summary>The property's validation attributes (Required, Range, StringLength...) unless the form ignores them.</summary>
        static ErrorInfo ValidateDataAnnotations(DataFormView dataForm, DataFormItem item, object value) {
            if(dataForm.IgnoreDataAnnotationValidation || item.CustomAttributes == null)
                return ErrorInfo.Valid();
            var context = new ValidationContext(item.SourceObject ?? item) { MemberName = item.FieldName, DisplayName = item.LabelText ?? item.FieldName };
            foreach(var attribute in item.CustomAttributes.OfType<ValidationAttribute>()) {
                var result = attribute.GetValidationResult(value, context);
                if(result != ValidationResult.Success)
                    return ErrorInfo.Error(result.ErrorMessage);
            }
            return ErrorInfo.Valid();
        }
        static ErrorInfo RaiseValidateProperty(DataFormView dataForm, DataFormItem item, object value) => dataForm.RaiseValidateProperty(item.FieldName, value, item.GetValue());
    }

    /// <summary>The checks of all the form's values together, run in order until one reports errors.</summary>
    class DataFormValidator {
        readonly Func<DataFormView, Dictionary<string, object>, FormErrorInfo>[] rules;
        public DataFormValidator(params Func<DataFormView, Dictionary<string, object>, FormErrorInfo>[] rules) { this.rules = rules; }
        public FormErrorInfo ProceedValidation(DataFormView dataForm, Dictionary<string, object> values) {
            foreach(var rule in rules) {
                var errors = rule(dataForm, values);
                if(errors.HasErrors)
                    return errors;
            }
            return FormErrorInfo.Valid();
        }
    }

    /// <summary>The check of all values together: the form's ValidateForm event.</summary>
    static class DataFormValidatorFactory {
        public static DataFormValidator CreateValidators() => new DataFormValidator((dataForm, values) => dataForm.RaiseValidateForm(values));
    }

    /// <summary>Pushes an item's settings to its editor: all of them (MapProperties), then each one when it changes on the item.</summary>
    interface IDataFormPropertyMapper {
        void MapProperties();
        DataFormPropertyMappings Mappings { get; }
    }
    interface IDataFormPropertyMapper<TEditor> : IDataFormPropertyMapper {
        void RegisterMapping<T>(BindableProperty property, Action<TEditor, T> map);
        /// <summary>For a mapping whose value type the setter gives (the value is converted as the setter needs).</summary>
        void RegisterMapping(BindableProperty property, Action<TEditor, dynamic> map);
        DataFormPropertyMapping<T> CreateMapping<T>(BindableProperty property, Action<TEditor, T> map);
        /// <summary>
        /// Several item properties that drive one editor setting: on a change of any of them, the first whose value is
        /// not its default decides (e.g. IsEnabled or NestedIsEnabled false disables the editor); else the first one.
        /// </summary>
        void RegisterMultiMapping<T>(params DataFormPropertyMapping<T>[] mappings);
    }

    /// <summary>One item property and what its value does to the editor.</summary>
    class DataFormPropertyMapping<T> {
        public DataFormPropertyMapping(BindableProperty property, Action<T> map) {
            Property = property;
            Map = map;
        }
        public BindableProperty Property { get; }
        public Action<T> Map { get; }
    }

    /// <summary>An item's mappings, shared by the mapper of its class and those of its base classes.</summary>
    class DataFormPropertyMappings {
        readonly List<(BindableProperty[] Properties, Action Map)> mappings = new List<(BindableProperty[], Action)>();
        public DataFormPropertyMappings(BindableObject item) {
            item.PropertyChanged += (s, e) => {
                foreach(var mapping in mappings.Where(m => m.Properties.Any(p => p.PropertyName == e.PropertyName)).ToList())
                    mapping.Map();
            };
        }
        public void Add(BindableProperty[] properties, Action map) => mappings.Add((properties, map));
        public void MapAll() => mappings.ForEach(m => m.Map());
    }

    class DataFormPropertyMapper<TEditor> : IDataFormPropertyMapper<TEditor> {
        readonly BindableObject item;
        readonly TEditor editor;
        public DataFormPropertyMapper(BindableObject item, TEditor editor, DataFormPropertyMappings mappings) {
            this.item = item;
            this.editor = editor;
            Mappings = mappings;
        }
        public DataFormPropertyMappings Mappings { get; }
        public void MapProperties() => Mappings.MapAll();
        public void RegisterMapping<T>(BindableProperty property, Action<TEditor, T> map) => Mappings.Add(new[] { property }, () => map(editor, (T)item.GetValue(property)));
        public void RegisterMapping(BindableProperty property, Action<TEditor, dynamic> map) => Mappings.Add(new[] { property }, () => map(editor, item.GetValue(property)));
        public DataFormPropertyMapping<T> CreateMapping<T>(BindableProperty property, Action<TEditor, T> map) => new DataFormPropertyMapping<T>(property, value => map(editor, value));
        public void RegisterMultiMapping<T>(params DataFormPropertyMapping<T>[] mappings) {
            Mappings.Add(mappings.Select(m => m.Property).ToArray(), () => {
                var mapping = mappings.FirstOrDefault(m => !Equals(item.GetValue(m.Property), m.Property.DefaultValue)) ?? mappings[0];
                mapping.Map((T)item.GetValue(mapping.Property));
            });
        }
    }

    /// <summary>Gives every item an id of its own, by which the native form tells its editors apart.</summary>
    static class DataFormItemIdGenerator {
        static long last;
        public static string GetNext() => System.Threading.Interlocked.Increment(ref last).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The form's settings as the native form takes them: its enums, lengths in pixels, check results.</summary>
    static class MetadataConverter {
        public static DXDataFormEditorType ToNative(EditorType type) => (DXDataFormEditorType)(int)type;
        public static DXLabelPosition ToNative(DataFormLabelPosition position) => position == DataFormLabelPosition.Top ? DXLabelPosition.Top : DXLabelPosition.Left;
        public static DXHorizontalAlignment ToNative(LayoutAlignment alignment) => alignment switch {
            LayoutAlignment.Start => DXHorizontalAlignment.Start,
            LayoutAlignment.Center => DXHorizontalAlignment.Center,
            LayoutAlignment.End => DXHorizontalAlignment.End,
            _ => DXHorizontalAlignment.Fill,
        };
        public static DataFormLengthInfo ToNative(GridLength width, double minWidth, double maxWidth, DisplayMetrics metrics)
            => ToNative(width.Value, width.IsStar, minWidth, maxWidth, metrics);
        public static DataFormLengthInfo ToNative(DataFormItemLength width, double minWidth, double maxWidth, DisplayMetrics metrics)
            => ToNative(width.Value, width.IsStar, minWidth, maxWidth, metrics);
        /// <summary>A star width stays a share; an absolute one and the limits become pixels.</summary>
        static DataFormLengthInfo ToNative(double value, bool isStar, double minWidth, double maxWidth, DisplayMetrics metrics)
            => new DataFormLengthInfo((float)(isStar ? value : ToNativeDimensionValue(value, metrics)), isStar, (float)ToNativeDimensionValue(minWidth, metrics), (float)ToNativeDimensionValue(maxWidth, metrics));
        /// <summary>Device-independent units to pixels.</summary>
        public static double ToNativeDimensionValue(double value, DisplayMetrics metrics) => value * metrics.Density;
        public static DataFormValueValidationError ToNative(ErrorInfo error) => new DataFormValueValidationError(error.HasError, error.ErrorMessage);
        public static DataFormValuesValidationErrors ToNative(FormErrorInfo errors) => new DataFormValuesValidationErrors(errors.Errors);
    }
}

namespace DevExpress.Maui.DataForm {
    /// <summary>Makes the mapper of an item and its editor; given the mapper of the item's base class, it adds to its mappings.</summary>
    static class PropertyMapper {
        public static IDataFormPropertyMapper<TEditor> Create<TItem, TEditor>(TItem item, TEditor editor, IDataFormPropertyMapper baseMapper = null) where TItem : DataFormItem {
            var mappings = baseMapper?.Mappings ?? new DataFormPropertyMappings(item);
            return new DataFormPropertyMapper<TEditor>(item, editor, mappings);
        }
    }
}
