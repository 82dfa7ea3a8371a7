using System;
using System.Text;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core.Internal;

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
    public partial interface IFilteringUIFormOwner { }

    /// <summary>The data control a filtering context filters.</summary>
    public partial interface IFilteringUIContextClient {
        CriteriaOperator FilterExpression { get; }
    }
}

namespace DevExpress.Maui.Core {
    public partial class FilteringUIFormViewModel {
        /// <summary>The container (popup, sheet or page) the form is shown in.</summary>
        public object Form { get; set; }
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
    }
}
