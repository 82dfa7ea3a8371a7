/*
 * ComboBoxEdit is a single-selection combo box that keeps three bindable properties in step:
 * SelectedIndex, SelectedItem and SelectedValue. A change to any one of them runs a matching
 * Synchronize method inside a PropertyLocker action; that method writes the other two through
 * SetValueFromRenderer and returns whether the selection was resolved. A requested index, item or
 * value that cannot yet be found in CollectionWrapper is parked in a pending field and re-applied
 * when ItemsSource or ValueMember changes. Picks made in the drop-down CollectionView flow back
 * through the same path, and the control raises SelectionChanged only when synchronization
 * succeeds.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
	public class ComboBoxEdit : ComboBoxEditBase, IComboBoxEditController {
		/// <summary>
		/// Pending selection requests wait here until they can be matched against the items. Null
		/// or -1 means nothing is pending.
		/// </summary>
		private object pendingSelectedValue;
		private object pendingSelectedItem;
		/// <summary>
		/// A single event-args instance is reused for every item the filter tests, so filtering
		/// does not allocate per item.
		/// </summary>
		private readonly FilterItemsEventArgs filterItemsEventArgs = new FilterItemsEventArgs();
		private int pendingSelectedIndex = -1;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use DropDownIconProperty instead.", true)]
		public static readonly BindableProperty DropUpIconProperty;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SearchTextChangedCommand now accepts FilterText property value as the parameter.", true)]
		public static readonly BindableProperty SearchTextChangedCommandParameterProperty;
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SelectionChangedCommand now accepts SelectedItem property value as the parameter.", true)]
		public static readonly BindableProperty SelectionChangedCommandParameterProperty;
		/// <summary>
		/// These obsolete fields support the SearchTextChanged event shim near the end of the
		/// class.
		/// </summary>
		[Obsolete]
		private bool useSearchTextChanged;
		[Obsolete]
		private EventHandler searchTextChanged;

		/// <summary>
		/// This is a two-way property. Every change, whether from a binding or from code, reaches
		/// OnSelectedItemChanged.
		/// </summary>
		public static readonly BindableProperty SelectedItemProperty = BindingUtils.Instance.CreateBindableProperty<ComboBoxEdit, object>(
			t => t.SelectedItem, null, BindingMode.TwoWay, null,
			(b, _, _) => ((ComboBoxEdit)b).OnSelectedItemChanged(), null, null, null);

		public static readonly BindableProperty SelectedValueProperty = BindingUtils.Instance.CreateBindableProperty<ComboBoxEdit, object>(
			t => t.SelectedValue, null, BindingMode.TwoWay, null,
			(b, _, _) => ((ComboBoxEdit)b).OnSelectedValueChanged(), null, null, null);

		/// <summary>
		/// The default of -1 means no selection. SynchronizeSelectionFromIndex treats -1 as an
		/// explicit clear, not as a pending request.
		/// </summary>
		public static readonly BindableProperty SelectedIndexProperty = BindingUtils.Instance.CreateBindableProperty<ComboBoxEdit, int>(
			t => t.SelectedIndex, -1, BindingMode.TwoWay, null,
			(b, _, _) => ((ComboBoxEdit)b).OnSelectedIndexChanged(), null, null, null);

		public static readonly BindableProperty DisplayItemTemplateProperty = BindableRegistrar<ComboBoxEdit>.Register<DataTemplate>(x => x.DisplayItemTemplate).AsProperty();

		public static readonly BindableProperty UseItemTemplateAsDisplayItemTemplateProperty = BindableRegistrar<ComboBoxEdit>.Register<bool>(x => x.UseItemTemplateAsDisplayItemTemplate).AsProperty();

		/// <summary>
		/// When PickerShowMode changes, the item template is rebuilt, because the non-drop-down
		/// modes reset the template and make the list background transparent.
		/// </summary>
		public static readonly BindableProperty PickerShowModeProperty = BindingUtils.Instance.CreateBindableProperty<ComboBoxEdit, DropDownShowMode>(
			t => t.PickerShowMode, DropDownShowMode.DropDown, BindingMode.OneWay, null,
			(b, _, _) => ((ComboBoxEdit)b).OnPickerShowModeChanged(), null, null, null);

		/// <summary>
		/// Each of these obsolete properties only forwards its new value to the property that
		/// replaces it. FilterMode is also converted to a FilterCondition on the way.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use NoResultsFoundTextProperty instead.", false)]
		public static readonly BindableProperty EmptyFilterResultTextProperty = BindableRegistrar<ComboBoxEdit>.Register<string>(x => x.EmptyFilterResultText)
			.WhenChanged((e, _, n) => e.NoResultsFoundText = n)
			.AsProperty();

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use FilterConditionProperty instead.", false)]
		public static readonly BindableProperty FilterModeProperty = BindableRegistrar<ComboBoxEdit>.Register<FilterMode>(it => it.FilterMode)
			.WithDefaultValue(FilterMode.StartsWith)
			.WhenChanged((x, _, n) => x.FilterCondition = FilterModeExtenstions.ToFilterCondition(n))
			.AsProperty();

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use DisplayItemTemplateProperty instead.", false)]
		public static readonly BindableProperty SelectedItemTemplateProperty = BindableRegistrar<ComboBoxEdit>.Register<DataTemplate>(x => x.SelectedItemTemplate)
			.WhenChanged((e, _, n) => e.DisplayItemTemplate = n)
			.AsProperty();

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use UseItemTemplateAsDisplayItemTemplateProperty instead.", false)]
		public static readonly BindableProperty ApplyItemTemplateToSelectedItemProperty = BindableRegistrar<ComboBoxEdit>.Register<bool>(x => x.ApplyItemTemplateToSelectedItem)
			.WhenChanged((e, _, n) => e.UseItemTemplateAsDisplayItemTemplate = n)
			.AsProperty();

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use FilterTextChangedCommandProperty instead.", false)]
		public static readonly BindableProperty SearchTextChangedCommandProperty = BindableRegistrar<ComboBoxEdit>.Register<ICommand>(x => x.SearchTextChangedCommand)
			.WhenChanged((e, _, n) => e.FilterTextChangedCommand = n)
			.AsProperty();

		public ComboBoxEdit() {
		}

		internal static void Init() {
		}

		public object SelectedItem {
			get { return GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}

		public object SelectedValue {
			get { return GetValue(SelectedValueProperty); }
			set { SetValue(SelectedValueProperty, value); }
		}

		public int SelectedIndex {
			get { return (int)GetValue(SelectedIndexProperty); }
			set { SetValue(SelectedIndexProperty, value); }
		}

		public DataTemplate DisplayItemTemplate {
			get { return (DataTemplate)GetValue(DisplayItemTemplateProperty); }
			set { SetValue(DisplayItemTemplateProperty, value); }
		}

		public bool UseItemTemplateAsDisplayItemTemplate {
			get { return (bool)GetValue(UseItemTemplateAsDisplayItemTemplateProperty); }
			set { SetValue(UseItemTemplateAsDisplayItemTemplateProperty, value); }
		}

		public DropDownShowMode PickerShowMode {
			get { return (DropDownShowMode)GetValue(PickerShowModeProperty); }
			set { SetValue(PickerShowModeProperty, value); }
		}

		/// <summary>
		/// Filtering is turned off whenever PickerShowMode maps to a picker display mode. It is
		/// only possible while ActualContentDisplayMode is null.
		/// </summary>
		internal override bool ActualIsFilterEnabled {
			get { return base.ActualIsFilterEnabled && !ActualContentDisplayMode.HasValue; }
		}

		public ComboBoxEditActualAppearance ActualAppearance {
			get { return (ComboBoxEditActualAppearance)base.ActualAppearance; }
		}

		/// <summary>
		/// SelectionMode is fixed at single, which lets OnCollectionViewSelectionChanged read only
		/// AddedItems[0].
		/// </summary>
		protected override Microsoft.Maui.Controls.SelectionMode SelectionMode {
			get { return Microsoft.Maui.Controls.SelectionMode.Single; }
		}

		protected override DevExpress.Maui.Core.PickerShowMode? ActualContentDisplayMode {
			get { return DropDownShowModeHelper.ToPickerShowMode(PickerShowMode); }
		}

		internal event EventHandler<PickerShowingEventArgs> PickerShowing;
		internal event EventHandler<FilterItemsEventArgs> FilterItems;

		/// <summary>
		/// Returns false when any PickerShowing handler sets Cancel, so the caller can skip opening
		/// the picker.
		/// </summary>
		internal bool RaisePickerShowing(DevExpress.Maui.Core.PickerShowMode displayMode, object container) {
			PickerShowingEventArgs args = new PickerShowingEventArgs(displayMode, container);
			PickerShowing?.Invoke(this, args);
			return !args.Cancel;
		}

		protected override void OnCollectionViewSelectionChanged(object sender, CollectionViewSelectionChangedEventArgs e) {
			bool result = false;
			// The handlers of the properties written inside this action run while the lock is
			// held, so they do not start their own synchronization.
			PropertyLocker.DoLockedActionIfNotLocked(() => {
				// A tap on the already selected row deselects it in the list: no item is added and
				// one is removed. Putting that item back keeps the combo box from ever being
				// emptied through the list, and the method then returns without closing the
				// drop-down.
				if (e.AddedItems.Count == 0 && e.RemovedItems.Count == 1) {
					CollectionView.SelectedItem = e.RemovedItems[0];
					return;
				}
				// The chosen row becomes SelectedItem, and SynchronizeSelectionFromItem then
				// derives the index and value from it.
				MauiReflection.Element.SetValueFromRenderer(this, SelectedItemProperty, e.AddedItems[0]);
				result = SynchronizeSelectionFromItem();
			});
			if (result)
				PropertyLocker.DoIfNotLocked(RaiseSelectionChanged);
			// The drop-down is closed on every path that does not return early above.
			MauiReflection.Element.SetValueFromRenderer(this, ItemsEditBase.IsDropDownOpenProperty, false);
		}

		/// <summary>
		/// Only a pending value depends on ValueMember. A change of ValueMember may now let that
		/// value match an item, so it is re-applied.
		/// </summary>
		protected override void OnValueMemberChanged() {
			if (pendingSelectedValue == null)
				return;
			ApplyPendingSelectedValue();
		}

		/// <summary>
		/// DisplayItemTemplate takes precedence. ItemTemplate is used only when no display template
		/// is set and UseItemTemplateAsDisplayItemTemplate is true, and otherwise the result is
		/// null.
		/// </summary>
		internal DataTemplate GetActualCustomInternalEditorTemplate() {
			if (DisplayItemTemplate != null)
				return DisplayItemTemplate;
			if (UseItemTemplateAsDisplayItemTemplate)
				return ItemTemplate;
			return null;
		}

		protected virtual void OnSelectedIndexChanged() {
			bool result = false;
			// Synchronization runs first, so the CollectionView update and the event both see the
			// final item and value.
			PropertyLocker.DoLockedActionIfNotLocked(() => {
				result = SynchronizeSelectionFromIndex();
			});
			UpdateCollectionViewSelection();
			if (result)
				PropertyLocker.DoIfNotLocked(RaiseSelectionChanged);
		}

		protected virtual void OnSelectedItemChanged() {
			bool result = false;
			PropertyLocker.DoLockedActionIfNotLocked(() => {
				result = SynchronizeSelectionFromItem();
			});
			UpdateCollectionViewSelection();
			if (result)
				PropertyLocker.DoIfNotLocked(RaiseSelectionChanged);
		}

		/// <summary>
		/// Unlike the index and item handlers, this one does not push the selection to the
		/// CollectionView.
		/// </summary>
		protected virtual void OnSelectedValueChanged() {
			bool result = false;
			PropertyLocker.DoLockedActionIfNotLocked(() => {
				result = SynchronizeSelectionFromValue();
			});
			if (result)
				PropertyLocker.DoIfNotLocked(RaiseSelectionChanged);
		}

		protected override void OnItemsSourceChanged() {
			base.OnItemsSourceChanged();
			// With no items, the current selection is kept as it is, and any pending requests stay
			// parked for the next source.
			if (ItemsSource == null)
				return;
			// The existing filter text is applied to the new data, so the visible items match it
			// before any selection is resolved.
			if (IsFilterEnabled)
				DataProvider.ApplyFilterText(FilterText);
			int previousIndex = SelectedIndex;
			object previousItem = SelectedItem;
			object previousValue = SelectedValue;
			// Pending requests are applied in a fixed order: index, then item, then value. If any
			// of the three properties ends up different from its earlier value, that change has
			// already raised its own events, so the method stops here.
			if (pendingSelectedIndex != -1 || pendingSelectedItem != null || pendingSelectedValue != null) {
				if (pendingSelectedIndex != -1)
					ApplyPendingSelectedIndex();
				if (pendingSelectedItem != null)
					ApplyPendingSelectedItem();
				if (pendingSelectedValue != null)
					ApplyPendingSelectedValue();
				// These comparisons are reference comparisons on object, so a boxed value that is
				// equal but separately allocated counts as a change.
				if (SelectedItem != previousItem || SelectedIndex != previousIndex || SelectedValue != previousValue)
					return;
			}
			// An index still in range is re-resolved against the new items. For example, index 1
			// now names whatever item sits at position 1 in the new source.
			if (!IsSelectedIndexOutOfBounds(SelectedIndex, CollectionWrapper)) {
				OnSelectedIndexChanged();
				return;
			}
			// When the index is out of range, all three properties are cleared under the lock, so
			// their handlers do not run. SelectionChanged is raised by hand, and only if something
			// was selected before.
			PropertyLocker.DoLockedAction(() => {
				SelectedIndex = -1;
				SelectedItem = null;
				SelectedValue = null;
			});
			if (previousItem != null || previousValue != null || previousIndex != -1)
				RaiseSelectionChanged();
		}

		protected override void OnBindingContextChanged() {
			base.OnBindingContextChanged();
			// The drop-down icon is given this control's inherited binding context whenever that
			// context changes.
			SetInheritedContext(DropDownIcon);
		}

		protected override EditBaseActualAppearance CreateActualAppearance() {
			return new ComboBoxEditActualAppearance(this);
		}

		protected override void CreateAndAssignDataProvider() {
			DataProvider = new ComboBoxEditDataProvider(this);
		}

		internal bool IsCustomEditorTemplateDependentOnData() {
			// Returns true only when the template in effect is a DataTemplateSelector, which picks
			// a template per data item.
			return GetActualCustomInternalEditorTemplate() is DataTemplateSelector;
		}

		internal override void EnsureSelectionVisible() {
			if (CollectionView == null || CollectionView.SelectedItem == null)
				return;
			// The selected item is turned into a CollectionView handle so the list can scroll to
			// that row.
			int handle = CollectionView.FindItemHandle(CollectionView.SelectedItem);
			CollectionView.ScrollTo(handle);
		}

		internal override void SetCollectionViewSelection() {
			CollectionView.SelectedItem = SelectedItem;
		}

		protected override object GetSelectionChangedCommandParameter() {
			return SelectedItem;
		}

		/// <summary>
		/// Only DropDown mode uses the base default template. Every other picker mode resets the
		/// CollectionView item template.
		/// </summary>
		protected override void SetDefaultCollectionViewItemTemplate() {
			if (PickerShowMode == DropDownShowMode.DropDown) {
				base.SetDefaultCollectionViewItemTemplate();
				return;
			}
			ResetCollectionViewItemTemplate();
		}

		protected override void UpdateCollectionViewAppearance() {
			if (PickerShowMode == DropDownShowMode.DropDown) {
				base.UpdateCollectionViewAppearance();
				return;
			}
			CollectionView.BackgroundColor = Colors.Transparent;
		}

		private void UpdateCollectionViewSelection() {
			if (CollectionView != null) {
				// ItemsSource is re-assigned before SelectedItem so the list has the current items
				// when the selection is set. Doing both under the lock stops the resulting
				// CollectionView selection event from feeding back into this control.
				PropertyLocker.DoLockedActionIfNotLocked(() => {
					CollectionView.ItemsSource = CollectionWrapper.Collection;
					CollectionView.SelectedItem = SelectedItem;
				});
			}
		}

		/// <summary>
		/// An index is out of bounds when it is below 0 or at least Count. For example, with 3
		/// items the valid indexes are 0, 1 and 2, and 3 is out of bounds.
		/// </summary>
		private static bool IsSelectedIndexOutOfBounds(int selectedIndex, CollectionWrapper collection) {
			return selectedIndex < 0 || selectedIndex >= collection.Count;
		}

		private bool SynchronizeSelectionFromIndex() {
			// -1 is an explicit clear. It empties the item and value and drops any pending item or
			// value requests.
			if (SelectedIndex == -1) {
				MauiReflection.Element.SetValueFromRenderer(this, SelectedItemProperty, null);
				MauiReflection.Element.SetValueFromRenderer(this, SelectedValueProperty, null);
				pendingSelectedItem = null;
				pendingSelectedValue = null;
				return true;
			}
			// An index past the end is kept as pending and returns false, so no SelectionChanged
			// is raised. For example, index 4 set before a 5-item source is loaded is applied when
			// that source arrives.
			if (IsSelectedIndexOutOfBounds(SelectedIndex, CollectionWrapper)) {
				pendingSelectedIndex = SelectedIndex;
				return false;
			}
			object item = CollectionWrapper[SelectedIndex];
			pendingSelectedIndex = -1;
			object value;
			// Without ValueMember, the value is the item itself. With ValueMember "Id", the value
			// is read from the item's Id property through reflection.
			if (string.IsNullOrEmpty(ValueMember))
				value = item;
			else
				ReflectionUtils.TryGetPropertyValue(item, ValueMember, out value);
			MauiReflection.Element.SetValueFromRenderer(this, SelectedItemProperty, item);
			MauiReflection.Element.SetValueFromRenderer(this, SelectedValueProperty, value);
			pendingSelectedItem = null;
			pendingSelectedValue = null;
			return true;
		}

		private bool SynchronizeSelectionFromItem() {
			// A null item clears the index and value and drops pending index and value requests. A
			// pending item is left as it is.
			if (SelectedItem == null) {
				MauiReflection.Element.SetValueFromRenderer(this, SelectedIndexProperty, -1);
				MauiReflection.Element.SetValueFromRenderer(this, SelectedValueProperty, null);
				pendingSelectedIndex = -1;
				pendingSelectedValue = null;
				return true;
			}
			int index = CollectionWrapper.IndexOf(SelectedItem);
			// An item that is not in the collection is kept as pending and returns false.
			if (index == -1) {
				pendingSelectedItem = SelectedItem;
				return false;
			}
			pendingSelectedItem = null;
			object value;
			if (string.IsNullOrEmpty(ValueMember))
				value = SelectedItem;
			else
				ReflectionUtils.TryGetPropertyValue(SelectedItem, ValueMember, out value);
			MauiReflection.Element.SetValueFromRenderer(this, SelectedIndexProperty, index);
			MauiReflection.Element.SetValueFromRenderer(this, SelectedValueProperty, value);
			pendingSelectedIndex = -1;
			pendingSelectedValue = null;
			return true;
		}

		private bool SynchronizeSelectionFromValue() {
			if (SelectedValue == null) {
				MauiReflection.Element.SetValueFromRenderer(this, SelectedItemProperty, null);
				MauiReflection.Element.SetValueFromRenderer(this, SelectedIndexProperty, -1);
				pendingSelectedValue = null;
				pendingSelectedItem = null;
				return true;
			}
			// Without ValueMember, the value must be an item itself. The type check rejects values
			// that could never be an item before IndexOf searches the list.
			if (string.IsNullOrEmpty(ValueMember)) {
				if (!CollectionWrapper.ItemType.IsAssignableFrom(SelectedValue.GetType())) {
					pendingSelectedValue = SelectedValue;
					return false;
				}
				if (CollectionWrapper.IndexOf(SelectedValue) == -1) {
					pendingSelectedValue = SelectedValue;
					return false;
				}
				MauiReflection.Element.SetValueFromRenderer(this, SelectedItemProperty, SelectedValue);
				pendingSelectedValue = null;
				pendingSelectedItem = null;
			} else {
				// With ValueMember, the item whose ValueMember property matches SelectedValue is
				// looked up. A null result parks the value as pending.
				object item = CollectionWrapper.ItemByValue(ValueMember, SelectedValue);
				if (item == null) {
					pendingSelectedValue = SelectedValue;
					return false;
				}
				MauiReflection.Element.SetValueFromRenderer(this, SelectedItemProperty, item);
				pendingSelectedValue = null;
				pendingSelectedItem = null;
			}
			// The index is computed from the SelectedItem just written above, so it matches the
			// item the value resolved to.
			MauiReflection.Element.SetValueFromRenderer(this, SelectedIndexProperty, CollectionWrapper.IndexOf(SelectedItem));
			pendingSelectedIndex = -1;
			return true;
		}

		bool IComboBoxEditController.SendFilterItemEvent(object item, string constraint) {
			filterItemsEventArgs.Item = item;
			filterItemsEventArgs.Constraint = constraint;
			// IsItemMatch is reset to true before each raise, so with no FilterItems handler every
			// item passes. Otherwise the last handler to set it decides.
			filterItemsEventArgs.IsItemMatch = true;
			FilterItems?.Invoke(this, filterItemsEventArgs);
			return filterItemsEventArgs.IsItemMatch;
		}

		private void ApplyPendingSelectedIndex() {
			// Assigning a value equal to the current one raises no property change. In that case
			// the handler is called directly, so the pending index is still resolved.
			if (SelectedIndex == pendingSelectedIndex) {
				OnSelectedIndexChanged();
				return;
			}
			SelectedIndex = pendingSelectedIndex;
		}

		private void ApplyPendingSelectedItem() {
			if (SelectedItem == pendingSelectedItem) {
				OnSelectedItemChanged();
				return;
			}
			SelectedItem = pendingSelectedItem;
		}

		private void ApplyPendingSelectedValue() {
			if (SelectedValue == pendingSelectedValue) {
				OnSelectedValueChanged();
				return;
			}
			SelectedValue = pendingSelectedValue;
		}

		private void OnPickerShowModeChanged() {
			// The argument is false for this call, and the item template is then rebuilt for the
			// new picker mode.
			UpdateCollectionViewItemTemplate(false);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use FilterText instead.", false)]
		public string SearchText {
			get { return FilterText; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use NoResultsFoundText instead.", false)]
		public string EmptyFilterResultText {
			get { return (string)GetValue(EmptyFilterResultTextProperty); }
			set { SetValue(EmptyFilterResultTextProperty, value); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use FilterCondition instead.", false)]
		public FilterMode FilterMode {
			get { return (FilterMode)GetValue(FilterModeProperty); }
			set { SetValue(FilterModeProperty, value); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use DisplayItemTemplate instead.", false)]
		public DataTemplate SelectedItemTemplate {
			get { return (DataTemplate)GetValue(SelectedItemTemplateProperty); }
			set { SetValue(SelectedItemTemplateProperty, value); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use UseItemTemplateAsDisplayItemTemplate instead.", false)]
		public bool ApplyItemTemplateToSelectedItem {
			get { return (bool)GetValue(ApplyItemTemplateToSelectedItemProperty); }
			set { SetValue(ApplyItemTemplateToSelectedItemProperty, value); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use FilterTextChangedCommand instead.", false)]
		public ICommand SearchTextChangedCommand {
			get { return (ICommand)GetValue(SearchTextChangedCommandProperty); }
			set { SetValue(SearchTextChangedCommandProperty, value); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use DropDownIcon instead.", true)]
		public ImageSource DropUpIcon {
			// Using these members is already a compile-time error because of Obsolete(..., true).
			// Reflection or dynamic access throws NotSupportedException at run time.
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SearchTextChangedCommand now accepts FilterText property value as the parameter.", true)]
		public object SearchTextChangedCommandParameter {
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("SelectionChangedCommand now accepts SelectedItem property value as the parameter.", true)]
		public object SelectionChangedCommandParameter {
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use FilterTextChanged instead.", false)]
		public event EventHandler SearchTextChanged {
			add {
				// The first subscriber hooks FilterTextChanged once, forwarding each change with
				// empty args. Removing handlers leaves that hook in place, and it then invokes
				// nothing once every handler is gone.
				if (!useSearchTextChanged) {
					useSearchTextChanged = true;
					FilterTextChanged += (s, e) => searchTextChanged?.Invoke(s, EventArgs.Empty);
				}
				searchTextChanged += value;
			}
			remove {
				searchTextChanged -= value;
			}
		}
	}
}
