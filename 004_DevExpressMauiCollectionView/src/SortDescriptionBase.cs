/*
 * A bindable description of one field to sort by, adapted to IDataGrid.IColumn so the data layer
 * can treat it like a column. FieldName and SortOrder are bindable properties. The column members
 * report fixed values: sort index 0, value sort mode, default filter mode, and a bound field with
 * no expression. Grouping is the exception and is switched on only when the instance is a
 * GroupDescription.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.CollectionView
{
	public abstract class SortDescriptionBase : BindableObject, IDataGrid.IColumn
	{
		public static readonly BindableProperty FieldNameProperty =
			BindingUtils.Instance.CreateBindableProperty<SortDescriptionBase, string>(t => t.FieldName, string.Empty);

		public static readonly BindableProperty SortOrderProperty =
			BindingUtils.Instance.CreateBindableProperty<SortDescriptionBase, DataSortOrder>(t => t.SortOrder, DataSortOrder.Ascending);

		Type fieldType;

		protected SortDescriptionBase()
		{
		}

		public string FieldName
		{
			get { return (string)GetValue(FieldNameProperty); }
			set { SetValue(FieldNameProperty, value); }
		}
		public DataSortOrder SortOrder
		{
			get { return (DataSortOrder)GetValue(SortOrderProperty); }
			set { SetValue(SortOrderProperty, value); }
		}

		protected internal Type FieldType
		{
			// SortMode is always Value here, so this returns the stored fieldType. The string
			// branch would apply only to display-text sorting.
			get { return SortMode == DataSortMode.DisplayText ? typeof(string) : fieldType; }
			set { fieldType = value; }
		}

		protected abstract DataSortOrder ActualSortOrder { get; }

		DataSortMode SortMode { get { return DataSortMode.Value; } }
		DataSortMode ActualSortMode { get { return SortMode; } }
		int IDataGrid.IColumn.SortIndex { get { return 0; } }
		DataSortMode IDataGrid.IColumn.SortMode { get { return ActualSortMode; } }

		/// <summary>
		/// A non-group description reports DataGroupInterval.Value, while a group description
		/// supplies its own computed interval.
		/// </summary>
		DataGroupInterval IDataGrid.IColumn.GroupInterval { get { return (this as GroupDescription)?.CalculateActualColumnGroupInterval() ?? DataGroupInterval.Value; } }
		bool IDataGrid.IColumn.IsGrouped { get { return this is GroupDescription; } }
		DataFilterMode IDataGrid.IColumn.FilterMode { get { return DataFilterMode.Default; } }

		bool IDataGrid.IColumn.IsUnbound { get { return false; } }
		UnboundDataType IDataGrid.IColumn.UnboundType { get { return UnboundDataType.Default; } }
		string IDataGrid.IColumn.UnboundExpression { get { return string.Empty; } }
	}
}
