using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    public static class MasterDetailHelper {
        /// <summary>
        /// The field's display name when it has one, else its name split into words:
        /// CurrentQuantity gives "Current Quantity".
        /// </summary>
        public static string GetCaption(DataColumnInfo column) {
            if(column.Caption != column.Name)
                return column.Caption;
            var caption = new StringBuilder();
            string name = column.Name;
            for(int i = 0; i < name.Length; i++) {
                if(i > 0 && char.IsUpper(name[i]) && (char.IsLower(name[i - 1]) || i + 1 < name.Length && char.IsLower(name[i + 1])))
                    caption.Append(' ');
                caption.Append(name[i]);
            }
            return caption.ToString();
        }
    }

    /// <summary>A data control that can show a filtering form for its data.</summary>
    public partial interface IFilteringUIFormOwner {
        /// <summary>The control whose data the form filters.</summary>
        BindableObject DataControl { get; }
        object BindingContext { get; }
        FilteringUIContext FilteringContext { get; }
        DataTemplate FilteringUITemplate { get; }
        PickerShowMode PickerShowMode { get; }
        INavigation Navigation { get; }
        IPickerContainerActualAppearance ActualAppearance { get; }
        /// <summary>Raises the control's FilteringUIFormShowing: false when a handler cancels the form.</summary>
        bool RaiseFilteringUIFormShowing(FilteringUIFormViewModel viewModel);
    }

    /// <summary>
    /// The content of an open picker as its container sees it: attached while the picker is open, its clear command
    /// and the close command the container hands it.
    /// </summary>
    public interface IPickerContentViewModel {
        ICommand ClearSelectionCommand { get; }
        ICommand CloseCommand { get; set; }
        void Attach();
        void Detach();
    }

    /// <summary>Shows and closes the filtering form of a data control.</summary>
    public interface IFilteringUIContentContainerController {
        bool IsOpened { get; }
        void Show();
        bool Close(bool onLostFocus);
    }

    /// <summary>
    /// The data control a filtering context filters: its filter to read and set, the values that a field takes in its
    /// rows and their texts as the control shows them.
    /// </summary>
    public partial interface IFilteringUIContextClient {
        CriteriaOperator FilterExpression { get; set; }
        /// <summary>The field's value in each row of the data that fits the filter (every row when it is null).</summary>
        IList<object> GetValues(string fieldName, CriteriaOperator filter);
        string GetDisplayText(string fieldName, object value);
    }
}

namespace DevExpress.Maui.Core {
    public partial class FilteringUIFormViewModel : IPickerContentViewModel {
        public FilteringUIFormViewModel(object dataControl, FilteringUIContext filteringContext, object context) {
            DataControl = dataControl;
            FilteringContext = filteringContext;
            Context = context;
            ResetCommand = new Command(() => FilteringContext.ApplyFilter(null));
        }
        /// <summary>The container (popup, sheet or page) the form is shown in.</summary>
        public object Form { get; set; }
        public object DataControl { get; }
        /// <summary>The context the form's filter items filter through (their Context follows it as their binding context).</summary>
        public FilteringUIContext FilteringContext { get; }
        public object Context { get; }
        /// <summary>Drops the control's filter.</summary>
        public ICommand ResetCommand { get; }
        /// <summary>Closes the form; the container hands it over.</summary>
        public ICommand CloseCommand { get; set; }
        ICommand IPickerContentViewModel.ClearSelectionCommand => ResetCommand;
        void IPickerContentViewModel.Attach() { }
        void IPickerContentViewModel.Detach() { }
    }


    /// <summary>
    /// Links filter items to a data control: the control calls SetFilter as it applies a filter and
    /// NotifyFilterChanged when the data is filtered, and the items follow FilterChanged.
    /// </summary>
    public partial class FilteringUIContext {
        readonly IFilteringUIContextClient client;

        public FilteringUIContext(IFilteringUIContextClient client) {
            this.client = client;
        }
        /// <summary>The filter the control applied last.</summary>
        public CriteriaOperator FilterExpression { get; private set; }
        public event EventHandler FilterChanged;

        public void SetFilter() {
            FilterExpression = client.FilterExpression;
        }
        public void NotifyFilterChanged() {
            FilterChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>Gives the control a new filter; its rows follow and it tells FilterChanged.</summary>
        internal void ApplyFilter(CriteriaOperator filter) {
            client.FilterExpression = filter;
        }
        internal IList<object> GetValues(string fieldName, CriteriaOperator filter) => client.GetValues(fieldName, filter);
        internal string GetDisplayText(string fieldName, object value) => client.GetDisplayText(fieldName, value);
    }
}
