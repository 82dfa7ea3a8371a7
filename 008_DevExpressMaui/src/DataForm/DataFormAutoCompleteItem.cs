/*
 * Describes an autocomplete field for a data form. The static constructor registers six bindable
 * properties. The internal constructor copies only the attribute values that were explicitly set.
 * When the editor is built, CreateEditor supplies an AutoCompleteEdit and RegisterMapper links
 * each item property to the same-named editor property. The mapper chains onto the base mapper, so
 * the inherited text-item mappings stay in effect.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Maui.Core;
using DevExpress.Maui.Editors;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.DataForm {
	using AutoCompleteEdit = DevExpress.Maui.Editors.AutoCompleteEdit;
	using DataForm.Internal;
	using Core.Internal;

	public class DataFormAutoCompleteItem : DataFormTextItemBase {
		public static readonly BindableProperty NoResultsFoundTextProperty;
		public static readonly BindableProperty LoadingProgressModeProperty;
		public static readonly BindableProperty ItemsSourceProviderProperty;
		public static readonly BindableProperty DisplayMemberProperty;
		public static readonly BindableProperty ItemTemplateProperty;
		public static readonly BindableProperty SubmitIconVisibilityProperty;
		/// <summary>
		/// Calling this empty method makes the runtime run the static constructor first, so the
		/// properties exist before any use.
		/// </summary>
		internal static void Init() { }
		static DataFormAutoCompleteItem() {
			var registrator = BindableRegistrar.New<DataFormAutoCompleteItem>();
			NoResultsFoundTextProperty = registrator.Create(it => it.NoResultsFoundText).AsProperty();
			LoadingProgressModeProperty = registrator.Create(it => it.LoadingProgressMode).AsProperty();
			ItemsSourceProviderProperty = registrator.Create(it => it.ItemsSourceProvider).AsProperty();
			DisplayMemberProperty = registrator.Create(it => it.DisplayMember).AsProperty();
			ItemTemplateProperty = registrator.Create(it => it.ItemTemplate).AsProperty();
			// The default is read from AutoCompleteEdit's own registered default, so a fresh item
			// and a fresh editor agree on icon visibility without repeating the value here.
			SubmitIconVisibilityProperty = registrator.Create(it => it.SubmitIconVisibility).WithDefaultValue((IconVisibility)DevExpress.Maui.Editors.AutoCompleteEdit.SubmitIconVisibilityProperty.DefaultValue).AsProperty();
		}
		internal override DataForm.Internal.EditorType EditorType => DataForm.Internal.EditorType.AutoComplete;
		public string NoResultsFoundText {
			get { return (string)GetValue(NoResultsFoundTextProperty); }
			set { SetValue(NoResultsFoundTextProperty, value); }
		}
		public LoadingProgressMode LoadingProgressMode {
			get { return (LoadingProgressMode)GetValue(LoadingProgressModeProperty); }
			set { SetValue(LoadingProgressModeProperty, value); }
		}
		public ItemsSourceProviderBase ItemsSourceProvider {
			get { return (ItemsSourceProviderBase)GetValue(ItemsSourceProviderProperty); }
			set { SetValue(ItemsSourceProviderProperty, value); }
		}
		public string DisplayMember {
			get { return (string)GetValue(DisplayMemberProperty); }
			set { SetValue(DisplayMemberProperty, value); }
		}
		public DataTemplate ItemTemplate {
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}
		public IconVisibility SubmitIconVisibility {
			get { return (IconVisibility)GetValue(SubmitIconVisibilityProperty); }
			set { SetValue(SubmitIconVisibilityProperty, value); }
		}
		public DataFormAutoCompleteItem() {
		}
		/// <summary>
		/// Each IsSet check keeps an unset attribute field from overwriting the registered default.
		/// ItemsSourceProvider and ItemTemplate are never read from the attribute, so they can only
		/// be assigned on the item itself.
		/// </summary>
		internal DataFormAutoCompleteItem(DataFormAutoCompleteEditorAttribute editorAttribute) : base(editorAttribute) {
			if (editorAttribute.IsSet(nameof(NoResultsFoundText)))
				NoResultsFoundText = editorAttribute.NoResultsFoundText;
			if (editorAttribute.IsSet(nameof(LoadingProgressMode)))
				LoadingProgressMode = editorAttribute.LoadingProgressMode;
			if (editorAttribute.IsSet(nameof(DisplayMember)))
				DisplayMember = editorAttribute.DisplayMember;
			if(editorAttribute.IsSet(nameof(SubmitIconVisibility)))
				SubmitIconVisibility = editorAttribute.SubmitIconVisibility;
		}
		internal override Type GetDefaultPropertyType() => null;
		/// <summary>
		/// Sealed because RegisterMapper casts the editor to AutoCompleteEdit; any other editor
		/// type would make that cast throw.
		/// </summary>
		private protected sealed override VisualElement CreateEditor() => new AutoCompleteEdit();
		internal override IDataFormPropertyMapper RegisterMapper(VisualElement editor) {
			// Passing the base mapper in keeps its mappings, and the six below add one setter
			// each, copying the item's value onto the matching AutoCompleteEdit property.
			IDataFormPropertyMapper<AutoCompleteEdit> mapper = PropertyMapper.Create(this, (AutoCompleteEdit)editor, base.RegisterMapper(editor));
			mapper.RegisterMapping<string>(NoResultsFoundTextProperty, (e, v) => e.NoResultsFoundText = v);
			mapper.RegisterMapping<LoadingProgressMode>(LoadingProgressModeProperty, (e, v) => e.LoadingProgressMode = v);
			mapper.RegisterMapping<ItemsSourceProviderBase>(ItemsSourceProviderProperty, (e, v) => e.ItemsSourceProvider = v);
			mapper.RegisterMapping<string>(DisplayMemberProperty, (e, v) => e.DisplayMember = v);
			mapper.RegisterMapping<DataTemplate>(ItemTemplateProperty, (e, v) => e.ItemTemplate = v);
			mapper.RegisterMapping<IconVisibility>(SubmitIconVisibilityProperty, (e, v) => e.SubmitIconVisibility = v);
			return mapper;
		}
	}
}
