/*
 * Shows a list of FilesContent items in a grid and checks scanned or typed codes against them.
 * When tbBarcode completes, AddBarcode finds the first item whose Content appears inside the code,
 * marks it checked, saves it through App.database and redraws that grid row. A code with no match
 * plays error.mp3, vibrates for two seconds and shows a red snackbar instead. The barcode field's
 * end icon opens CameraPage modally, and the save button pops this page.
 */
using System;
using Android.Views;
using DevExpress.Maui.Editors;
using System.Collections.Generic;
using ZenviRio.ItemsData;
using ZenviRio.Views;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Plugin.Maui.Audio;
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace ZenviRio;

public partial class FileViewPage : ContentPage
{
    private bool isNoClosed;
    private readonly IAudioManager audioManager;

    /// <summary>
    /// The list becomes the BindingContext, and AddBarcode casts BindingContext back to
    /// List&lt;FilesContent&gt;, so it must stay that type.
    /// </summary>
    public FileViewPage(List<FilesContent> listExcises)
    {
        InitializeComponent();

        BindingContext = listExcises;

        audioManager = AudioManager.Current;
    }

    protected override void OnAppearing()
    {


    }

    protected override void OnDisappearing()
    {
    }

    private async void tbBarcode_EndIconClicked(object sender, EventArgs e)
    {
        await Dispatcher.DispatchAsync(async () =>
        {
            CameraPage cameraPage = new CameraPage();
            await Navigation.PushModalAsync(cameraPage);
        });
    }

    private async void tbBarcode_Completed(object sender, EventArgs e)
    {
        // Blank or whitespace input is ignored, and the text is left as it is.
        if (string.IsNullOrWhiteSpace(tbBarcode.Text))
            return;

        await AddBarcode(tbBarcode.Text);

        // The field is cleared only after the awaited match, which readies it for the next scan.
        tbBarcode.Text = string.Empty;
    }

    public async Task AddBarcode(string barcode)
    {
        // Matching is by substring, and the first hit in list order wins: with contents "123" and
        // "456", the code "X123Y" selects the first item.
        var result = ((List<FilesContent>)BindingContext).FirstOrDefault(x => barcode.Contains(x.Content));

        if (result == null)
        {
            var player = this.audioManager.CreatePlayer(await FileSystem.OpenAppPackageFileAsync("error.mp3"));
            player.Play();
            LongVibration();
            await DisplaySnackbar("Марка не найдена", Colors.Red);
            return;
        }

        // Items that are already checked still match, so scanning the same code again just saves
        // the item again.
        result.isCheck = true;
        App.database.UpdateFileCintent(result);

        // IndexOf gives the list position, and GetRowHandle maps it to the grid's handle so that
        // only this row is redrawn with the new isCheck value.
        int rowIndex = ((List<FilesContent>)BindingContext).IndexOf(result);
        await Application.Current.Dispatcher.DispatchAsync(() =>
        {
            var rowHandle = dgvOperations.GetRowHandle(rowIndex);
            dgvOperations.RefreshRow(rowHandle);
        });
    }

    private async Task DisplaySnackbar(string message, Color backgroundColor)
    {
        var snackbar = Snackbar.Make(message,
            null,
            "OK",
            TimeSpan.FromSeconds(3),
            new SnackbarOptions
            {
                BackgroundColor = backgroundColor,
                TextColor = Colors.White,
                CornerRadius = new CornerRadius(10),
                ActionButtonTextColor = Colors.White,
                Font = Microsoft.Maui.Font.SystemFontOfSize(20),
            });

        await snackbar.Show();
    }

    /// <summary>
    /// The 2000 ms default gives the two-second vibration used for an unmatched code.
    /// </summary>
    private void LongVibration(int duration = 2000)
    {
        Vibration.Default.Vibrate(duration);
    }

    private async void btnSaveCollection_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private void ContentPage_Appearing(object sender, EventArgs e)
    {
        tbBarcode.Focus();
    }
}
