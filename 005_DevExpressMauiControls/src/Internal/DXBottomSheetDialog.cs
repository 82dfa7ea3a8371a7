/*
 * Android bottom sheet dialog that puts its content view inside a grabber layout and applies its
 * settings to the Material BottomSheetBehavior. Each setter stores its value and reapplies it.
 * Several apply steps need the design_bottom_sheet view or a positive PeekHeight, so OnShow
 * reapplies all of them once the dialog is shown. Slide and state changes arrive through a
 * BottomSheetDialogCallback. They are passed, together with create, show, cancel and dismiss, to
 * the optional lifecycle listener. Release undoes those registrations and disposes the owned
 * helpers.
 */
namespace DevExpress.Maui.Controls.Internal {
	using global::Android.Content;
	using global::Android.Graphics.Drawables;
	using global::Android.OS;
	using global::Android.Views;
	using DevExpress.Android.Navigation.Modal;
	using DevExpress.Android.Navigation.Tabs.Models;
	using Google.Android.Material.BottomSheet;
	using Resource = _Microsoft.Android.Resource.Designer.Resource;

	internal class DXBottomSheetDialog : BottomSheetDialog, IBottomSheetCallback, IDialogInterfaceOnShowListener, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener {
		readonly BottomSheetDialogCallback bottomSheetDialogCallback;
		readonly IDialogLifeCycleListener dialogLifeCycleListener;
		readonly TouchReceiver touchReceiver;
		BottomSheetAllowedState allowedState;
		View content;
		Padding padding = new Padding();
		/// <summary>
		/// Fraction of the sheet height used as the peek height. For example, with the default 0.01
		/// a 1000 px sheet gets a 10 px peek.
		/// </summary>
		float halfExpandedRatio = 0.01f;
		float cornerRadius;
		int backgroundColor;
		int grabberColor;
		bool showGrabber = true;
		bool isModal = true;
		bool allowDismiss = true;
		internal readonly GrabberLayout grabberLayout;
		
		public BottomSheetAllowedState AllowedState {
			get { return allowedState; }
			set {
				if(allowedState == value)
					return;
				allowedState = value;
				UpdateAllowedStates();
			}
		}
		public View Content {
			get { return content; }
			set {
				content = value;
				// The dialog's content view is always the shared grabberLayout, and the new view
				// replaces any earlier child inside it.
				SetContentView(WrapContentInGrabberLayout(value));
			}
		}
		public Padding Padding {
			get { return padding; }
			set {
				if(padding == value)
					return;
				padding = value;
				UpdateLayoutAppearance();
			}
		}
		public float HalfExpandedRatio {
			get { return halfExpandedRatio; }
			set {
				if(halfExpandedRatio == value)
					return;
				halfExpandedRatio = value;
				UpdatePeakHeight();
			}
		}
		public float CornerRadius {
			get { return cornerRadius; }
			set {
				if(cornerRadius == value)
					return;
				cornerRadius = value;
				UpdateLayoutAppearance();
			}
		}
		public int BackgroundColor {
			get { return backgroundColor; }
			set {
				if(backgroundColor == value)
					return;
				backgroundColor = value;
				UpdateLayoutAppearance();
			}
		}
		public int GrabberColor {
			get { return grabberColor; }
			set {
				if(grabberColor == value)
					return;
				grabberColor = value;
				UpdateLayoutAppearance();
			}
		}
		public bool ShowGrabber {
			get { return showGrabber; }
			set {
				showGrabber = value;
				UpdateLayoutAppearance();
			}
		}
		public bool IsModal {
			get { return isModal; }
			set { isModal = value; UpdateModalState(); }
		}
		public bool AllowDismiss {
			get { return allowDismiss; }
			set { allowDismiss = value; UpdateAllowDismiss(); }
		}

		/// <summary>
		/// The dialog registers itself for show, cancel and dismiss. The callback it creates sends
		/// behavior events back to this instance's onSlide and onStateChanged.
		/// </summary>
		public DXBottomSheetDialog(Context context, IDialogLifeCycleListener dialogLifeCycleListener = null) : base(context) {
			SetOnShowListener(this);
			SetOnCancelListener(this);
			SetOnDismissListener(this);
			bottomSheetDialogCallback = new BottomSheetDialogCallback(this);
			touchReceiver = new TouchReceiver(context);
			grabberLayout = new GrabberLayout(context);
			this.dialogLifeCycleListener = dialogLifeCycleListener;
		}

		protected override void OnCreate(Bundle? savedInstanceState) {
			base.OnCreate(savedInstanceState);
			dialogLifeCycleListener?.OnCreate();
			// The callback is added here and removed only in Release, so it spans the dialog's
			// lifetime.
			Behavior.AddBottomSheetCallback(bottomSheetDialogCallback);
			// Makes the sheet container match its parent's height, so the height UpdatePeakHeight
			// multiplies is the parent's and not the content's.
			UpdateLayoutParametersForParentView();
			UpdateModalState();
		}
		public void OnShow(IDialogInterface? dialog) {
			dialogLifeCycleListener?.OnShow();
			// Order matters here: UpdateAllowedStates returns early while PeekHeight is zero or
			// less, so it must run after UpdatePeakHeight. UpdateAllowDismiss runs last and sets
			// the final Hideable value.
			ReassignTouchReceiverForWindowBehind();
			UpdateLayoutAppearance();
			UpdatePeakHeight();
			UpdateAllowedStates();
			UpdateAllowDismiss();
		}
		public void onSlide(View? bottomSheet, float slideOffset) {
			dialogLifeCycleListener?.OnSlide(slideOffset);
		}
		public void onStateChanged(View? bottomSheet, int bottomSheetState) {
			dialogLifeCycleListener?.OnStateChanged(bottomSheetState);
			// A sheet dragged or set to hidden while the dialog is showing dismisses the dialog,
			// so no invisible dialog is left open.
			if(IsShowing && bottomSheetState == BottomSheetBehavior.StateHidden)
				Dismiss();
		}
		public void OnCancel(IDialogInterface? dialog) {
			dialogLifeCycleListener?.OnCancel();
		}
		public void OnDismiss(IDialogInterface dialog) {
			dialogLifeCycleListener?.OnDismiss();
		}
		/// <summary>
		/// Returns true only when it assigns a new state. It returns false when the state is
		/// unchanged, or when half-expanded is requested while the dialog is showing and the sheet
		/// is collapsed, because UpdatePeakHeight maps half-expanded onto collapsed.
		/// </summary>
		public bool SetDialogState(int state) {
			if(Behavior.State == BottomSheetBehavior.StateCollapsed && state == BottomSheetBehavior.StateHalfExpanded && IsShowing)
				return false;
			if(Behavior.State == state)
				return false;
			// A programmatic hide must work even when AllowDismiss is false, so Hideable is turned
			// on for this call. The next UpdateAllowDismiss restores it from AllowDismiss.
			if(IsShowing && !AllowDismiss && state == BottomSheetBehavior.StateHidden) {
				Behavior.Hideable = true;
			}
			Behavior.State = state;
			// Any state other than hidden shows the dialog if it isn't showing; hiding a dialog
			// that isn't shown never shows it.
			if(!IsShowing && state != BottomSheetBehavior.StateHidden)
				Show();
			return true;
		} 

		internal void UpdatePeakHeight() {
			// Stops once MaxHeight is positive, which UpdateAllowedStates sets for HalfExpanded,
			// so the capped height stays fixed.
			if(Behavior.MaxHeight > 0) return;
			float sheetHeight = FindViewById(Resource.Id.design_bottom_sheet)?.Height ?? 0;
			Behavior.HalfExpandedRatio = HalfExpandedRatio;
			// Example: a sheet 1200 px tall with ratio 0.5 gets a 600 px peek. A sheet not yet
			// found or laid out gives 0.
			Behavior.PeekHeight = (int)(sheetHeight * Behavior.HalfExpandedRatio);
			// The collapsed state already sits at the half-ratio peek height, so a half-expanded
			// sheet is moved to collapsed.
			if(Behavior.State == BottomSheetBehavior.StateHalfExpanded)
				Behavior.State = BottomSheetBehavior.StateCollapsed;
		}
		void UpdateAllowDismiss() {
			// Back or outside-touch cancel and swipe-to-hide both follow AllowDismiss.
			SetCancelable(AllowDismiss);
			Behavior.Hideable = AllowDismiss;
		}
		void UpdateAllowedStates() {
			// Does nothing until a peek height exists; OnShow calls it after UpdatePeakHeight for
			// that reason.
			if(Behavior.PeekHeight <= 0) return;
			// FullExpanded skips the collapsed stop, so the sheet moves between expanded and
			// hidden.
			Behavior.SkipCollapsed = AllowedState == BottomSheetAllowedState.FullExpanded;
			// HalfExpanded caps growth at the peek height (peek 600 gives MaxHeight 600). Any
			// other value sets -1, which removes the cap.
			Behavior.MaxHeight = AllowedState == BottomSheetAllowedState.HalfExpanded ? Behavior.PeekHeight : -1;
		}
		void UpdateModalState() {
			if(IsModal)
				Window?.AddFlags(WindowManagerFlags.DimBehind);
			else
				Window?.ClearFlags(WindowManagerFlags.DimBehind);
		}
		void UpdateLayoutAppearance() {
			ViewGroup? viewGroup = FindViewById<ViewGroup>(Resource.Id.design_bottom_sheet);
			GradientDrawable background = new GradientDrawable();
			background.SetColor(BackgroundColor);
			// GradientDrawable takes x and y radius pairs for top-left, top-right, bottom-right
			// and bottom-left, so only the two top corners are rounded.
			background.SetCornerRadii(new float[] { CornerRadius, CornerRadius, CornerRadius, CornerRadius, 0, 0, 0, 0 });
			// Grabber settings are applied only while the sheet view exists; otherwise OnShow
			// applies them later.
			if(viewGroup != null) {
				viewGroup.Background = background;
				grabberLayout.LayoutCornerRadius = CornerRadius;
				grabberLayout.DrawGrabberLine = ShowGrabber;
				grabberLayout.GrabberColor = GrabberColor;
				grabberLayout.Padding = Padding;
			}
		}
		void UpdateLayoutParametersForParentView() {
			View? viewGroup = FindViewById<View>(Resource.Id.design_bottom_sheet);
			if(viewGroup != null) viewGroup.LayoutParameters.Height = WindowManagerLayoutParams.MatchParent;
		}
		void ReassignTouchReceiverForWindowBehind() {
			// A non-modal dialog gets touchReceiver on the outside-touch view. A modal one clears
			// that listener.
			FindViewById<View?>(Resource.Id.touch_outside)?.SetOnTouchListener(IsModal ? null : touchReceiver);
		}
		View? WrapContentInGrabberLayout(View? view) {
			// Keeps at most one content child. A null view leaves the layout empty but it is still
			// returned as the content.
			if(grabberLayout.ChildCount != 0) grabberLayout.RemoveAllViews();
			if(view != null) grabberLayout.AddView(view);
			return grabberLayout;
		}
		/// <summary>
		/// Detaches the callback and listeners registered in the constructor and OnCreate, then
		/// disposes touchReceiver and grabberLayout.
		/// </summary>
		public void Release () {
			Behavior.RemoveBottomSheetCallback(bottomSheetDialogCallback);
			SetOnShowListener(null);
			SetOnCancelListener(null);
			SetOnDismissListener(null);
			touchReceiver?.Dispose();
			grabberLayout?.RemoveAllViews();
			grabberLayout?.Dispose();
		}
	}
	/// <summary>
	/// Adapts Material's abstract BottomSheetCallback to IBottomSheetCallback by passing both slide
	/// and state events to the wrapped callback.
	/// </summary>
	class BottomSheetDialogCallback : BottomSheetBehavior.BottomSheetCallback {
		readonly IBottomSheetCallback callback;
		public BottomSheetDialogCallback(IBottomSheetCallback callback) {
			this.callback = callback;
		}
		public override void OnSlide(View? bottomSheet, float slideOffset) {
			callback?.onSlide(bottomSheet, slideOffset);
		}
		public override void OnStateChanged(View? bottomSheet, int newState) {
			callback?.onStateChanged(bottomSheet, newState);
		}
	}
}
