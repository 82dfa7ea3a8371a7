/*
 * Scans barcodes with the ZXing camera view and hands the first value read to the page beneath
 * this one. The constructor turns detection on. Each detection event is marshalled to the
 * dispatcher, switches detection off and stores the value in BarcodeText, then calls GoPop. GoPop
 * closes this modal page and passes the value to whichever known page sits on top of the main
 * navigation stack. Showing the page also registers an Android Entry customization that clears an
 * EditText's input type after an editor action.
 */
using Color = Microsoft.Maui.Graphics.Color;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using ZenviRio.ItemsData;
using ZXing.Net.Maui;
using Android.Text;
using Android.Views.InputMethods;
using Android.Widget;
using Double = System.Double;

namespace ZenviRio.Views;

public partial class CameraPage : ContentPage
{
    /// <summary>
    /// Last scanned value. It is cleared at the start of each handled detection, and GoPop's
    /// lambdas read it.
    /// </summary>
    public string BarcodeText { get; set; } = string.Empty;
    public CameraPage()
    {
        InitializeComponent();
        
        // Failures are swallowed, so the page still opens; if setting Options throws, IsDetecting
        // is never set and nothing is scanned.
        try
        {
            barcodeView.Options = new BarcodeReaderOptions
            {
                Formats = BarcodeFormats.All,
                AutoRotate = true,
                Multiple = true
            };

            barcodeView.IsDetecting = true;
        }
        catch (Exception e)
        {
        }
    }

    private async void TorchButton_Clicked(object sender, EventArgs e)
    {
        try
        {
            barcodeView.IsTorchOn = !barcodeView.IsTorchOn;
        }
        catch (Exception exception)
        {
        }
    }

    protected async void BarcodesDetected(object sender, BarcodeDetectionEventArgs e)
    {
        // Marshalled to the dispatcher so that the label, the reader view and navigation are
        // touched from one place.
        await this.Dispatcher.DispatchAsync(async () =>
        {
            // Events queued before detection was switched off return here, so only the first
            // handled barcode reaches GoPop.
            if (!barcodeView.IsDetecting)
                return;
            BarcodeText = string.Empty;
            // With Multiple enabled, several results can arrive, but only the first is used. A
            // null or empty Results leaves detection on.
            var barcode = e.Results?.FirstOrDefault();
            if (barcode is not null)
            {
                lbl.Text = barcode.Value;
                barcodeView.IsDetecting = false;
                BarcodeText = barcode.Value;

                // GoPop is async void and is not awaited, so this lambda finishes before the page
                // is popped.
                GoPop();
                
                barcodeView.IsDetecting = false;
            }
        });
        
    }

    private async void GoPop()
    {
        RevisionPage revisionPage;
        // Only a NavigationPage main page is handled. Any other main page leaves this camera page
        // open with detection off.
        switch (Application.Current?.MainPage)
        {
            case NavigationPage nav:
            {
                var allpages = nav.Navigation.NavigationStack;
                int count = nav.Navigation.NavigationStack.Count;
                // The top of the regular stack is the page that opened this one, since this page
                // is closed with PopModalAsync.
                Page curpage = allpages[count - 1];
                if (curpage is RevisionPage)
                {
                    revisionPage = curpage as RevisionPage;
                    await this.Dispatcher.DispatchAsync(async () =>
                    {
                        int AttributeID;
                        // The looked-up item and the AttributeID it sets are passed unchanged to
                        // SelectGood.
                        GoodsItems good = Settings.allInfo.GoodsItem(BarcodeText, out AttributeID, Settings.CurrentObject.ID, false);
                        // Popping first means SelectGood runs once this page is gone, and the page
                        // it updates is again in view.
                        await Navigation.PopModalAsync();
                        await revisionPage.SelectGood(good, AttributeID, BarcodeText);
                    });
                }
                else
                {
                    curpage = allpages[count - 1];
                    if (curpage is GoodSearchPage)
                    {
                        GoodSearchPage searchPage = curpage as GoodSearchPage;
                        await this.Dispatcher.DispatchAsync(async () =>
                        {
                            int AttributeID;
                            GoodsItems good = Settings.allInfo.GoodsItem(BarcodeText, out AttributeID, Settings.CurrentObject.ID, false);
                            await Navigation.PopModalAsync();
                            await searchPage.SelectGood(good, AttributeID, BarcodeText);
                        });
                    }
                    else
                    {
                        curpage = allpages[count - 1];
                        if (curpage is BarcodeCollectionPage)
                        {
                            BarcodeCollectionPage collectPage = curpage as BarcodeCollectionPage;
                            await this.Dispatcher.DispatchAsync(async () =>
                            {
                                // The collection page takes the raw text, with no goods lookup.
                                await Navigation.PopModalAsync();
                                await collectPage.AddBarcode(BarcodeText);
                            });
                        }
                    }
                }

                break;
            }
        }
    }

    private void ContentPage_Appearing(object sender, EventArgs e)
    {
        HideSoftKeyboard();
    }

    private void HideSoftKeyboard() 
    {
        
        // The mapper is shared by every Entry, so each appearance appends this customization again
        // for Entry handlers mapped afterwards.
        EntryHandler.Mapper.AppendToMapping("MyCustomization", (handler, view) =>
        {

            // The handler's PlatformView is typed object on net10.0; on Android it is the EditText.
            (handler.PlatformView as EditText)?.EditorAction += (s, e) =>
            {

                //Hide input keyboard
                ((EditText)handler.PlatformView).InputType = InputTypes.Null;

                return;
            };

            return;
        });
        
    }
}
