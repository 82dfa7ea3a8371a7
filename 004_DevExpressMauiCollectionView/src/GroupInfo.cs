/*
 * Describes one group row of a DXCollectionView. Handle, caption, value and texts are fixed at
 * construction. IsCollapsed raises change notification, and its setter asks the owning view to
 * collapse or expand the group identified by ItemHandle. The obsolete Value is derived once from
 * the grouping interval.
 */
using System;
using System.ComponentModel;
using DevExpress.Maui.Core;
using DevExpress.Maui.CollectionView.Internal;

namespace DevExpress.Maui.CollectionView {
    public class GroupInfo : NotifyPropertyChangedObject {
        readonly DXCollectionView collectionView;
        bool isCollapsed;

        public int ItemHandle { get; }
        public string GroupCaption { get; }
        public object GroupValue { get; }
        public string GroupValueText { get; }
        public string HeaderText { get; }

        public bool IsCollapsed {
            get { return isCollapsed; }
            // The callback passed to SetProperty forwards the new state to the view. With a null
            // view only the flag and its notification change.
            set => SetProperty(ref isCollapsed, value, nameof(IsCollapsed), null, (oldV, newV) => {
                if(newV) collectionView?.CollapseGroup(ItemHandle, true);
                else collectionView?.ExpandGroup(ItemHandle, true);
            });
        }

        public GroupInfo(DXCollectionView collectionView, int itemHandle, string groupCaption, object groupValue, string groupValueText, string headerText, bool isCollapsed, DataGroupInterval groupInterval) {
            this.collectionView = collectionView;

            ItemHandle = itemHandle;
            GroupCaption = groupCaption;
            GroupValue = groupValue;
            GroupValueText = groupValueText;
            HeaderText = headerText;
            // Assigning the field instead of IsCollapsed keeps construction from calling
            // CollapseGroup or ExpandGroup.
            this.isCollapsed = isCollapsed;
            SetValue(groupInterval);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use GroupValue or GroupValueText instead.")]
        public object Value { get; private set; }

        /// <summary>
        /// None leaves Value null. Date drops the time part of a DateTime, so a 14:30 value becomes
        /// the same day at 00:00; a non-DateTime value is kept as is. Value copies GroupValue, and
        /// every other interval uses GroupValueText.
        /// </summary>
        void SetValue(DataGroupInterval groupInterval) {
            switch(groupInterval) {
                case DataGroupInterval.None: return;
                case DataGroupInterval.Date: Value = GroupValue is System.DateTime ? ((System.DateTime)GroupValue).Date : GroupValue; return;
                case DataGroupInterval.Value: Value = GroupValue; return;
                default: Value = GroupValueText; return;
            }
        }
    }
}
