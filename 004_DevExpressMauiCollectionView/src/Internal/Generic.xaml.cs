/*
 * Resource dictionary of shared collection view metrics. Fixed sizes, and paddings chosen by
 * device idiom and platform, are added in code before the XAML content loads.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace DevExpress.Maui.CollectionView.Internal {
    public partial class Generic : ResourceDictionary {
        public Generic() {
            // The code-defined keys exist before InitializeComponent parses the XAML, which can
            // then refer to them.
            AddResources();
            InitializeComponent();
        }

        void AddResources() {
            Add("DXCollectionView_Item_BorderThickness", 1d);
            Add("DXCollectionView_Item_FontSize", 14d);
            Add("DXCollectionView_GroupItem_BorderThickness", 1d);
            Add("DXCollectionView_SwipeItem_Size", 100d);

            // Phones get tighter paddings than other idioms; for example, item padding is 19,20 on
            // a phone and 21,24 elsewhere.
            if(DeviceInfo.Idiom == DeviceIdiom.Phone) {
                Add("DXCollectionView_Item_ContentPadding", new Thickness(19, 20, 19, 20));
                Add("DXCollectionView_GroupItem_ContentPadding", new Thickness(14, 20, 14, 20));
                // Only the top caption margin differs by platform, 3 on Android and 4.5 on others.
                Add("DXCollectionView_GroupItem_CaptionMargin", DeviceInfo.Platform == DevicePlatform.Android ? new Thickness(0, 3, 0, 0) : new Thickness(0, 4.5, 0, 0));
            } else {
                Add("DXCollectionView_Item_ContentPadding", new Thickness(21, 24, 21, 24));
                Add("DXCollectionView_GroupItem_ContentPadding", new Thickness(16, 23, 16, 23));
                Add("DXCollectionView_GroupItem_CaptionMargin", DeviceInfo.Platform == DevicePlatform.Android ? new Thickness(0, 0.5, 0, 0) : new Thickness(0, 2.5, 0, 0));
            }
        }
    }
}
