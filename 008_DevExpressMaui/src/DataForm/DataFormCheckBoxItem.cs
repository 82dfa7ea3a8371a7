/*
 * Describes a boolean field for a data form, edited by a CheckEdit. Properties can come from a
 * DataFormCheckBoxEditorAttribute, where only fields the attribute marks as set are applied. The
 * horizontal alignment, Start by default, is reported through GetEditorAlignment and also written
 * to the editor's HorizontalOptions during customization. Only AllowIndeterminateInput is pushed
 * to the editor through the property mapper.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Maui.DataForm.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.DataForm {
	using CheckEdit = DevExpress.Maui.Editors.CheckEdit;
	using Core.Internal;

	public class DataFormCheckBoxItem : DataFormItem {
		public static readonly BindableProperty AllowIndeterminateInputProperty;
		public static readonly BindableProperty EditorHorizontalAlignmentProperty;
		internal static void Init() { }
		static DataFormCheckBoxItem() {
			var registrator = BindableRegistrar.New<DataFormCheckBoxItem>();
			AllowIndeterminateInputProperty = registrator.Create(it => it.AllowIndeterminateInput).AsProperty();
			EditorHorizontalAlignmentProperty = registrator.Create(it => it.EditorHorizontalAlignment).WithDefaultValue(LayoutAlignment.Start).AsProperty();
		}
		/// <summary>
		/// Skipping unset fields keeps the registered defaults, for example Start alignment, when
		/// the attribute leaves them out.
		/// </summary>
		void ApplyAttribute(DataFormCheckBoxEditorAttribute editorAttribute) {
			if(editorAttribute.IsSet(nameof(AllowIndeterminateInput)))
				AllowIndeterminateInput = editorAttribute.AllowIndeterminateInput;
			if(editorAttribute.IsSet(nameof(EditorHorizontalAlignment)))
				EditorHorizontalAlignment = editorAttribute.EditorHorizontalAlignment;
		}
		public DataFormCheckBoxItem() { }
		internal DataFormCheckBoxItem(DataFormCheckBoxEditorAttribute editorAttribute) : base(editorAttribute) {
			ApplyAttribute(editorAttribute);
		}
		public bool AllowIndeterminateInput {
			get { return (bool)GetValue(AllowIndeterminateInputProperty); }
			set { SetValue(AllowIndeterminateInputProperty, value); }
		}
		public LayoutAlignment EditorHorizontalAlignment {
			get { return (LayoutAlignment)GetValue(EditorHorizontalAlignmentProperty); }
			set { SetValue(EditorHorizontalAlignmentProperty, value); }
		}
		internal override DataForm.Internal.EditorType EditorType => DataForm.Internal.EditorType.Checkbox;
		/// <summary>
		/// A check box edits a bool, unlike the autocomplete item, which returns null here.
		/// </summary>
		internal override Type GetDefaultPropertyType() => typeof(bool);
		private protected sealed override VisualElement CreateEditor() => new CheckEdit();
		internal override LayoutAlignment GetEditorAlignment() => EditorHorizontalAlignment;
		protected override void CustomizeEditor(VisualElement editor) {
			base.CustomizeEditor(editor);
			((CheckEdit)editor).HorizontalOptions = new(EditorHorizontalAlignment, false);
		}
		internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
			// The cast relies on CreateEditor, which is sealed to return a CheckEdit.
			IDataFormPropertyMapper<CheckEdit> mapper = PropertyMapper.Create(this, (CheckEdit)editor, base.RegisterMapper(editor));
			mapper.RegisterMapping<bool>(AllowIndeterminateInputProperty, (e, v) => e.AllowIndeterminateInput = v);
			return mapper;
		}
	}
}
