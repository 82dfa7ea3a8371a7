// Stand-in for the focus members of Android.Views.View of the Android runtime.
namespace Android.Views {
    public partial class View {
        public bool IsFocused { get; private set; }
        public bool RequestFocus() { IsFocused = Enabled; return IsFocused; }
        public void ClearFocus() { IsFocused = false; }
    }
}
