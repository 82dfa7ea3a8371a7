/*
 * AutoCompleteEdit is a single-selection autocomplete editor. Its Text field shows a drop-down
 * list, and picking an item from that list stores it in the two-way SelectedItem property. When
 * the list reports an added item, the editor copies it into SelectedItem, clears the list's own
 * selection, and raises the internal SelectedItemChanged event before the public selection
 * notification. Obsolete members forward to their replacements, so older code drives the newer
 * properties and events. Changes to the binding context are pushed to the items source provider
 * and the submit icon, so their bindings resolve against the editor's context.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.CollectionView;
using DevExpress.Maui.Editors.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class AutoCompleteEdit : AutoCompleteEditBase, IBindingContextParent {
        /// <summary>
        /// Shared registrar used by every property here that is declared through builder.Create.
        /// </summary>
        static readonly BindableRegistrar<AutoCompleteEdit> builder = BindableRegistrar.New<AutoCompleteEdit>();

        /// <summary>
        /// The change handler copies each new value into NoResultsFoundText, so setting the old
        /// property drives the new one. The link runs one way only: the getter reads its own stored
        /// value, so it does not reflect NoResultsFoundText when that is set directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use NoResultsFoundTextProperty instead.")]
        public static readonly BindableProperty NoSuggestionsTextProperty = builder.Create(x => x.NoSuggestionsText)
            .WhenChanged((e, _, n) => e.NoResultsFoundText = n).AsProperty();
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use NoResultsFoundText instead.")]
        public string NoSuggestionsText { get { return (string)GetValue(NoSuggestionsTextProperty); } set { SetValue(NoSuggestionsTextProperty, value); } }
        /// <summary>
        /// Read-only alias: it returns whatever SelectedItem currently holds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use SelectedItem instead.")]
        public object ChosenSuggestion { get { return SelectedItem; } }

        /// <summary>
        /// Setting this forwards the command into SelectionChangedCommand, one way only, as with
        /// NoSuggestionsText.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use SelectionChangedCommandProperty instead.")]
        public static readonly BindableProperty SuggestionChosenCommandProperty = builder.Create(x => x.SuggestionChosenCommand)
            .WhenChanged((e, _, n) => e.SelectionChangedCommand = n).AsProperty();
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use SelectionChangedCommand instead.")]
        public ICommand SuggestionChosenCommand { get { return (ICommand)GetValue(SuggestionChosenCommandProperty); } set { SetValue(SuggestionChosenCommandProperty, value); } }

        /// <summary>
        /// Obsolete with the error flag set makes any compiled reference fail, and no initializer
        /// is given, so the field stays null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ObsoleteAttribute("SelectionChangedCommand now accepts SelectedItem property value as the parameter.", true)]
        public static readonly BindableProperty SuggestionChosenCommandParameterProperty;

        /// <summary>
        /// Forwards each assigned command into SubmitCommand, one way only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use SubmitCommandProperty instead.")]
        public static readonly BindableProperty QuerySubmittedCommandProperty = builder.Create(x => x.QuerySubmittedCommand)
            .WhenChanged((e, _, n) => e.SubmitCommand = n).AsProperty();
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use SubmitCommand instead.")]
        public ICommand QuerySubmittedCommand { get { return (ICommand)GetValue(QuerySubmittedCommandProperty); } set { SetValue(QuerySubmittedCommandProperty, value); } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [ObsoleteAttribute("SubmitCommand now accepts Text property value as the parameter.", true)]
        public static readonly BindableProperty QuerySubmittedCommandParameterProperty;

        /// <summary>
        /// The accessors attach handlers directly to SelectionChanged, so a handler added here runs
        /// whenever SelectionChanged is raised. It can be removed through either event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use SelectionChanged instead.")]
        public event EventHandler SuggestionChosen {
            add {
                SelectionChanged += value;
            }
            remove {
                SelectionChanged -= value;
            }
        }
        /// <summary>
        /// Handlers attach to Submitted itself, so they run on every query submission.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use Submitted instead.")]
        public event EventHandler QuerySubmitted {
            add {
                Submitted += value;
            }
            remove {
                Submitted -= value;
            }
        }

        /// <summary>
        /// Both accessors throw NotSupportedException, so any access that gets past the
        /// compile-time error still fails at run time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ObsoleteAttribute("SelectionChangedCommand now accepts SelectedItem property value as the parameter.", true)]
        public object SuggestionChosenCommandParameter {
            get {
                    throw new NotSupportedException();
            }
            set {
                throw new NotSupportedException();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ObsoleteAttribute("SubmitCommand now accepts Text property value as the parameter.", true)]
        public object QuerySubmittedCommandParameter {
            get {
                throw new NotSupportedException();
            }
            set {
                throw new NotSupportedException();
            }
        }

        internal static void Init() { }

        /// <summary>
        /// Two-way by default, so a bound view model receives the item picked in the drop-down,
        /// which OnCollectionViewSelectionChanged writes here.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableRegistrar<AutoCompleteEdit>.Register(t => t.SelectedItem)
            .WithDefaultBinding(BindingMode.TwoWay).AsProperty();
        /// <summary>
        /// Defaults to 0 and binds two-way, like SelectionStart and SelectionLength below.
        /// </summary>
        public static readonly BindableProperty CursorPositionProperty = BindingUtils.Instance.CreateBindableProperty((AutoCompleteEdit t) => t.CursorPosition, 0, BindingMode.TwoWay, null, null, null, null, null);
        public static readonly BindableProperty SelectionStartProperty = BindableRegistrar<AutoCompleteEdit>.Register(t => t.SelectionStart).WithDefaultValue(0)
            .WithDefaultBinding(BindingMode.TwoWay).AsProperty();
        public static readonly BindableProperty SelectionLengthProperty = BindableRegistrar<AutoCompleteEdit>.Register(t => t.SelectionLength).WithDefaultValue(0)
            .WithDefaultBinding(BindingMode.TwoWay).AsProperty();

        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public int CursorPosition { get { return (int)GetValue(CursorPositionProperty); } set { SetValue(CursorPositionProperty, value); } }
        public int SelectionStart { get { return (int)GetValue(SelectionStartProperty); } set { SetValue(SelectionStartProperty, value); } }
        public int SelectionLength { get { return (int)GetValue(SelectionLengthProperty); } set { SetValue(SelectionLengthProperty, value); } }

        /// <summary>
        /// On change, the old icon, the new icon and OnSubmitIconPropertyChanged are passed to
        /// OnIconChanged, so property changes on the icon can be reported as Submit icon changes.
        /// </summary>
        public static readonly BindableProperty SubmitIconProperty = builder.Create(t => t.SubmitIcon).WithDefaultValue(null as ImageSource)
            .WhenChanged((AutoCompleteEdit e, ImageSource o, ImageSource n) => e.OnIconChanged(o, n, e.OnSubmitIconPropertyChanged)).AsProperty();

        /// <summary>
        /// Defaults to WhileFocused and binds one-way.
        /// </summary>
        public static readonly BindableProperty SubmitIconVisibilityProperty = BindingUtils.Instance.CreateBindableProperty((AutoCompleteEdit t) => t.SubmitIconVisibility, IconVisibility.WhileFocused, BindingMode.OneWay, null, null, null, null, null);
        
        public ImageSource SubmitIcon { get { return (ImageSource)GetValue(SubmitIconProperty); } set { SetValue(SubmitIconProperty, value); } }
        public IconVisibility SubmitIconVisibility { get { return (IconVisibility)GetValue(SubmitIconVisibilityProperty); } set { SetValue(SubmitIconVisibilityProperty, value); } }

        /// <summary>
        /// The default is DXColor.NullColor rather than a concrete color.
        /// </summary>
        public static readonly BindableProperty SubmitIconColorProperty = BindableRegistrar<AutoCompleteEdit>.Register(t => t.SubmitIconColor).WithDefaultValue(DXColor.NullColor).AsProperty();

        public Color SubmitIconColor { get { return (Color)GetValue(SubmitIconColorProperty); } set { SetValue(SubmitIconColorProperty, value); } }

        /// <summary>
        /// Both affixes default to an empty string, not null.
        /// </summary>
        public static readonly BindableProperty PrefixProperty = builder.Create(t => t.Prefix).WithDefaultValue(string.Empty).AsProperty();
        public static readonly BindableProperty SuffixProperty = builder.Create(t => t.Suffix).WithDefaultValue(string.Empty).AsProperty();

        public static readonly BindableProperty AffixIndentProperty = builder.Create(t => t.AffixIndent).WithDefaultValue(0.0).AsProperty();

        public string Prefix { get { return (string)GetValue(PrefixProperty); } set { SetValue(PrefixProperty, value); } }
        public string Suffix { get { return (string)GetValue(SuffixProperty); } set { SetValue(SuffixProperty, value); } }

        public static readonly BindableProperty AffixFontAttributesProperty = builder.Create(t => t.AffixFontAttributes).WithDefaultValue(FontAttributes.None).AsProperty();

        /// <summary>
        /// The default is 0.0. Because the CLR property carries FontSizeConverter, XAML can also
        /// give this value as a named font size.
        /// </summary>
        public static readonly BindableProperty AffixFontSizeProperty = builder.Create(t => t.AffixFontSize).WithDefaultValue(0.0).AsProperty();
        public static readonly BindableProperty AffixFontFamilyProperty = builder.Create(t => t.AffixFontFamily).WithDefaultValue(null as string).AsProperty();

        [TypeConverter(typeof(FontSizeConverter))]
        public double AffixFontSize { get { return (double)GetValue(AffixFontSizeProperty); } set { SetValue(AffixFontSizeProperty, value); } }
        public string AffixFontFamily { get { return (string)GetValue(AffixFontFamilyProperty); } set { SetValue(AffixFontFamilyProperty, value); } }

        /// <summary>
        /// Both affix colors default to Transparent.
        /// </summary>
        public static readonly BindableProperty AffixColorProperty = builder.Create(t => t.AffixColor).WithDefaultValue(DXColor.Transparent).AsProperty();
        public static readonly BindableProperty DisabledAffixColorProperty = builder.Create(t => t.DisabledAffixColor).WithDefaultValue(DXColor.Transparent).AsProperty();
        
        public Color AffixColor { get { return (Color)GetValue(AffixColorProperty); } set { SetValue(AffixColorProperty, value); } }
        public Color DisabledAffixColor { get { return (Color)GetValue(DisabledAffixColorProperty); } set { SetValue(DisabledAffixColorProperty, value); } }
        public double AffixIndent { get { return (double)GetValue(AffixIndentProperty); } set { SetValue(AffixIndentProperty, value); } }
        public FontAttributes AffixFontAttributes { get { return (FontAttributes)GetValue(AffixFontAttributesProperty); } set { SetValue(AffixFontAttributesProperty, value); } }



        /// <summary>
        /// The cast holds because CreateActualAppearance below creates an
        /// AutoCompleteEditActualAppearance.
        /// </summary>
        public new AutoCompleteEditActualAppearance ActualAppearance { get { return (AutoCompleteEditActualAppearance)base.ActualAppearance; } }

        /// <summary>
        /// Fixed to Single, so at most one item is chosen at a time; the handler below reads only
        /// AddedItems[0].
        /// </summary>
        protected override SelectionMode SelectionMode { get { return SelectionMode.Single; } }

        /// <summary>
        /// Raised before RaiseSelectionChanged, so internal listeners see the new SelectedItem
        /// before public handlers and commands do.
        /// </summary>
        internal event EventHandler<EventArgs> SelectedItemChanged;

        /// <summary>
        /// The Return key defaults to Search. The value is applied through SetValueFromRenderer
        /// rather than a normal SetValue.
        /// </summary>
        public AutoCompleteEdit() {
            MauiReflection.Element.SetValueFromRenderer(this, EditBase.ReturnTypeProperty, ReturnType.Search);
        }

        /// <summary>
        /// The provider and the icon are given the new context after the base class updates. This
        /// covers context changes made after the provider is assigned; OnItemsSourceProviderChanged
        /// covers the reverse order.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            SetInheritedContext(ItemsSourceProvider);
            SetInheritedContext(SubmitIcon);
        }
        /// <summary>
        /// Selection events with no added items, such as a cleared selection, are ignored. If
        /// clearing CollectionView.SelectedItem below fires this handler again, the check ends that
        /// call early.
        /// </summary>
        protected override void OnCollectionViewSelectionChanged(object sender, CollectionViewSelectionChangedEventArgs e) {
            if(e.AddedItems.Count <= 0)
                return;
            // Only the first added item is kept, which matches single selection mode.
            MauiReflection.Element.SetValueFromRenderer(this, SelectedItemProperty, e.AddedItems[0]);
            // Clearing the list's own selection leaves SelectedItem as the only record of the
            // choice; SetCollectionViewSelection copies it back when needed.
            CollectionView.SelectedItem = null;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            RaiseSelectionChanged();
        }
        protected override AutoCompleteEditBaseActualAppearance CreateActualAppearance() {
            return new AutoCompleteEditActualAppearance(this);
        }
        protected override void CreateAndAssignDataProvider() {
            DataProvider = new AutocompleteEditDataProvider(this);
        }

        void IBindingContextParent.ChildChanged(BindableObject oldObj, BindableObject newObj) { }
        /// <summary>
        /// The property name is forwarded tagged as a Submit icon change.
        /// </summary>
        void OnSubmitIconPropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseIconPropertyChanged(IconType.Submit, e.PropertyName);
        }

        /// <summary>
        /// Does nothing until there is a list and a selected item. Otherwise it looks up the item's
        /// handle in the list and scrolls to that handle.
        /// </summary>
        internal override void EnsureSelectionVisible() {
            if(CollectionView == null || CollectionView.SelectedItem == null)
                return;
            int selectedItemHandle = CollectionView.FindItemHandle(CollectionView.SelectedItem);
            CollectionView.ScrollTo(selectedItemHandle);
        }
        /// <summary>
        /// Copies SelectedItem back into the list's selection, undoing the clear done in
        /// OnCollectionViewSelectionChanged.
        /// </summary>
        internal override void SetCollectionViewSelection() {
            CollectionView.SelectedItem = SelectedItem;
        }
        /// <summary>
        /// The selection-changed command receives the chosen item itself as its parameter.
        /// </summary>
        protected override object GetSelectionChangedCommandParameter() {
            return SelectedItem;
        }
    }
}
