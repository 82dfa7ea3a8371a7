/*
 * Event data for a scroll of the collection view, giving the change and current offset, the
 * handles of the first and last visible items, and the viewport and total content sizes.
 */
namespace DevExpress.Maui.CollectionView {
	using System;

	public class DXCollectionViewScrolledEventArgs : EventArgs {
		public double Delta { get; private set; }
		public double Offset { get; private set; }
		public int FirstVisibleItemHandle { get; private set; }
		public int LastVisibleItemHandle { get; private set; }
		public double ViewportSize { get; private set; }
		public double ExtentSize { get; private set; }
		internal DXCollectionViewScrolledEventArgs() { }
		/// <summary>
		/// Only this internal method writes the values, and it overwrites all six together.
		/// </summary>
		internal void Set(double delta, double offset, int firstVisibleItemHandle, int lastVisibleItemHandle, double viewportSize, double extentSize) {
			Delta = delta;
			Offset = offset;
			FirstVisibleItemHandle = firstVisibleItemHandle;
			LastVisibleItemHandle = lastVisibleItemHandle;
			ViewportSize = viewportSize;
			ExtentSize = extentSize;
		}
	}
}
