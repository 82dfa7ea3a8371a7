/*
 * Describes a masked text field of a data form. Mask, placeholder character, autofill type and
 * character-limit settings are bindable properties that a property mapper copies onto a TextEdit
 * editor. The static constructor registers them once, and the attribute constructor applies only
 * the values an editor attribute marks as set. The editor is not created here; the base class
 * supplies it, and it must be a TextEdit for RegisterMapper's cast to succeed.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.DataForm {
    public class DataFormMaskedItem : DataFormTextItemWithAffixBase {
        public static readonly BindableProperty MaskProperty;
        public static readonly BindableProperty MaskPlaceholderCharProperty;
        public static readonly BindableProperty AutofillContentTypeProperty;
        public static readonly BindableProperty MaxCharacterCountProperty;
        public static readonly BindableProperty MaxCharacterCountOverflowModeProperty;
        /// <summary>
        /// The body is empty; calling it runs the static constructor, so the properties are
        /// registered before first use.
        /// </summary>
        internal new static void Init() { }
        static DataFormMaskedItem() {
            var dependencies = BindableRegistrar.New<DataFormMaskedItem>();
            // Mask starts from TextEdit's own Mask default, so an item that is never given a mask
            // carries the editor's default value.
            MaskProperty = dependencies
                .Create<string>(p => p.Mask)
                .WithDefaultValue((string)TextEdit.MaskProperty.DefaultValue)
                .AsProperty();
            // Here and below, Create has no type argument and infers the property type from the
            // member the lambda selects.
            AutofillContentTypeProperty = dependencies
                .Create(p => p.AutofillContentType)
                .AsProperty();
            // Unlike Mask, the placeholder default is a literal underscore here and is not read
            // from TextEdit.
            MaskPlaceholderCharProperty = dependencies
                .Create(p => p.MaskPlaceholderChar)
                .WithDefaultValue('_')
                .AsProperty();
            MaxCharacterCountProperty = dependencies
                .Create(p => p.MaxCharacterCount)
                .AsProperty();
            MaxCharacterCountOverflowModeProperty = dependencies
                .Create(p => p.MaxCharacterCountOverflowMode)
                .AsProperty();
        }
        public string Mask {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }
        public char MaskPlaceholderChar {
            get { return (char)GetValue(MaskPlaceholderCharProperty); }
            set { SetValue(MaskPlaceholderCharProperty, value); }
        }
        public AutofillContentType AutofillContentType {
            get { return (AutofillContentType)GetValue(AutofillContentTypeProperty); }
            set { SetValue(AutofillContentTypeProperty, value); }
        }
        public int MaxCharacterCount {
            get { return (int)GetValue(MaxCharacterCountProperty); }
            set { SetValue(MaxCharacterCountProperty, value); }
        }
        public OverflowMode MaxCharacterCountOverflowMode {
            get { return (OverflowMode)GetValue(MaxCharacterCountOverflowModeProperty); }
            set { SetValue(MaxCharacterCountOverflowModeProperty, value); }
        }
        internal override EditorType EditorType => EditorType.Mask;
        public DataFormMaskedItem() { }
        /// <summary>
        /// Each attribute value is applied only when IsSet reports it as set; for example, an
        /// attribute that gives only Mask leaves MaskPlaceholderChar at '_'.
        /// </summary>
        internal DataFormMaskedItem(DataFormMaskedEditorAttribute editorAttribute) : base(editorAttribute) {
            if (editorAttribute.IsSet(nameof(editorAttribute.Mask)))
                Mask = editorAttribute.Mask;
            if (editorAttribute.IsSet(nameof(editorAttribute.MaskPlaceholderChar)))
                MaskPlaceholderChar = editorAttribute.MaskPlaceholderChar;
            if (editorAttribute.IsSet(nameof(editorAttribute.AutofillContentType)))
                AutofillContentType = editorAttribute.AutofillContentType;
            if(editorAttribute.IsSet(nameof(editorAttribute.MaxCharacterCount)))
                MaxCharacterCount = editorAttribute.MaxCharacterCount;
            if(editorAttribute.IsSet(nameof(editorAttribute.MaxCharacterCountOverflowMode)))
                MaxCharacterCountOverflowMode = editorAttribute.MaxCharacterCountOverflowMode;
        }
        internal override Type GetDefaultPropertyType() => typeof(string);
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            // The base mapper is passed in as the starting point, and the editor is cast to
            // TextEdit, which throws InvalidCastException if the base class created another editor
            // type. Each mapping below then writes one item property onto the matching TextEdit
            // property.
            var mapper = PropertyMapper.Create<DataFormMaskedItem, TextEdit>(this, (TextEdit)editor, base.RegisterMapper(editor));
            mapper.RegisterMapping(MaskProperty, (e, v) => e.Mask = v);
            mapper.RegisterMapping(MaskPlaceholderCharProperty, (e, v) => e.MaskPlaceholderChar = v);
            mapper.RegisterMapping(AutofillContentTypeProperty, (e, v) => e.AutofillContentType = v);
            mapper.RegisterMapping(MaxCharacterCountProperty, (e, v) => e.MaxCharacterCount = v);
            mapper.RegisterMapping(MaxCharacterCountOverflowModeProperty, (e, v) => e.MaxCharacterCountOverflowMode = v);
            return mapper;
        }
    }
}
