/*
 * Defines two event-argument classes: one carries the index of a changed chip, and the other
 * carries the IconType of a clicked icon.
 */
using System;
namespace DevExpress.Maui.Editors.Internal {
    class InternalChipChangedEventArgs : EventArgs {
        public int ChipIndex { get; }
        public InternalChipChangedEventArgs(int index) {
            ChipIndex = index;
        }
    }
    class IconClickedEventArgs : EventArgs {
        public IconClickedEventArgs(IconType iconType) {
            IconType = iconType;
        }
        public IconType IconType { get; private set; }
    } 
}
