/*
 * Byte-sized choice of what a header shows: default, text, icon or both.
 */
namespace DevExpress.Maui.Controls {
	public enum HeaderElements : byte {
		Default = 0,
		Text = 1,
		Icon = 2,
		TextAndIcon = 3
	}
}
