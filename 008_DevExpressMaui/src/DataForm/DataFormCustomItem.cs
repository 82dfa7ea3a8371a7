/*
 * Hosts a caller-supplied view as the data form editor instead of building one, with EditorView as
 * the XAML content property. EditorValue is a bindable slot, two-way by default, for the edited
 * value. Changes to EditorView go to a HotReloadHelper, which also supplies the visual children
 * reported through IVisualTreeElement.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.DataForm.Internal;
using DevExpress.Maui.Editors;

namespace DevExpress.Maui.DataForm {
	[ContentProperty("EditorView")]
	public class DataFormCustomItem : DataFormItem, IVisualTreeElement {
		public static readonly BindableProperty EditorViewProperty = BindingUtils.Instance.CreateBindableProperty<DataFormCustomItem, Microsoft.Maui.Controls.View>(p => p.EditorView, null, BindingMode.OneWay,
			propertyChanged: EditorViewChanged);
		/// <summary>
		/// TwoWay by default, so a binding on EditorValue writes edits back to its source without
		/// an explicit mode.
		/// </summary>
		public static readonly BindableProperty EditorValueProperty = BindingUtils.Instance.CreateBindableProperty<DataFormCustomItem, object>(p => p.EditorValue, null, BindingMode.TwoWay);
		HotReloadHelper hotReloadHelper;

		internal static void Init() { }

		static void EditorViewChanged(BindableObject bindable, object oldValue, object newValue) {
			((DataFormCustomItem)bindable).OnEditorViewChanged(oldValue as Microsoft.Maui.Controls.View, newValue as Microsoft.Maui.Controls.View);
		}

		internal override EditorType EditorType { get { return EditorType.Custom; } }
		internal override VisualElement InnerEditor { get { return EditorView; } }
		public View EditorView {
			get { return (Microsoft.Maui.Controls.View)GetValue(EditorViewProperty); }
			set { SetValue(EditorViewProperty, value); }
		}
		public object EditorValue {
			get { return GetValue(EditorValueProperty); }
			set { SetValue(EditorValueProperty, value); }
		}
		public DataFormCustomItem() {
			// Must exist before EditorView is first set, because the change handler calls into it.
			hotReloadHelper = new HotReloadHelper(this);
		}
		internal override Type GetDefaultPropertyType() {
			return null;
		}
		/// <summary>
		/// Returns the supplied view itself, which is null when no EditorView has been set.
		/// </summary>
		private protected sealed override VisualElement CreateEditor() {
			return EditorView;
		}
		void OnEditorViewChanged(View oldView, View newView) {
			hotReloadHelper.OnChildChanged(oldView, newView);
		}
		IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() {
			return hotReloadHelper.GetVisualChildren();
		}
	}
}
