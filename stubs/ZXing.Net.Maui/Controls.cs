// Stand-in for ZXing.Net.Maui's views (namespace ZXing.Net.Maui.Controls), their handlers and UseBarcodeReader.
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Hosting;

namespace ZXing.Net.Maui.Controls
{
    /// <summary>The camera view that reads barcodes; the host's person plays the camera through SimulateDetected.</summary>
    public partial class CameraBarcodeReaderView : View
    {
        public static readonly BindableProperty IsDetectingProperty =
            BindableProperty.Create(nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);

        public static readonly BindableProperty IsTorchOnProperty =
            BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(CameraBarcodeReaderView), false);

        public event EventHandler<BarcodeDetectionEventArgs> BarcodesDetected;

        public BarcodeReaderOptions Options { get; set; } = new();

        public bool IsDetecting
        {
            get => (bool)GetValue(IsDetectingProperty);
            set => SetValue(IsDetectingProperty, value);
        }

        public bool IsTorchOn
        {
            get => (bool)GetValue(IsTorchOnProperty);
            set => SetValue(IsTorchOnProperty, value);
        }

        /// <summary>The camera read <paramref name="value"/>: raised as a real camera does, only while detecting.</summary>
        public bool SimulateDetected(string value)
        {
            if (!IsDetecting || string.IsNullOrEmpty(value))
                return false;
            BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs(new[] { new BarcodeResult(value) }));
            return true;
        }
    }

    /// <summary>The camera preview without reading.</summary>
    public partial class CameraView : View
    {
    }

    /// <summary>A view that draws a barcode.</summary>
    public partial class BarcodeGeneratorView : View
    {
    }

    public static class CameraViewExtensions
    {
        /// <summary>Registers the reader's handlers, as the real UseBarcodeReader does.</summary>
        public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder)
        {
            builder.ConfigureMauiHandlers(h =>
            {
                h.AddHandler(typeof(CameraBarcodeReaderView), typeof(CameraBarcodeReaderViewHandler));
                h.AddHandler(typeof(CameraView), typeof(CameraViewHandler));
                h.AddHandler(typeof(BarcodeGeneratorView), typeof(BarcodeGeneratorViewHandler));
            });
            return builder;
        }
    }
}

namespace ZXing.Net.Maui
{
    /// <summary>The handlers have no camera or drawing behind them: their platform view is a plain object.</summary>
    public partial class CameraBarcodeReaderViewHandler : ViewHandler<Controls.CameraBarcodeReaderView, object>
    {
        public CameraBarcodeReaderViewHandler() : base(ViewMapper) { }
        protected override object CreatePlatformView() => new object();
    }

    public partial class CameraViewHandler : ViewHandler<Controls.CameraView, object>
    {
        public CameraViewHandler() : base(ViewMapper) { }
        protected override object CreatePlatformView() => new object();
    }

    public partial class BarcodeGeneratorViewHandler : ViewHandler<Controls.BarcodeGeneratorView, object>
    {
        public BarcodeGeneratorViewHandler() : base(ViewMapper) { }
        protected override object CreatePlatformView() => new object();
    }
}
