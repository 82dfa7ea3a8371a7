using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>A filter item as its controller sees it: it makes the model for its field and is told which model it shows.</summary>
    public interface IFilterItemOwner {
        FilterModelBase CreateFilterModel(FilterModelClient client);
        void OnFilterModelSet(FilterModelBase model);
    }

    /// <summary>
    /// Gives a filter item a model once it has both a filtering context and a field name, and a new one when either
    /// changes; the old model stops following the context.
    /// </summary>
    public class FilterItemController {
        readonly IFilterItemOwner owner;
        FilteringUIContext context;
        string fieldName;
        FilterModelBase model;

        public FilterItemController(IFilterItemOwner owner) {
            this.owner = owner;
        }
        public FilteringUIContext Context {
            get => context;
            set {
                context = value;
                UpdateModel();
            }
        }
        public string FieldName {
            get => fieldName;
            set {
                fieldName = value;
                UpdateModel();
            }
        }
        void UpdateModel() {
            model?.Client.Detach();
            model = context == null || string.IsNullOrEmpty(fieldName) ? null : owner.CreateFilterModel(new FilterModelClient(context, fieldName));
            owner.OnFilterModelSet(model);
            model?.Update();
        }
    }

    /// <summary>
    /// What a filter model reads and changes of its data control through the filtering context: the part of the
    /// control's filter that is on the model's field, the values of the field in the rows that the rest of the filter
    /// lets through, and the control's filter with a new part on the field.
    /// </summary>
    public class FilterModelClient {
        public FilterModelClient(FilteringUIContext context, string fieldName) {
            Context = context;
            FieldName = fieldName;
            Context.FilterChanged += OnContextFilterChanged;
        }
        public FilteringUIContext Context { get; }
        public string FieldName { get; }
        /// <summary>The control's filter changed (its rows changed with it).</summary>
        public event EventHandler FilterChanged;
        /// <summary>The operands of the control's filter (joined with And) that are on this field alone.</summary>
        public CriteriaOperator Filter => CriteriaOperator.And(Operands().Where(IsOnField));
        /// <summary>The field's value in every row that the rest of the filter lets through, or in every row of the data.</summary>
        public IList<object> GetValues(bool allRows)
            => Context.GetValues(FieldName, allRows ? null : CriteriaOperator.And(Operands().Where(o => !IsOnField(o))));
        public string GetDisplayText(object value) => Context.GetDisplayText(FieldName, value);
        /// <summary>Replaces the field's part of the control's filter; null drops it.</summary>
        public void ApplyFilter(CriteriaOperator filter)
            => Context.ApplyFilter(CriteriaOperator.And(Operands().Where(o => !IsOnField(o)).Append(filter)));
        public void Detach() {
            Context.FilterChanged -= OnContextFilterChanged;
        }

        IEnumerable<CriteriaOperator> Operands() => Context.FilterExpression switch {
            null => Enumerable.Empty<CriteriaOperator>(),
            GroupOperator { OperatorType: GroupOperatorType.And } group => group.Operands,
            var filter => new[] { filter },
        };
        bool IsOnField(CriteriaOperator operand) {
            var names = PropertyNames(operand).ToList();
            return names.Count > 0 && names.All(n => n == FieldName);
        }
        static IEnumerable<string> PropertyNames(CriteriaOperator operand) => operand switch {
            OperandProperty property => new[] { property.PropertyName },
            BinaryOperator binary => PropertyNames(binary.LeftOperand).Concat(PropertyNames(binary.RightOperand)),
            GroupOperator group => group.Operands.SelectMany(PropertyNames),
            UnaryOperator unary => PropertyNames(unary.Operand),
            FunctionOperator function => function.Operands.SelectMany(PropertyNames),
            _ => Enumerable.Empty<string>(),
        };
        void OnContextFilterChanged(object sender, EventArgs e) => FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    public static class FilterItemContextHelper {
        /// <summary>
        /// A filter item that is not given a context takes the one its binding context holds: a filtering form's view
        /// model, or the context itself.
        /// </summary>
        public static void UpdateContextByParentBindingContext(BindableObject item, BindableProperty contextProperty) {
            if(item.IsSet(contextProperty))
                return;
            var context = item.BindingContext switch {
                FilteringUIContext filteringContext => filteringContext,
                FilteringUIFormViewModel viewModel => viewModel.FilteringContext,
                _ => null,
            };
            if(context != null)
                item.SetValue(contextProperty, context);
        }
    }
}
