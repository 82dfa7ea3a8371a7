/*
 * The instance is reused: Set stores new criteria and Clear resets FilterExpression to null, while
 * handlers can only read it.
 */
using System;
using DevExpress.Data.Filtering;
namespace DevExpress.Maui.Editors {
	public class FilterChangedEventArgs : EventArgs {
		public CriteriaOperator FilterExpression { get; private set; }
		internal void Set(CriteriaOperator filterExpression) {
			FilterExpression = filterExpression;
		}
		internal void Clear() {
			FilterExpression = null;
		}
	}
}
