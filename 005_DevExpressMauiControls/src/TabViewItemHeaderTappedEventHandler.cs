/*
 * Signature for handlers of the item header tapped event, taking the sender and event arguments.
 */
namespace DevExpress.Maui.Controls {
	public delegate void ItemHeaderTappedEventHandler(object sender, ItemHeaderTappedEventArgs e);
}
