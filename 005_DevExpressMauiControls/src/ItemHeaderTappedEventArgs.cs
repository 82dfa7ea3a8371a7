/*
 * Event data for a tapped item header, carrying the item's index (-1 when none is given) and a
 * Cancel flag inherited from CancelEventArgs.
 */
namespace DevExpress.Maui.Controls {
    using System.ComponentModel;
    public class ItemHeaderTappedEventArgs : CancelEventArgs {
        public ItemHeaderTappedEventArgs() {
            this.Index = -1;
        }
        public ItemHeaderTappedEventArgs(int index) {
            this.Index = index;
        }
        public int Index { get; private set; }
    }
}
