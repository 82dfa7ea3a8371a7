/*
 * Shows the goods list from Settings.allInfo.GoodsItems for the user to pick one. Tapping a swipe
 * item picks that good. If barcodeNew is set, the user must first confirm, and then a barcode
 * record linking that text to the good is stored through App.database. The chosen good is kept in
 * the good field and the page pops itself. Disappearing raises PageClosed, so the caller can then
 * read good.
 */
using Microsoft.Maui.Controls;
using ZenviRio.ItemsData;
using System;
using System.Linq;

namespace ZenviRio.Views
{
    public partial class SelectGood : ContentPage
    {
        public event EventHandler PageClosed;

        /// <summary>
        /// Set only when an item is picked, so it stays null after Cancel.
        /// </summary>
        public GoodsItems good;

        /// <summary>
        /// Empty or whitespace means the good is picked without adding a barcode.
        /// </summary>
        public string barcodeNew = string.Empty;

        public SelectGood()
        {
            InitializeComponent();

            this.BindingContext = Settings.allInfo.GoodsItems;
            this.Disappearing += SelectGoodPage_Disappearing;
        }

        private void SelectGoodPage_Disappearing(object? sender, System.EventArgs e)
        {
            PageClosed?.Invoke(this, System.EventArgs.Empty);
        }

        private void InsertBarcodes(GoodsItems good)
        {
            if (!string.IsNullOrWhiteSpace(barcodeNew))
            {
                var newBarcode = new BarcodesItems();
                newBarcode.Barcode = barcodeNew;
                newBarcode.GoodID = good.ID;
                newBarcode.isNewBarcode = true;

                // The new ID is one above the highest ID in BarcodesDict, so IDs 3 and 7 give 8,
                // while a null or empty dictionary gives 1.
                long id = 0;
                if (Settings.allInfo.BarcodesDict != null && Settings.allInfo.BarcodesDict.Any())
                {
                    id = Settings.allInfo.BarcodesDict.Max(x => x.ID);
                }
                
                id++;
                long parsedValue;
                _ = long.TryParse($"999999{id}", out parsedValue);
                if (parsedValue == 0)
                {
                    parsedValue = id;
                }
                newBarcode.ID = id;

                App.database.InsertBarcodes(newBarcode);
            }

            this.good = good;
            Navigation.PopAsync();
        }

        private void Cancel(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void SwipeItem_Tap(object sender, DevExpress.Maui.DataGrid.SwipeItemTapEventArgs e)
        {
            var create = true;
            var good = e.Item as GoodsItems;

            // Confirmation is asked only when a barcode would be attached; otherwise create stays
            // true.
            if(!string.IsNullOrWhiteSpace(this.barcodeNew))
            {
                create = await Application.Current.MainPage.DisplayAlert("Внимание", $"Вы точно хотите добавить штрихкод {barcodeNew} к товару {good.DisplayName}?", "Да", "Нет");
            }

            if(create)
            {
                InsertBarcodes(good);
            }
        }
    }
}
