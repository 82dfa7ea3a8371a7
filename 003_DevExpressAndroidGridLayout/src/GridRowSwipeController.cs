/*
 * Wraps a Java grid-row swipe controller so managed code can create it, query its swipe state and
 * drive it, with every call forwarded over JNI through the shared `_members` table. Each Java
 * method gets a pair of members. One is a public virtual wrapper that calls into Java by a
 * "name.signature" id. The other is a static `n_` callback, reached through a lazily cached
 * delegate, that lets Java call back into a managed override. The nested `IOnLayoutListener`
 * interface has two implementations: an invoker that wraps a Java-side listener, and an
 * implementor that turns Java's `layoutViews` callback into the managed `Layout` event. The
 * `Layout` event adds and removes handlers on one implementor held through a weak reference, and
 * it installs or clears that implementor with `SetOnLayoutListener`.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace DevExpress.Android.Grid.Layout {
// Metadata.xml XPath class reference: path="/api/package[@name='com.devexpress.dxgrid.layout']/class[@name='GridRowSwipeController']"
[global::Android.Runtime.Register ("com/devexpress/dxgrid/layout/GridRowSwipeController", DoNotGenerateAcw=true)]
public class GridRowSwipeController : global::Java.Lang.Object, global::DevExpress.Android.Grid.Views.SwipeActionButton.IOnTapListener {
	/// <summary>
	/// Peer-member table bound to the Java class name. Every wrapper below looks up and calls its
	/// Java method through it, so the class name here must match the Java class exactly.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxgrid/layout/GridRowSwipeController", typeof (GridRowSwipeController));

	/// <summary>
	/// Raw JNI handle of the Java class, read from the same peer table that `ThresholdClass` uses.
	/// </summary>
	internal static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Used by the runtime to wrap an existing Java object. `transfer` says whether this wrapper
	/// takes over the given reference or leaves it with the caller.
	/// </summary>
	protected GridRowSwipeController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	[Register (".ctor", "(Lcom/devexpress/dxgrid/views/GridRowViewBase;Lcom/devexpress/dxgrid/utils/providers/ViewPortWidthProvider;Lcom/devexpress/dxgrid/utils/providers/SwipeProvider;Lcom/devexpress/dxgrid/utils/SwipeActionsContainerCache;)V", "")]
	public unsafe GridRowSwipeController (global::DevExpress.Android.Grid.Views.GridRowViewBase rowView, global::DevExpress.Android.Grid.Utils.Providers.IViewPortWidthProvider viewPortWidthProvider, global::DevExpress.Android.Grid.Utils.Providers.ISwipeProvider swipeProvider, global::DevExpress.Android.Grid.Utils.SwipeActionsContainerCache swipeCache) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "(Lcom/devexpress/dxgrid/views/GridRowViewBase;Lcom/devexpress/dxgrid/utils/providers/ViewPortWidthProvider;Lcom/devexpress/dxgrid/utils/providers/SwipeProvider;Lcom/devexpress/dxgrid/utils/SwipeActionsContainerCache;)V";

		// A non-zero handle here means a Java peer is already bound to this instance while it is
		// being constructed, so creating a second Java object is skipped.
		if (Handle != IntPtr.Zero)
			return;

		try {
			// Four argument slots matching the constructor signature in `__id`. A null managed
			// argument becomes `IntPtr.Zero`, which Java receives as null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((rowView == null) ? IntPtr.Zero : rowView.Handle);
			// Interface arguments are cast to `Java.Lang.Object` to reach their handle. An
			// implementation that does not derive from `Java.Lang.Object` throws
			// `InvalidCastException` here.
			__args [1] = new JniArgumentValue ((viewPortWidthProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewPortWidthProvider).Handle);
			__args [2] = new JniArgumentValue ((swipeProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) swipeProvider).Handle);
			__args [3] = new JniArgumentValue ((swipeCache == null) ? IntPtr.Zero : swipeCache.Handle);
			// `GetType()` lets a managed subclass be created as its own Java type. The handle is
			// set before `FinishCreateInstance` runs the Java constructor, so any callback made
			// during construction already finds this peer.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			// `__args` holds only raw handles, so each argument is kept reachable until the JNI
			// call has returned. Otherwise a collected wrapper could release its Java reference
			// mid-call.
			global::System.GC.KeepAlive (rowView);
			global::System.GC.KeepAlive (viewPortWidthProvider);
			global::System.GC.KeepAlive (swipeProvider);
			global::System.GC.KeepAlive (swipeCache);
		}
	}

	/// <summary>
	/// Callback delegate, created on the first lookup made by the name given in the `Register`
	/// attribute below and reused after that.
	/// </summary>
	static Delegate? cb_isAdditionalView;
	static Delegate GetIsAdditionalViewHandler ()
	{
		if (cb_isAdditionalView == null)
			cb_isAdditionalView = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsAdditionalView));
		return cb_isAdditionalView;
	}

	/// <summary>
	/// Entry point from Java. It looks up the managed peer without taking ownership of
	/// `native__this` and reads the virtual property, so a managed override answers Java.
	/// </summary>
	static bool n_IsAdditionalView (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.IsAdditionalView;
	}

	public virtual unsafe bool IsAdditionalView {
		[Register ("isAdditionalView", "()Z", "GetIsAdditionalViewHandler")]
		get {
			// `()Z` means no arguments and a boolean result. The id must match the Java method
			// exactly or the method lookup fails at run time.
			const string __id = "isAdditionalView.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}
	}

	static Delegate? cb_getSwipeOffset;
	static Delegate GetGetSwipeOffsetHandler ()
	{
		if (cb_getSwipeOffset == null)
			cb_getSwipeOffset = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetSwipeOffset));
		return cb_getSwipeOffset;
	}

	/// <summary>
	/// Java-to-managed path for the offset getter, dispatching to the virtual `SwipeOffset` so
	/// overrides are honoured.
	/// </summary>
	static int n_GetSwipeOffset (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.SwipeOffset;
	}

	public virtual unsafe int SwipeOffset {
		[Register ("getSwipeOffset", "()I", "GetGetSwipeOffsetHandler")]
		get {
			// `()I`: no arguments, returns a Java int, passed through unchanged as a C# int.
			const string __id = "getSwipeOffset.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
	}

	static Delegate? cb_closeSwipeContainer;
	static Delegate GetCloseSwipeContainerHandler ()
	{
		if (cb_closeSwipeContainer == null)
			cb_closeSwipeContainer = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_CloseSwipeContainer));
		return cb_closeSwipeContainer;
	}

	/// <summary>
	/// Returns whatever boolean the managed `CloseSwipeContainer` produces back to the Java caller.
	/// </summary>
	static bool n_CloseSwipeContainer (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.CloseSwipeContainer ();
	}

	[Register ("closeSwipeContainer", "()Z", "GetCloseSwipeContainerHandler")]
	public virtual unsafe bool CloseSwipeContainer ()
	{
		// Passes on the Java method's boolean result as is; this wrapper adds no meaning of its
		// own to it.
		const string __id = "closeSwipeContainer.()Z";
		return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
	}

	static Delegate? cb_onActionDown;
	static Delegate GetOnActionDownHandler ()
	{
		if (cb_onActionDown == null)
			cb_onActionDown = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnActionDown));
		return cb_onActionDown;
	}

	/// <summary>
	/// Callback for Java's `onActionDown`; no arguments cross the boundary.
	/// </summary>
	static void n_OnActionDown (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnActionDown ();
	}

	[Register ("onActionDown", "()V", "GetOnActionDownHandler")]
	public virtual unsafe void OnActionDown ()
	{
		const string __id = "onActionDown.()V";
		_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
	}

	static Delegate? cb_onActionUp;
	static Delegate GetOnActionUpHandler ()
	{
		if (cb_onActionUp == null)
			cb_onActionUp = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnActionUp));
		return cb_onActionUp;
	}

	/// <summary>
	/// Callback for Java's `onActionUp`, mirroring `n_OnActionDown`.
	/// </summary>
	static void n_OnActionUp (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnActionUp ();
	}

	[Register ("onActionUp", "()V", "GetOnActionUpHandler")]
	public virtual unsafe void OnActionUp ()
	{
		const string __id = "onActionUp.()V";
		_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
	}

	static Delegate? cb_onHorizontalOverScroll_I;
	static Delegate GetOnHorizontalOverScroll_IHandler ()
	{
		if (cb_onHorizontalOverScroll_I == null)
			cb_onHorizontalOverScroll_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_OnHorizontalOverScroll_I));
		return cb_onHorizontalOverScroll_I;
	}

	/// <summary>
	/// The Java int `offset` arrives as a plain value and is passed straight to the virtual method.
	/// </summary>
	static void n_OnHorizontalOverScroll_I (IntPtr jnienv, IntPtr native__this, int offset)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnHorizontalOverScroll (offset);
	}

	[Register ("onHorizontalOverScroll", "(I)V", "GetOnHorizontalOverScroll_IHandler")]
	public virtual unsafe void OnHorizontalOverScroll (int offset)
	{
		const string __id = "onHorizontalOverScroll.(I)V";
		// A single value-type slot. No `KeepAlive` is needed because no managed object handle is
		// passed.
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (offset);
		_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
	}

	static Delegate? cb_onSwipeButtonTap_Lcom_devexpress_dxgrid_views_SwipeActionButton_;
	static Delegate GetOnSwipeButtonTap_Lcom_devexpress_dxgrid_views_SwipeActionButton_Handler ()
	{
		if (cb_onSwipeButtonTap_Lcom_devexpress_dxgrid_views_SwipeActionButton_ == null)
			cb_onSwipeButtonTap_Lcom_devexpress_dxgrid_views_SwipeActionButton_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnSwipeButtonTap_Lcom_devexpress_dxgrid_views_SwipeActionButton_));
		return cb_onSwipeButtonTap_Lcom_devexpress_dxgrid_views_SwipeActionButton_;
	}

	/// <summary>
	/// Invoked by Java through the `SwipeActionButton.IOnTapListener` interface this class
	/// implements.
	/// </summary>
	static void n_OnSwipeButtonTap_Lcom_devexpress_dxgrid_views_SwipeActionButton_ (IntPtr jnienv, IntPtr native__this, IntPtr native_button)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// If Java passes null, `button` is null. The `!` only silences the nullable warning, and
		// `OnSwipeButtonTap` then sends `IntPtr.Zero` back to Java.
		var button = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Views.SwipeActionButton> (native_button, JniHandleOwnership.DoNotTransfer);
		__this.OnSwipeButtonTap (button!);
	}

	[Register ("onSwipeButtonTap", "(Lcom/devexpress/dxgrid/views/SwipeActionButton;)V", "GetOnSwipeButtonTap_Lcom_devexpress_dxgrid_views_SwipeActionButton_Handler")]
	public virtual unsafe void OnSwipeButtonTap (global::DevExpress.Android.Grid.Views.SwipeActionButton button)
	{
		const string __id = "onSwipeButtonTap.(Lcom/devexpress/dxgrid/views/SwipeActionButton;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null button is forwarded to Java as a null reference; the managed wrapper is kept
			// alive until the call ends.
			__args [0] = new JniArgumentValue ((button == null) ? IntPtr.Zero : button.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			global::System.GC.KeepAlive (button);
		}
	}

	static Delegate? cb_relayout;
	static Delegate GetRelayoutHandler ()
	{
		if (cb_relayout == null)
			cb_relayout = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Relayout));
		return cb_relayout;
	}

	/// <summary>
	/// Callback for Java's `relayout`, dispatching to the virtual `Relayout`.
	/// </summary>
	static void n_Relayout (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.Relayout ();
	}

	[Register ("relayout", "()V", "GetRelayoutHandler")]
	public virtual unsafe void Relayout ()
	{
		const string __id = "relayout.()V";
		_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
	}

	static Delegate? cb_resetSwipe;
	static Delegate GetResetSwipeHandler ()
	{
		if (cb_resetSwipe == null)
			cb_resetSwipe = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_ResetSwipe));
		return cb_resetSwipe;
	}

	/// <summary>
	/// Callback for Java's `resetSwipe`, dispatching to the virtual `ResetSwipe`.
	/// </summary>
	static void n_ResetSwipe (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.ResetSwipe ();
	}

	[Register ("resetSwipe", "()V", "GetResetSwipeHandler")]
	public virtual unsafe void ResetSwipe ()
	{
		const string __id = "resetSwipe.()V";
		_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
	}

	static Delegate? cb_setOnLayoutListener_Lcom_devexpress_dxgrid_layout_GridRowSwipeController_OnLayoutListener_;
	static Delegate GetSetOnLayoutListener_Lcom_devexpress_dxgrid_layout_GridRowSwipeController_OnLayoutListener_Handler ()
	{
		if (cb_setOnLayoutListener_Lcom_devexpress_dxgrid_layout_GridRowSwipeController_OnLayoutListener_ == null)
			cb_setOnLayoutListener_Lcom_devexpress_dxgrid_layout_GridRowSwipeController_OnLayoutListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetOnLayoutListener_Lcom_devexpress_dxgrid_layout_GridRowSwipeController_OnLayoutListener_));
		return cb_setOnLayoutListener_Lcom_devexpress_dxgrid_layout_GridRowSwipeController_OnLayoutListener_;
	}

	static void n_SetOnLayoutListener_Lcom_devexpress_dxgrid_layout_GridRowSwipeController_OnLayoutListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_layoutListener)
	{
		var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Wraps the Java listener, possibly null, as a managed `IOnLayoutListener`. Java listeners
		// not created from managed code come back as `IOnLayoutListenerInvoker`.
		var layoutListener = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListener> (native_layoutListener, JniHandleOwnership.DoNotTransfer);
		__this.SetOnLayoutListener (layoutListener);
	}

	/// <summary>
	/// Takes one listener at a time. The `Layout` event's remove accessor calls this with null once
	/// the last handler is gone.
	/// </summary>
	[Register ("setOnLayoutListener", "(Lcom/devexpress/dxgrid/layout/GridRowSwipeController$OnLayoutListener;)V", "GetSetOnLayoutListener_Lcom_devexpress_dxgrid_layout_GridRowSwipeController_OnLayoutListener_Handler")]
	public virtual unsafe void SetOnLayoutListener (global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListener? layoutListener)
	{
		const string __id = "setOnLayoutListener.(Lcom/devexpress/dxgrid/layout/GridRowSwipeController$OnLayoutListener;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The listener is cast to `Java.Lang.Object` for its handle, and null becomes a Java
			// null.
			__args [0] = new JniArgumentValue ((layoutListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) layoutListener).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			global::System.GC.KeepAlive (layoutListener);
		}
	}

	/// <summary>
	/// Shared by the add and remove accessors of `Layout` so both work on the same implementor. If
	/// it is unset or the target is collected, add creates and installs a fresh one.
	/// </summary>
	WeakReference? weak_implementor_SetOnLayoutListener;

	/// <summary>
	/// Raised when Java calls `layoutViews` on the installed implementor. Handlers receive this
	/// controller as sender and an empty `EventArgs`.
	/// </summary>
	public event EventHandler Layout {
		add {
			// Reuses the implementor found through the weak reference, or creates one via
			// `__CreateIOnLayoutListenerImplementor` and installs it with `SetOnLayoutListener`,
			// then appends `value` to its `Handler`.
			global::Java.Interop.EventHelper.AddEventHandler<global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListener, global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListenerImplementor> (
					ref weak_implementor_SetOnLayoutListener,
					__CreateIOnLayoutListenerImplementor,
					SetOnLayoutListener,
					__h => __h.Handler += value);
		}
		remove {
			// Removes `value` from the implementor's `Handler`. When `__IsEmpty` reports no
			// handlers left, the Java listener is cleared by passing null.
			global::Java.Interop.EventHelper.RemoveEventHandler<global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListener, global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListenerImplementor> (
					ref weak_implementor_SetOnLayoutListener,
					global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListenerImplementor.__IsEmpty,
					__v => SetOnLayoutListener (null),
					__h => __h.Handler -= value);
		}
	}

	/// <summary>
	/// Passes this controller as the sender that every `Layout` handler will see.
	/// </summary>
	global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListenerImplementor __CreateIOnLayoutListenerImplementor ()
	{
		return new global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListenerImplementor (this);
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1034:Nested types should not be visible", Justification = "Invoker type.")]
	[global::Android.Runtime.Register ("com/devexpress/dxgrid/layout/GridRowSwipeController$OnLayoutListener", "", "DevExpress.Android.Grid.Layout.GridRowSwipeController/IOnLayoutListenerInvoker")]
	public interface IOnLayoutListener : IJavaObject, IJavaPeerable {
		[Register ("layoutViews", "()V", "GetLayoutViewsHandler:DevExpress.Android.Grid.Layout.GridRowSwipeController/IOnLayoutListenerInvoker, DevExpress.Android.Grid")]
		void LayoutViews ();
	}

	[global::Android.Runtime.Register ("com/devexpress/dxgrid/layout/GridRowSwipeController$OnLayoutListener", DoNotGenerateAcw=true)]
	internal class IOnLayoutListenerInvoker : global::Java.Lang.Object, IOnLayoutListener {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxgrid/layout/GridRowSwipeController$OnLayoutListener", typeof (IOnLayoutListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, set in the constructor. It
		/// is used for method-id lookup and as `ThresholdClass`, and released in `Dispose`.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed wrapper for `handle` as the interface, with ownership decided by
		/// `transfer`.
		/// </summary>
		public static IOnLayoutListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnLayoutListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle that is not an `OnLayoutListener` throws
		/// `InvalidCastException` and is never wrapped.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.devexpress.dxgrid.layout.GridRowSwipeController.OnLayoutListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference once. Zeroing it afterwards makes a repeated
			// `Dispose` skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnLayoutListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// `GetObjectClass` yields a local reference that is only valid in the current JNI
			// frame. It is promoted to a global reference for later calls, and the local one is
			// freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_layoutViews;
		static Delegate GetLayoutViewsHandler ()
		{
			if (cb_layoutViews == null)
				cb_layoutViews = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_LayoutViews));
			return cb_layoutViews;
		}

		/// <summary>
		/// Lets Java reach `LayoutViews` through the interface on whatever managed peer
		/// `native__this` maps to.
		/// </summary>
		static void n_LayoutViews (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::DevExpress.Android.Grid.Layout.GridRowSwipeController.IOnLayoutListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LayoutViews ();
		}

		/// <summary>
		/// Method id cached per invoker on first call. It is looked up on the object's actual
		/// class, so an overriding Java implementation is the one invoked.
		/// </summary>
		IntPtr id_layoutViews;
		public unsafe void LayoutViews ()
		{
			if (id_layoutViews == IntPtr.Zero)
				id_layoutViews = JNIEnv.GetMethodID (class_ref, "layoutViews", "()V");
			JNIEnv.CallVoidMethod (Handle, id_layoutViews);
		}
	}

	/// <summary>
	/// Java peer class registered under its own name. Java calls its `layoutViews`, and it raises
	/// the managed `Handler`.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/devexpress/dxgrid/layout/GridRowSwipeController_OnLayoutListenerImplementor")]
	internal sealed class IOnLayoutListenerImplementor : global::Java.Lang.Object, IOnLayoutListener {

		/// <summary>
		/// Object reported as the event sender. The controller passes itself in
		/// `__CreateIOnLayoutListenerImplementor`.
		/// </summary>
		object sender;

		/// <summary>
		/// Creates the Java instance with its no-argument constructor and takes over the returned
		/// local reference before finishing construction.
		/// </summary>
		public IOnLayoutListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/devexpress/dxgrid/layout/GridRowSwipeController_OnLayoutListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle,  "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		/// <summary>
		/// Multicast delegate changed only by the `Layout` event's add and remove accessors.
		/// </summary>
		public EventHandler? Handler;
#pragma warning restore 0649

		public void LayoutViews ()
		{
			// Reads `Handler` once into a local, so a handler removed after the null check cannot
			// turn the call into a null invocation.
			var __h = Handler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		/// <summary>
		/// Lets the remove accessor decide whether the listener should be unregistered from Java:
		/// true once every handler has been removed.
		/// </summary>
		internal static bool __IsEmpty (IOnLayoutListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
}
