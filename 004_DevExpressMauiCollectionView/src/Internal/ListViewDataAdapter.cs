/*
 * Adapts a grid data provider to list terms: visible indexes map to row handles, and negative
 * handles other than int.MinValue mark group rows. GetInfo builds the object each visible row is
 * bound to: the raw item when ItemTemplate is set, otherwise an ItemViewInfo with display text;
 * group rows get a GroupInfo, wrapped in GroupItemViewInfo unless GroupHeaderTemplate is set.
 * CanDragItem and CanDropItem gate drag and drop, and MoveItem hands MoveRow the sort and group
 * field values of the target row when sorted items may be dropped.
 */
using System;
using System.Collections.Generic;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.CollectionView.Internal {
	public class ListViewDataAdapter : IListViewDataAdapter {
		readonly IDataGridDataProvider data;
		readonly DXCollectionView collectionView;
		public ListViewDataAdapter(IDataGridDataProvider data, DXCollectionView collectionView) {
			this.data = data;
			this.collectionView = collectionView;
		}
		public int ItemCount { get { return data.VisibleRowCount; } }
		public object GetItemByVisibleIndex(int visibleIndex) {
			int rowHandle = data.GetRowHandleByVisibleIndex(visibleIndex);
			return data.GetRow(rowHandle);
		}
		public bool FindItemHandle(object item, out int rowHandle) {
			rowHandle = data.FindRow(item);
			// int.MinValue is the not-found handle.
			return rowHandle != int.MinValue;
		}
		public int GetSourceItemIndex(int itemHandle) {
			return data.GetSourceRowIndex(itemHandle);
		}
		public int GetItemHandle(int sourceItemIndex) {
			return data.GetRowHandle(sourceItemIndex);
		}
		public int FindItemHandle(Predicate<object> predicate) {
			return data.FindRow(predicate);
		}
		public int GetVisibleIndexByRowHandle(int rowHandle) {
			return data.GetVisibleIndexByRowHandle(rowHandle);
		}
		public int GetRowHandleByVisibleIndex(int visibleIndex) {
			return data.GetRowHandleByVisibleIndex(visibleIndex);
		}
		public object GetFieldValue(int itemHandle, string fieldName) {
			return data.GetCellValue(itemHandle, fieldName);
		}
		public void SetFieldValue(int itemHandle, string fieldName, object value) {
			data.SetCellValue(itemHandle, fieldName, value);
		}
		public DataItemType GetItemType(int index) {
			int rowHandle = GetRowHandleByVisibleIndex(index);
			if(IsGroupItem(rowHandle))
				return DataItemType.GroupItem;
			return DataItemType.DataItem;
		}
		public object GetInfo(int visibleIndex) {
			int rowHandle = GetRowHandleByVisibleIndex(visibleIndex);
			object item = GetItemByVisibleIndex(visibleIndex);
			switch(GetItemType(visibleIndex)) {
				case DataItemType.DataItem:
					if(collectionView.ItemTemplate != null) {
						return item;
					} else {
						// Without DisplayMember the text is item.ToString(), or null for a null
						// item.
						if(string.IsNullOrEmpty(collectionView.DisplayMember)) {
							return new ItemViewInfo(item, item != null ? item.ToString() : null, rowHandle);
						}
						object fieldValue = GetFieldValue(rowHandle, collectionView.DisplayMember);
						string displayText = collectionView.GetDisplayText(fieldValue, rowHandle, collectionView.DisplayMember);
						return new ItemViewInfo(item, displayText, rowHandle);
					}
				case DataItemType.GroupItem:
					object keyValue;
					// Without a DisplayFormat the caption fills the default group caption format
					// with the split field name and the group text; otherwise DisplayFormat is
					// applied to the group key.
					var text = collectionView.GetGroupDisplayText(rowHandle, out keyValue);
					var format = collectionView.GroupDescription.DisplayFormat;
					var titleText = SplitStringHelper.SplitPascalCaseString(collectionView.GroupDescription.FieldName);
					var captionText = "";
					if(String.IsNullOrEmpty(format)) {
						captionText = String.Format(ListViewDisplayFormatProvider.Instance.GroupCaptionDisplayFormat, titleText, text);
					} else {
						captionText = ListViewDisplayFormatProvider.Instance.GetDisplayText(format, keyValue);
					}
					var isCollapsed = data.IsGroupCollapsed(rowHandle);
					var info = new GroupInfo(collectionView, rowHandle, titleText, keyValue, text, captionText, isCollapsed, ((IDataGrid.IColumn)collectionView.GroupDescription).GroupInterval);
					if(collectionView.GroupHeaderTemplate != null) {
						return info;
					} else {
						return new GroupItemViewInfo(info);
					}
				default:
					return null;
			}
		}
		public void MoveItem(int sourceVisibleIndex, int targetVisibleIndex) {
			if(sourceVisibleIndex == targetVisibleIndex) return;
			int sourceItemHandle = GetRowHandleByVisibleIndex(sourceVisibleIndex);
			int targetItemHandle = GetRowHandleByVisibleIndex(targetVisibleIndex);
			MoveItemByItemHandles(sourceItemHandle, targetItemHandle);
		}
		/// <summary>
		/// Sort and group values come from the row chosen by GetTargetValuesItemHandle, and only
		/// when AllowDragDropSortedItems is set; otherwise null is passed.
		/// </summary>
		public void MoveItemByItemHandles(int sourceItemHandle, int targetItemHandle) {
			var targetValuesItemHandle = GetTargetValuesItemHandle(sourceItemHandle, targetItemHandle);
			Dictionary<string, object> sortFieldValues = collectionView.AllowDragDropSortedItems ? GetSortFieldValues(targetValuesItemHandle) : null;
			data.MoveRow(sourceItemHandle, targetItemHandle, sortFieldValues);
		}
		/// <summary>
		/// Example: -1 is a group row, 0 is a data row, int.MinValue is neither.
		/// </summary>
		public bool IsGroupItem(int rowHandle) {
			return rowHandle != int.MinValue && rowHandle < 0;
		}
		public bool CanDragItem(int visibleIndex) {
			var rowHandle = GetRowHandleByVisibleIndex(visibleIndex);
			return !IsGroupItem(rowHandle);
		}
		/// <summary>
		/// When sorted items may not be dragged and the data is sorted or grouped, the drop must
		/// land on an item with equal sort and group values; in grouped data, visible index 0 is
		/// always refused.
		/// </summary>
		public bool CanDropItem(int fromVisibleIndex, int visibleIndex) {
			if(!collectionView.AllowDragDropSortedItems)
				if(data.IsSorted || data.IsGrouped) {
					if(!HasItemsSameSortValues(fromVisibleIndex, visibleIndex))
						return false;
				}
			if(data.IsGrouped && visibleIndex == 0) {
				return false;
			}
			return true;
		}
		public int GetChildItemCount(int groupItemHandle) {
			return data.GetChildRowCount(groupItemHandle);
		}
		public int GetChildItemHandle(int groupItemHandle, int childIndex) {
			return data.GetChildRowHandle(groupItemHandle, childIndex);
		}
		/// <summary>
		/// Both dictionaries come from the same descriptions and so have the same keys; this runs
		/// only when data is sorted or grouped, so neither is null.
		/// </summary>
		bool HasItemsSameSortValues(int fromVisibleIndex, int visibleIndex) {
			Dictionary<string, object> fromItemSortValues = GetSortFieldValues(GetRowHandleByVisibleIndex(fromVisibleIndex));
			Dictionary<string, object> itemSortValues = GetSortFieldValues(GetRowHandleByVisibleIndex(visibleIndex));
			foreach(var key in fromItemSortValues.Keys) {
				if(!Object.Equals(fromItemSortValues[key], itemSortValues[key])) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Null when the data is neither sorted nor grouped; the group field is written last and
		/// overwrites a sort field with the same name.
		/// </summary>
		Dictionary<string, object> GetSortFieldValues(int rowHandle) {
			if(!data.IsSorted && !data.IsGrouped)
				return null;
			var dictionaryValue = new Dictionary<string, object>();
			foreach(SortDescription sortDescription in collectionView.SortDescriptions) {
				dictionaryValue[sortDescription.FieldName] = GetFieldValue(rowHandle, sortDescription.FieldName);
			}
			var groupDescription = collectionView.GroupDescription;
			if(groupDescription != null) {
				dictionaryValue[groupDescription.FieldName] = GetFieldValue(rowHandle, groupDescription.FieldName);
			}
			return dictionaryValue;
		}
		void SetSortFieldValues(Dictionary<string, object> sortFieldValues, IDataSourceRow itemData) {
			if(sortFieldValues == null)
				return;
			foreach(var key in sortFieldValues.Keys) {
				itemData.SetFieldValue(key, sortFieldValues[key]);
			}
		}
		/// <summary>
		/// A group target is replaced by its first child; if the source handle is at or past that
		/// child, one is subtracted. Example: first child 5, source 7 gives 4; source 2 gives 5.
		/// </summary>
		int GetTargetValuesItemHandle(int sourceRowHandle, int targetRowHandle) {
			if(!IsGroupItem(targetRowHandle))
				return targetRowHandle;
			var firstItem = GetChildItemHandle(targetRowHandle, 0);
			if(sourceRowHandle >= firstItem)
				firstItem -= 1;
			return firstItem;
		}
	}
}
