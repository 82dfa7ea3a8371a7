namespace DevExpress.Maui.Editors {
    public delegate void ChipEventHandler(object sender, ChipEventArgs e);
    public delegate void ChipGenerationEventHandler(object sender, ChipGenerationEventArgs e);
    public delegate void CompletedEventHandler(object sender, CompletedEventArgs e);
}
namespace DevExpress.Maui.Editors.Internal {
    /// <summary>
    /// Maps a chip of a selectable group to the object reported as selected: the chip itself, or
    /// its data item.
    /// </summary>
    delegate object GetSelectedItemHandler(Chip chip);
}
