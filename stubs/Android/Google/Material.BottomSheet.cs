// Stand-in for Material's bottom sheet (Google.Android.Material.BottomSheet) and the ids of its layout: BottomSheetDialog puts
// its content in the design_bottom_sheet frame over the touch_outside view, whose tap cancels a cancelable dialog;
// BottomSheetBehavior keeps the sheet's state and settings and tells its callbacks of each state change.
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace _Microsoft.Android.Resource.Designer {
    public partial class Resource {
        public partial class Id {
            public const int design_bottom_sheet = 0x7f0a00c1;
            public const int touch_outside = 0x7f0a0233;
        }
    }
}

namespace Google.Android.Material.BottomSheet {
    public partial class BottomSheetBehavior : Java.Lang.Object {
        public const int StateDragging = 1;
        public const int StateSettling = 2;
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;
        public const int StateHidden = 5;
        public const int StateHalfExpanded = 6;

        public abstract partial class BottomSheetCallback : Java.Lang.Object {
            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }

        readonly List<BottomSheetCallback> callbacks = new List<BottomSheetCallback>();
        readonly View bottomSheet;
        int state = StateCollapsed;

        public BottomSheetBehavior(View bottomSheet) { this.bottomSheet = bottomSheet; }
        public bool Hideable { get; set; }
        public bool SkipCollapsed { get; set; }
        public int PeekHeight { get; set; }
        /// <summary>-1: no cap.</summary>
        public int MaxHeight { get; set; } = -1;
        public float HalfExpandedRatio { get; set; } = 0.5f;
        /// <summary>
        /// Moves the sheet to the state (as a drag does when it settles) and tells the callbacks; a sheet that is not
        /// hideable does not hide.
        /// </summary>
        public int State {
            get => state;
            set {
                if(value == state || value == StateHidden && !Hideable)
                    return;
                state = value;
                foreach(var callback in callbacks.ToArray())
                    callback.OnStateChanged(bottomSheet, value);
            }
        }
        public void AddBottomSheetCallback(BottomSheetCallback callback) {
            if(!callbacks.Contains(callback))
                callbacks.Add(callback);
        }
        public void RemoveBottomSheetCallback(BottomSheetCallback callback) { callbacks.Remove(callback); }
    }

    public partial class BottomSheetDialog : global::Android.App.Dialog, View.IOnClickListener {
        readonly global::Android.Widget.FrameLayout container;
        readonly global::Android.Widget.FrameLayout bottomSheet;

        protected override string ScreenName => "bottom sheet";
        public BottomSheetDialog(Context context) : base(context) {
            container = new global::Android.Widget.FrameLayout(context);
            var touchOutside = new View(context) { Id = _Microsoft.Android.Resource.Designer.Resource.Id.touch_outside };
            touchOutside.SetOnClickListener(this);
            bottomSheet = new global::Android.Widget.FrameLayout(context) {
                Id = _Microsoft.Android.Resource.Designer.Resource.Id.design_bottom_sheet,
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
            };
            container.AddView(touchOutside);
            container.AddView(bottomSheet);
            Behavior = new BottomSheetBehavior(bottomSheet) { Hideable = true };
        }
        public BottomSheetBehavior Behavior { get; }

        /// <summary>The view goes into the sheet's frame.</summary>
        public override void SetContentView(View view) {
            bottomSheet.RemoveAllViews();
            if(view != null)
                bottomSheet.AddView(view);
            base.SetContentView(container);
        }
        public override void SetCancelable(bool flag) {
            base.SetCancelable(flag);
            Behavior.Hideable = flag;
        }
        /// <summary>A sheet hidden before it shows comes up collapsed.</summary>
        protected override void OnStart() {
            base.OnStart();
            if(Behavior.State == BottomSheetBehavior.StateHidden)
                Behavior.State = BottomSheetBehavior.StateCollapsed;
        }
        void View.IOnClickListener.OnClick(View v) {
            if(Cancelable && IsShowing)
                Cancel();
        }
    }
}
