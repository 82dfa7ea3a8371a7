using System;
using System.Linq.Expressions;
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
    public abstract class DataFormTextItemWithAffixBase : DataFormTextItemBase {
        public static readonly BindableProperty SuffixProperty = BindingUtils.Instance.CreateBindableProperty<DataFormTextItemWithAffixBase, string>(p => p.Suffix);
        public static readonly BindableProperty PrefixProperty = BindingUtils.Instance.CreateBindableProperty<DataFormTextItemWithAffixBase, string>(p => p.Prefix);
        public static readonly BindableProperty DisplayFormatProperty = BindingUtils.Instance.CreateBindableProperty<DataFormTextItemWithAffixBase, string>(o => o.DisplayFormat);
        public string Suffix {
            get { return (string)GetValue(SuffixProperty); }
            set { SetValue(SuffixProperty, value); }
        }
        public string Prefix {
            get { return (string)GetValue(PrefixProperty); }
            set { SetValue(PrefixProperty, value); }
        }
        public string DisplayFormat {
            get { return (string)GetValue(DisplayFormatProperty); }
            set { SetValue(DisplayFormatProperty, value); }
        }
        protected DataFormTextItemWithAffixBase() { }
        internal DataFormTextItemWithAffixBase(DataFormTextEditorWithAffixAttributeBase editorAttribute) : base(editorAttribute) {
            if(editorAttribute.IsSet(nameof(Suffix))) Suffix = editorAttribute.Suffix;
            if(editorAttribute.IsSet(nameof(Prefix))) Prefix = editorAttribute.Prefix;
            if(editorAttribute.IsSet(nameof(DisplayFormat))) DisplayFormat = editorAttribute.DisplayFormat;
        }
        internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
            if(editor is TextEdit textEdit) {
                var mapper = PropertyMapper.Create<DataFormTextItemWithAffixBase, TextEdit>(this, textEdit, base.RegisterMapper(editor));
                mapper.RegisterMapping<string>(PrefixProperty, (e, v) => { e.Prefix = v; });
                mapper.RegisterMapping<string>(SuffixProperty, (e, v) => { e.Suffix = v; });
                mapper.RegisterMapping<string>(DisplayFormatProperty, (e, v) => { e.DisplayFormat = v; });
                return mapper;
            } else if(editor is NumericEdit numericEdit) {
                var mapper = PropertyMapper.Create<DataFormTextItemWithAffixBase, NumericEdit>(this, numericEdit, base.RegisterMapper(editor));
                mapper.RegisterMapping<string>(PrefixProperty, (e, v) => { e.Prefix = v; });
                mapper.RegisterMapping<string>(SuffixProperty, (e, v) => { e.Suffix = v; });
                mapper.RegisterMapping<string>(DisplayFormatProperty, (e, v) => { e.DisplayFormat = v; });
                return mapper;
            }
            throw new NotSupportedException();
        }
    }
}
