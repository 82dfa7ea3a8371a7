using System.Linq.Expressions;
using System.ComponentModel;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using RectF = global::Microsoft.Maui.Graphics.RectF;
using DevExpress.Maui.Core;
#if ANDROID
using Android.Content;
#endif


namespace DevExpress.Maui.DataForm {
    public abstract class DataFormTextItemBase : DataFormItem {
        public static readonly BindableProperty InplaceLabelTextProperty;
        public static readonly BindableProperty IsInplaceLabelFloatingProperty;
        public static readonly BindableProperty PlaceholderProperty;
        public static readonly BindableProperty KeyboardProperty;
        public static readonly BindableProperty ReturnTypeProperty;
        public static readonly BindableProperty CharacterCasingProperty;
        public static readonly BindableProperty IsReadOnlyProperty;
        public static readonly BindableProperty ClearIconVisibilityProperty;
        internal static readonly BindableProperty NestedIsReadOnlyProperty;
        static DataFormTextItemBase() {
            var registrator = BindableRegistrar.New<DataFormTextItemBase>();
            InplaceLabelTextProperty = registrator
                .Create<string>(p => p.InplaceLabelText)
                .AsProperty();
            IsInplaceLabelFloatingProperty = registrator
                .Create<bool>(p => p.IsInplaceLabelFloating)
                .AsProperty();
            PlaceholderProperty = registrator
                .Create<string>(p => p.Placeholder)
                .AsProperty();
            KeyboardProperty = registrator
                .Create<Keyboard>(p => p.Keyboard)
                .WithDefaultValue(Keyboard.Default)
                .AsProperty();
            ReturnTypeProperty = registrator
                .Create<ReturnType>(p => p.ReturnType)
                .AsProperty();
            CharacterCasingProperty = registrator
                .Create<CharacterCasing>(p => p.CharacterCasing)
                .WithDefaultValue(CharacterCasing.Normal)
                .AsProperty();
            IsReadOnlyProperty = registrator
              .Create<bool>(p => p.IsReadOnly)
              .WithDefaultValue(false)
              .AsProperty();
            ClearIconVisibilityProperty = registrator
              .Create<IconVisibility>(p => p.ClearIconVisibility)
              .WithDefaultValue(IconVisibility.Never)
              .AsProperty();
            NestedIsReadOnlyProperty = registrator
              .Create<bool>(p => p.NestedIsReadOnly)
              .WithDefaultValue(false)
              .AsProperty();
        }
        public string InplaceLabelText {
            get { return (string)GetValue(InplaceLabelTextProperty); }
            set { SetValue(InplaceLabelTextProperty, value); }
        }
        public bool IsInplaceLabelFloating {
            get { return (bool)GetValue(IsInplaceLabelFloatingProperty); }
            set { SetValue(IsInplaceLabelFloatingProperty, value); }
        }
        public string? Placeholder {
            get { return (string?)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }
        public Keyboard Keyboard {
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set { SetValue(KeyboardProperty, value); }
        }
        public ReturnType ReturnType {
            get { return (ReturnType)GetValue(ReturnTypeProperty); }
            set { SetValue(ReturnTypeProperty, value); }
        }
        public CharacterCasing CharacterCasing {
            get { return (CharacterCasing)GetValue(CharacterCasingProperty); }
            set { SetValue(CharacterCasingProperty, value); }
        }
        public bool IsReadOnly {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        public IconVisibility ClearIconVisibility {
            get { return (IconVisibility)GetValue(ClearIconVisibilityProperty); }
            set { SetValue(ClearIconVisibilityProperty, value); }
        }
        public bool ActualIsReadOnly => GetActualIsReadOnly();
        public string? DisplayText => (InnerEditor as EditBase)?.DisplayText;
        bool GetActualIsReadOnly() {
            if(PropertyAccessor?.IsReadOnly == true)
                return true;
            if(IsSet(IsReadOnlyProperty) && IsReadOnly)
                return true;
            if(IsSet(NestedIsReadOnlyProperty) && NestedIsReadOnly)
                return true;
            return (bool)IsReadOnlyProperty.DefaultValue;
        }
        internal bool NestedIsReadOnly {
            get { return (bool)GetValue(NestedIsReadOnlyProperty); }
            set { SetValue(NestedIsReadOnlyProperty, value); }
        }
        protected DataFormTextItemBase() { }
        internal DataFormTextItemBase(DataFormTextEditorAttributeBase editorAttribute) : base(editorAttribute) {
            if(editorAttribute.IsSet(nameof(InplaceLabelText))) InplaceLabelText = editorAttribute.InplaceLabelText;
            if(editorAttribute.IsSet(nameof(IsInplaceLabelFloating))) IsInplaceLabelFloating = editorAttribute.IsInplaceLabelFloating;
            if(editorAttribute.IsSet(nameof(Placeholder))) Placeholder = editorAttribute.Placeholder;
            if(editorAttribute.IsSet(nameof(Keyboard))) Keyboard = editorAttribute.KeyboardValue;
            if(editorAttribute.IsSet(nameof(ReturnType))) ReturnType = editorAttribute.ReturnType;
            if(editorAttribute.IsSet(nameof(CharacterCasing))) CharacterCasing = editorAttribute.CharacterCasing;
            if(editorAttribute.IsSet(nameof(IsReadOnly))) IsReadOnly = editorAttribute.IsReadOnly;
            if(editorAttribute.IsSet(nameof(ClearIconVisibility))) ClearIconVisibility = editorAttribute.ClearIconVisibility;
        }
        private protected override VisualElement CreateEditor() => new TextEdit();
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            var mapper = PropertyMapper.Create<DataFormTextItemBase, EditBase>(this, (EditBase)editor, base.RegisterMapper(editor));
            mapper.RegisterMultiMapping<bool>(
                mapper.CreateMapping<bool>(IsReadOnlyProperty, (e, v) => { e.IsReadOnly = ActualIsReadOnly; }),
                mapper.CreateMapping<bool>(NestedIsReadOnlyProperty, (e, v) => { e.IsReadOnly = ActualIsReadOnly; })
            );
            mapper.RegisterMapping<string>(PlaceholderProperty, (e, v) => { e.PlaceholderText = v; });
            mapper.RegisterMapping<CharacterCasing>(CharacterCasingProperty, (e, v) => { e.CharacterCasing = v; });
            mapper.RegisterMapping<bool>(IsInplaceLabelFloatingProperty, (e, v) => { e.IsLabelFloating = v; });
            mapper.RegisterMapping<string>(InplaceLabelTextProperty, (e, v) => { e.LabelText = v; });
            mapper.RegisterMapping<ReturnType>(ReturnTypeProperty, (e, v) => { e.ReturnType = v; });
            mapper.RegisterMapping<IconVisibility>(ClearIconVisibilityProperty, (e, v) => { e.ClearIconVisibility = v; });
            if(editor is TextEditBase) {
                var textEditMapper = PropertyMapper.Create<DataFormTextItemBase, TextEditBase>(this, (TextEditBase)editor, mapper);
                textEditMapper.RegisterMapping<Keyboard>(KeyboardProperty, (e, v) => { e.Keyboard = v; });
                return textEditMapper;
            } else if(editor is ItemsEditBase) {
                var textEditMapper = PropertyMapper.Create<DataFormTextItemBase, ItemsEditBase>(this, (ItemsEditBase)editor, mapper);
                textEditMapper.RegisterMapping<Keyboard>(KeyboardProperty, (e, v) => { e.Keyboard = v; });
                return textEditMapper;
            }
            return mapper;
        }
        protected override void CustomizeEditor(VisualElement editor) {
            base.CustomizeEditor(editor);
            if(editor is EditBase editBase)
                editBase.IsReadOnly = ActualIsReadOnly;
        }
    }
}
