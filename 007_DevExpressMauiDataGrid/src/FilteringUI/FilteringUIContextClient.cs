using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.DataGrid.FilteringUI {
    /// <summary>
    /// The grid as a filtering context sees it: its filter expression to read and write, the
    /// filtering column of a field, a field's values in the rows that fit a filter, and the grid's
    /// dispatcher for updates.
    /// </summary>
    class FilteringUIContextClient : IFilteringUIContextClient {
        readonly Func<CriteriaOperator> getFilterExpression;
        readonly Action<CriteriaOperator> setFilterExpression;
        readonly Func<string, FilteringColumn> createColumn;
        readonly Func<string, CriteriaOperator, IList<object>> getValues;
        readonly Action<Action> dispatch;

        public FilteringUIContextClient(Func<CriteriaOperator> getFilterExpression, Action<CriteriaOperator> setFilterExpression,
            Func<string, FilteringColumn> createColumn, Func<string, CriteriaOperator, IList<object>> getValues, Action<Action> dispatch) {
            this.getFilterExpression = getFilterExpression;
            this.setFilterExpression = setFilterExpression;
            this.createColumn = createColumn;
            this.getValues = getValues;
            this.dispatch = dispatch;
        }
        public CriteriaOperator FilterExpression {
            get => getFilterExpression();
            set => setFilterExpression(value);
        }
        public FilteringColumn CreateColumn(string fieldName) => createColumn(fieldName);
        public IList<object> GetValues(string fieldName, CriteriaOperator filter) => getValues(fieldName, filter);
        public string GetDisplayText(string fieldName, object value) => CreateColumn(fieldName).GetDisplayText(value);
        public void Dispatch(Action action) => dispatch(action);
    }

    /// <summary>
    /// A field as the filtering UI shows it: the caption of the grid's column of that field and its
    /// values' texts. The column is looked up on each use, so a column added later is found.
    /// </summary>
    class FilteringColumn {
        readonly Func<GridColumn> getColumn;
        readonly Func<object, string> getDisplayText;

        public FilteringColumn(string fieldName, Func<GridColumn> getColumn, Func<object, string> getDisplayText) {
            FieldName = fieldName;
            this.getColumn = getColumn;
            this.getDisplayText = getDisplayText;
        }
        public string FieldName { get; }
        public string Caption => getColumn()?.ActualCaption ?? FieldName;
        public string GetDisplayText(object value) => getDisplayText(value);
    }
}
