/*
 * Display model for a group header that takes its caption text and item handle from a GroupInfo
 * and adds a caption margin styled only for group rows.
 */
using Microsoft.Maui;
namespace DevExpress.Maui.CollectionView.Internal {
    public class GroupItemViewInfo : ElementViewInfo {
        readonly GroupInfo groupInfo;
        Thickness captionMargin;
        public GroupItemViewInfo(GroupInfo groupInfo) : base(groupInfo.HeaderText, groupInfo.ItemHandle) {
            this.groupInfo = groupInfo;
        }
        internal object Value { get { return this.groupInfo.Value; } }
        /// <summary>
        /// Reads and writes straight through to the GroupInfo without raising PropertyChanged from
        /// this object.
        /// </summary>
        public bool IsCollapsed {
            get { return this.groupInfo.IsCollapsed; }
            set { this.groupInfo.IsCollapsed = value; }
        }
        public Thickness CaptionMargin {
            get { return this.captionMargin; }
            set { SetProperty(ref captionMargin, value); }
        }
        /// <summary>
        /// The base sets the shared visuals first; the caption margin changes only for the Group
        /// type.
        /// </summary>
        internal override void UpdateAppearance(DXCollectionViewActualAppearance appearance, ItemViewType itemViewType) {
            base.UpdateAppearance(appearance, itemViewType);
            switch(itemViewType) {
                case ItemViewType.Group:
                this.CaptionMargin = appearance.GroupItemCaptionMargin;
                break;
            }
        }
    }
}
