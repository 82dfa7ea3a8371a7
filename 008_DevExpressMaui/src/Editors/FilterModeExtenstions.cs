/*
 * Converts between DataFilterCondition and FilterMode in both directions.
 */
using System.ComponentModel;
using DevExpress.Data.Filtering;
using DevExpress.Maui.Core;
namespace DevExpress.Maui.Editors {
	[EditorBrowsable(EditorBrowsableState.Never)]
	static class FilterModeExtenstions {
		/// <summary>
		/// Any condition not listed (Default) throws NotImplementedException.
		/// </summary>
		public static FilterMode ToFilterMode(this DataFilterCondition x) {
			// Each listed case returns the FilterMode of the same name.
			switch(x) { 
				case DataFilterCondition.StartsWith:
					return FilterMode.StartsWith;
				case DataFilterCondition.Contains:
					return FilterMode.Contains;
				case DataFilterCondition.Equals:
					return FilterMode.Equals;
				}
			throw new System.NotImplementedException();
		}
		/// <summary>
		/// EndsWith maps to Contains, so converting EndsWith and back gives Contains rather than
		/// EndsWith; a value not listed throws NotImplementedException.
		/// </summary>
		public static DataFilterCondition ToFilterCondition(this FilterMode x) {
			switch(x) {
				case FilterMode.StartsWith:
					return DataFilterCondition.StartsWith;
				case FilterMode.EndsWith:
					return DataFilterCondition.Contains;
				case FilterMode.Contains:
					return DataFilterCondition.Contains;
				case FilterMode.Equals:
					return DataFilterCondition.Equals;
				}
			throw new System.NotImplementedException();
		}
	}
}
