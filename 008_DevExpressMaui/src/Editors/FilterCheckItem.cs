/*
 * Defines filter form items that change a single filter value when tapped. The shared base
 * subscribes its own handler to Tap in the constructor and passes a tap on to the abstract
 * OnTapped step only once a filter model exists. Each subclass supplies its own model, default
 * template, appearance object and rule for the next value. The check variant asks
 * CheckEditStateHelper for the next state and passes along AllowIndeterminateInput. The switch
 * variant negates a boolean.
 */
namespace DevExpress.Maui.Editors {
    using System.ComponentModel;
    using System.Linq.Expressions;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Core.Internal;
    using DevExpress.Maui.Editors.Internal;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    public abstract class FilterCheckItemBase : FilterFormItemBase {
        /// <summary>
        /// Gives the base class AllowTapProperty as the property that governs tapping; its default
        /// of true means the item responds to taps unless it is turned off.
        /// </summary>
        protected override BindableProperty AllowTapVirtualProperty => AllowTapProperty;

        protected FilterCheckItemBase() {
            // Subscribed in the constructor, so every derived item reacts to taps without further
            // wiring.
            Tap += OnTap;
        }

        internal override FilterFormItemContentTemplatedConnector CreateContentConnector() {
            // The callback puts the templated content into the layout's InlineContent slot, unlike
            // the checked-list connector, which uses Content.
            return new FilterFormItemContentTemplatedConnector(this, (owner, x) => {
                owner.FormItemLayout.InlineContent = x;
            });
        }
        void OnTap(object sender, HandledEventArgs e) {
            // Taps are ignored until a model has been created, because both OnTapped
            // implementations cast and dereference FilterModel without a null check.
            if (FilterModel == null) return;
            OnTapped();
        }

        internal abstract void OnTapped();
        /// <summary>
        /// Registered on FilterFormItemBase with a default of true and one-way binding by default.
        /// </summary>
        public static readonly BindableProperty AllowTapProperty =
            BindingUtils.Instance.CreateBindableProperty<FilterFormItemBase, bool>(
            o => o.AllowTap, true, BindingMode.OneWay);
    }

    public class FilterCheckItem : FilterCheckItemBase {
        static readonly BindableRegistrar<FilterCheckItem> builder = BindableRegistrar.New<FilterCheckItem>();
        public static readonly BindableProperty CheckedColorProperty = builder.Create(x => x.EditorCheckedColor).AsProperty();
        /// <summary>
        /// Defaults to true; OnTapped passes it to CheckEditStateHelper on every tap, so it shapes
        /// which states the tap cycle can reach.
        /// </summary>
        public static readonly BindableProperty AllowIndeterminateInputProperty = builder.Create(x => x.AllowIndeterminateInput).WithDefaultValue(true).AsProperty();

        internal static void Init() { }

        /// <summary>
        /// Narrows the base model to the type that CreateFilterModel returns; the cast throws if a
        /// model of another type has been assigned.
        /// </summary>
        public FilterCheckItemModel FilterModel => (FilterCheckItemModel)base.FilterModel;
        public Color EditorCheckedColor {
            get => (Color)GetValue(CheckedColorProperty);
            set => SetValue(CheckedColorProperty, value);
        }
        public bool AllowIndeterminateInput {
            get => (bool)GetValue(AllowIndeterminateInputProperty);
            set => SetValue(AllowIndeterminateInputProperty, value);
        }
        public FilterCheckItemActualAppearance ActualAppearance => (FilterCheckItemActualAppearance)base.ActualAppearance;

        internal override DataTemplate DefaultFilterModelTemplate => FilterModelTemplateResourceHelper.GetTemplate("FilterCheckItemModelTemplate");

        internal override FilterModelBase CreateFilterModel(FilterModelClient client) {
            return new FilterCheckItemModel(client, this);
        }

        internal override void OnTapped() {
            // Replaces the value with the next one in the check cycle, computed from the current
            // value and the indeterminate setting.
            FilterModel.Value = CheckEditStateHelper.GetNextValue(FilterModel.Value, AllowIndeterminateInput);
        }

        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FilterCheckItemActualAppearance(this);
        }
    }

    public class FilterSwitchItem : FilterCheckItemBase {
        static readonly BindableRegistrar<FilterSwitchItem> builder = BindableRegistrar.New<FilterSwitchItem>();
        public static readonly BindableProperty ThumbColorProperty = builder.Create(o => o.ThumbColor).AsProperty();

        internal static void Init() { }

        public FilterSwitchItemModel FilterModel => (FilterSwitchItemModel)base.FilterModel;
        public FilterSwitchItemActualAppearance ActualAppearance => (FilterSwitchItemActualAppearance)base.ActualAppearance;

        public Color ThumbColor {
            get => (Color)GetValue(ThumbColorProperty);
            set => SetValue(ThumbColorProperty, value);
        }

        internal override DataTemplate DefaultFilterModelTemplate => FilterModelTemplateResourceHelper.GetTemplate("FilterSwitchModelTemplate");

        internal override FilterModelBase CreateFilterModel(FilterModelClient client) {
            return new FilterSwitchItemModel(client, this);
        }
        internal override void OnTapped() {
            // Flips the value on each tap: true becomes false and false becomes true, with no
            // third state.
            FilterModel.Value = !FilterModel.Value;
        }

        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FilterSwitchItemActualAppearance(this);
        }
    }
}
