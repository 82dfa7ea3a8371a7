/*
 * Shell page whose content is defined by its XAML markup.
 */
using Microsoft.Maui.Controls;

namespace ZenviRio
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
