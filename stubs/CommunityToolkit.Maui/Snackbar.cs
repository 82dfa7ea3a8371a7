// Stand-in for CommunityToolkit.Maui's snackbar (CommunityToolkit.Maui.Alerts, CommunityToolkit.Maui.Core).
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Core
{
    public class SnackbarOptions
    {
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Color ActionButtonTextColor { get; set; }
        public Microsoft.Maui.Font Font { get; set; }
    }

    public interface ISnackbar
    {
        string Text { get; }
        Task Show(CancellationToken token = default);
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    using CommunityToolkit.Maui.Core;

    /// <summary>A message at the foot of the screen: the host shows it when Shown is raised.</summary>
    public class Snackbar : ISnackbar
    {
        public static event EventHandler<ISnackbar> Shown;

        public string Text { get; private init; }
        public Action Action { get; private init; }
        public string ActionButtonText { get; private init; }
        public TimeSpan Duration { get; private init; }
        public SnackbarOptions VisualOptions { get; private init; }

        public static ISnackbar Make(string message, Action action = null, string actionButtonText = "OK",
            TimeSpan? duration = null, SnackbarOptions visualOptions = null) =>
            new Snackbar
            {
                Text = message,
                Action = action,
                ActionButtonText = actionButtonText,
                Duration = duration ?? TimeSpan.FromSeconds(3),
                VisualOptions = visualOptions ?? new SnackbarOptions()
            };

        /// <summary>
        /// Nothing is drawn here: Show only raises the static Shown event with this snackbar and
        /// returns a completed task, whereas the toolkit's Show puts a native snackbar on the
        /// screen.
        /// </summary>
        public Task Show(CancellationToken token = default)
        {
            Shown?.Invoke(null, this);
            return Task.CompletedTask;
        }
    }
}
