/*
 * Builds the MAUI app with App as its root, DevExpress controls with localization turned on, and
 * ZXing barcode reading. Each font file is registered under the alias that code and styles refer
 * to. The camera barcode reader, camera and barcode generator views each get a ZXing handler.
 */
using DevExpress.Maui;
using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;

namespace ZenviRio;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder
			.UseMauiApp<App>()
			.UseDevExpress(useLocalization: true)
			.ConfigureFonts(fonts =>
			{
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
				fonts.AddFont("GOTHIC.TTF", "CenturyGothicRegular");
				fonts.AddFont("GOTHICI.TTF", "CenturyGothicItalic");
				fonts.AddFont("GOTHICB.TTF", "CenturyGothicBold");
				fonts.AddFont("GOTHICBI.TTF", "CenturyGothicBoldItalic");
			})
			.UseBarcodeReader()
			.ConfigureMauiHandlers(
			h => {
				h.AddHandler(typeof(CameraBarcodeReaderView),
				typeof(CameraBarcodeReaderViewHandler));
				h.AddHandler(typeof(CameraView),
				typeof(CameraViewHandler));
				h.AddHandler(typeof(BarcodeGeneratorView),
				typeof(BarcodeGeneratorViewHandler));
			});

        return builder.Build();
	}
}
