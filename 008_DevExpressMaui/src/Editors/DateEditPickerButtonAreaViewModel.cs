/*
 * Holds the confirm and cancel commands and the owning DateEdit for a picker's button area to bind
 * to, and the internal constructor stores each argument exactly as passed.
 */
using DevExpress.Maui.Core;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors
{
    public class DateEditPickerButtonAreaViewModel : BindableBase
    {
        public Command ConfirmCommand { get; set; }
        public Command CancelCommand { get; set; }
        public DateEdit DateEdit { get; set; }
        internal DateEditPickerButtonAreaViewModel(Command comfirmCommand, Command cancelCommand, DateEdit dateEdit)
        {
            ConfirmCommand = comfirmCommand;
            CancelCommand = cancelCommand;
            this.DateEdit = dateEdit;
        }
    }
}
