using Microsoft.Maui;

namespace DevExpress.Maui.Controls.Internal {
    /// <summary>The shimmer view's properties that its handler maps.</summary>
    public interface IShimmerView {
        bool IsLoading { get; }
        Microsoft.Maui.Controls.View Content { get; }
        Microsoft.Maui.Controls.View LoadingView { get; }
        double WaveAngle { get; }
        System.TimeSpan WaveDuration { get; }
        double WaveBackgroundOpacity { get; }
        double WaveOpacity { get; }
        double WaveWidth { get; }
    }
    /// <summary>The map methods of the shimmer view's handler, one per mapped property.</summary>
    public interface IShimmerViewHandler : IViewHandler {
        void MapIsLoading();
        void MapContent();
        void MapLoadingView();
        void MapWaveAngle();
        void MapWaveDuration();
        void MapWaveBackgroundOpacity();
        void MapWaveOpacity();
        void MapWaveWidth();
    }
}
