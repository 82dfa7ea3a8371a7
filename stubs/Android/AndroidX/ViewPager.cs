// Stand-in for AndroidX ViewPager (AndroidX.ViewPager.Widget): holds the pages, shows the current one (the others are
// gone) and tells its page-change listeners when a swipe moves to another page.
using System.Collections.Generic;
using Android.Views;

namespace AndroidX.ViewPager.Widget {
    public partial class ViewPager : ViewGroup {
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        readonly List<View> pages = new List<View>();
        int currentItem;
        public ViewPager(Android.Content.Context context) : base(context) { }

        /// <summary>Set from code: shows the page without telling the listeners.</summary>
        public int CurrentItem {
            get => currentItem;
            set { currentItem = value; ShowCurrent(); }
        }
        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        public void SetPages(IList<View> views) {
            RemoveAllViews();
            pages.Clear();
            foreach(var view in views) {
                pages.Add(view);
                if(view != null)
                    AddView(view);
            }
            ShowCurrent();
        }
        void ShowCurrent() {
            for(int i = 0; i < pages.Count; i++)
                if(pages[i] != null)
                    pages[i].Visibility = i == currentItem ? ViewStates.Visible : ViewStates.Gone;
        }
        /// <summary>A finger's swipe to the next or the previous page; none past the ends.</summary>
        public void SimulateSwipe(bool toNext) {
            int target = currentItem + (toNext ? 1 : -1);
            if(target < 0 || target >= pages.Count)
                return;
            CurrentItem = target;
            foreach(var listener in listeners.ToArray())
                listener.OnPageSelected(target);
        }

        public interface IOnPageChangeListener {
            void OnPageSelected(int position);
        }
    }
}
