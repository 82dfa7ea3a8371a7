/*
 * Describes a multi-line text field of a data form. Line-count bounds, autofill type and
 * character-limit settings are bindable properties that a property mapper copies onto a
 * MultilineEdit. The static constructor registers them once, and the attribute constructor applies
 * only the values an editor attribute marks as set. The sealed CreateEditor supplies the
 * MultilineEdit that RegisterMapper later casts to.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.DataForm {
    public class DataFormMultilineItem : DataFormTextItemBase {
        public static readonly BindableProperty MinLineCountProperty;
        public static readonly BindableProperty MaxLineCountProperty;
        public static readonly BindableProperty AutofillContentTypeProperty;
        public static readonly BindableProperty MaxCharacterCountProperty;
        public static readonly BindableProperty MaxCharacterCountOverflowModeProperty;
        /// <summary>
        /// The body is empty; calling it runs the static constructor, so the properties are
        /// registered before first use.
        /// </summary>
        internal new static void Init() { }
        static DataFormMultilineItem() {
            var dependencies = BindableRegistrar.New<DataFormMultilineItem>();
            // MinLineCount copies MultilineEdit's own default, while MaxLineCount defaults to
            // Int32.MaxValue, the largest int, until it is set.
            MinLineCountProperty = dependencies
                .Create<int>(it => it.MinLineCount)
                .WithDefaultValue((int)MultilineEdit.MinLineCountProperty.DefaultValue)
                .AsProperty();
            MaxLineCountProperty = dependencies
                .Create<int>(it => it.MaxLineCount)
                .WithDefaultValue(Int32.MaxValue)
                .AsProperty();
            AutofillContentTypeProperty = dependencies
                .Create<AutofillContentType>(it => it.AutofillContentType)
                .AsProperty();
            // Unlike the line counts, the character limit and its overflow mode are registered
            // without WithDefaultValue.
            MaxCharacterCountProperty = dependencies
                .Create<int>(p => p.MaxCharacterCount)
                .AsProperty();
            MaxCharacterCountOverflowModeProperty = dependencies
                .Create<OverflowMode>(p => p.MaxCharacterCountOverflowMode)
                .AsProperty();
        }
        internal override EditorType EditorType => EditorType.MultilineText;
        public int MinLineCount {
            get { return (int)GetValue(MinLineCountProperty); }
            set { SetValue(MinLineCountProperty, value); }
        }
        public int MaxLineCount {
            get { return (int)GetValue(MaxLineCountProperty); }
            set { SetValue(MaxLineCountProperty, value); }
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
        public DataFormMultilineItem() { }
        /// <summary>
        /// Applies only attribute values whose IsSet check passes; for example, an attribute that
        /// sets only MaxLineCount to 5 leaves MinLineCount at the MultilineEdit default and sets
        /// MaxLineCount to 5.
        /// </summary>
        internal DataFormMultilineItem(DataFormMultilineEditorAttribute editorAttribute) : base(editorAttribute) {
            if (editorAttribute.IsSet(nameof(editorAttribute.MinLineCount)))
                MinLineCount = editorAttribute.MinLineCount;
            if (editorAttribute.IsSet(nameof(editorAttribute.MaxLineCount)))
                MaxLineCount = editorAttribute.MaxLineCount;
            if (editorAttribute.IsSet(nameof(editorAttribute.AutofillContentType)))
                AutofillContentType = editorAttribute.AutofillContentType;
            if(editorAttribute.IsSet(nameof(editorAttribute.MaxCharacterCount)))
                MaxCharacterCount = editorAttribute.MaxCharacterCount;
            if(editorAttribute.IsSet(nameof(editorAttribute.MaxCharacterCountOverflowMode)))
                MaxCharacterCountOverflowMode = editorAttribute.MaxCharacterCountOverflowMode;
        }
        internal override Type GetDefaultPropertyType() => typeof(string);
        /// <summary>
        /// Sealed, so derived items cannot replace the MultilineEdit that RegisterMapper's cast
        /// expects; each call returns a new editor.
        /// </summary>
        private protected sealed override VisualElement CreateEditor() {
            return new MultilineEdit();
        }
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            // Builds on the base mapper passed in, then adds one mapping for each property
            // declared in this class. Each mapping writes the value onto the matching
            // MultilineEdit property, and the cast throws InvalidCastException for any other
            // editor type.
            var mapper = PropertyMapper.Create<DataFormMultilineItem, MultilineEdit>(this, (MultilineEdit)editor, base.RegisterMapper(editor));
            mapper.RegisterMapping(MinLineCountProperty, (e, v) => e.MinLineCount = v);
            mapper.RegisterMapping(MaxLineCountProperty, (e, v) => e.MaxLineCount = v);
            mapper.RegisterMapping(AutofillContentTypeProperty, (e, v) => e.AutofillContentType = v);
            mapper.RegisterMapping(MaxCharacterCountProperty, (e, v) => e.MaxCharacterCount = v);
            mapper.RegisterMapping(MaxCharacterCountOverflowModeProperty, (e, v) => e.MaxCharacterCountOverflowMode = v);
            return mapper;
        }
    }
}
