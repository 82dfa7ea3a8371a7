// Stand-in for the parent link of Android.Views.View (View.Parent, IViewParent, ViewGroup.RemoveView): a view added to a
// group knows the group, so what is shown follows the views it is inside; a removed view takes the window's focus with it.
namespace Android.Views {
    public interface IViewParent { }

    public partial class View {
        public IViewParent Parent { get; internal set; }
        /// <summary>Whether the view and every group it is inside are visible.</summary>
        public bool IsShownOnScreen => Visibility == ViewStates.Visible && (Parent as View)?.IsShownOnScreen != false;
    }

    public partial class ViewGroup : IViewParent {
        public void RemoveView(View child) {
            if(child?.Parent != this)
                return;
            child.FindFocus()?.ClearFocus();
            children.Remove(child);
            child.Parent = null;
        }
    }
}
