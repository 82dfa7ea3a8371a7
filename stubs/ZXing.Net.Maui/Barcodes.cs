// Stand-in for ZXing.Net.Maui's reader options and detection results (namespace ZXing.Net.Maui).
using System;

namespace ZXing.Net.Maui
{
    /// <summary>
    /// Only None and All here; the library's enum names each barcode format.
    /// </summary>
    [Flags]
    public enum BarcodeFormats
    {
        None = 0,
        All = ~0
    }

    public record BarcodeReaderOptions
    {
        public BarcodeFormats Formats { get; init; } = BarcodeFormats.All;
        public bool AutoRotate { get; init; }
        public bool Multiple { get; init; }
    }

    public class BarcodeResult
    {
        public BarcodeResult(string value) => Value = value;
        public string Value { get; }
    }

    public class BarcodeDetectionEventArgs : EventArgs
    {
        public BarcodeDetectionEventArgs(BarcodeResult[] results) => Results = results;
        public BarcodeResult[] Results { get; }
    }
}
