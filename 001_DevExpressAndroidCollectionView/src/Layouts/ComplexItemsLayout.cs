/*
 * Exposes a Java list-layout class to C# and lets C# subclasses take part in its layout work.
 * Calls from C# go through the shared _members table, which reads and writes the Java object's
 * fields and invokes its Java methods by JNI name and descriptor. Calls from Java come back
 * through the static n_ callbacks: each cb_ delegate wraps one, and the handler name in each
 * Register attribute tells the runtime which Get…Handler supplies it. Each callback finds the
 * managed peer and calls the matching virtual or abstract member, so the abstract members must
 * come from a subclass, while the virtual ones run the Java code unless a subclass overrides them.
 * The Recycle event layers C# handlers over a single listener object that it installs through
 * SetRecycleListener.
 */
using System;
using Android.Runtime;
using Android.Util;
using Java.Interop;
using DevExpress.Android.CollectionView.Core;
using DevExpress.Android.CollectionView.Swipes;

namespace DevExpress.Android.CollectionView.Layouts {
	/// <summary>
	/// Binds this managed type to the named Java class. DoNotGenerateAcw = true tells the build not
	/// to emit a Java callable wrapper for this type, because the Java class already exists; a C#
	/// subclass still gets a wrapper of its own, which is what lets Java reach its overrides.
	/// </summary>
	[Register("com/devexpress/dxlistview/layouts/ComplexItemsLayout", DoNotGenerateAcw = true)]
	public abstract class ComplexItemsLayout : Java.Lang.Object, IItemsViewAdapterListener {
		/// <summary>
		/// One static member table per bound class, keyed by the Java class name. Every field
		/// access, method call and construction below goes through it. The managed type passed here
		/// is what InvokeVirtual… calls compare with the object's runtime type when choosing
		/// between virtual and non-virtual Java dispatch.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("com/devexpress/dxlistview/layouts/ComplexItemsLayout", typeof(ComplexItemsLayout));

		/// <summary>
		/// Each cb_ field caches one marshaling delegate. Its Get…Handler creates the delegate on
		/// first request and returns the same instance afterwards. The suffix is the Java parameter
		/// descriptor, so overloads that share a Java name, such as the two addElementByIndex forms
		/// or the three updateItems forms, each get their own field and callback.
		/// </summary>
		static Delegate cb_getAdapter;
		static Delegate cb_setAdapter_Lcom_devexpress_dxlistview_core_DXAsyncViewAdapter_;
		static Delegate cb_getAdditionalAreaSizeFromEnd;
		static Delegate cb_getAdditionalAreaSizeFromStart;
		static Delegate cb_getFirstVisibleItem;
		static Delegate cb_getIsForceSyncLayoutRequested;
		static Delegate cb_getLastVisibleItem;
		static Delegate cb_getLayouts;
		static Delegate cb_getOwner;
		static Delegate cb_setOwner_Lcom_devexpress_dxlistview_IVirtualScrollLayoutOwner_;
		static Delegate cb_getUpdatedLayouts;
		/// <summary>
		/// Separate cache for the five-argument addElementByIndex; the three-argument overload on
		/// the next line has a different descriptor and so a different native entry point.
		/// </summary>
		static Delegate cb_addElementByIndex_IZLandroid_graphics_Rect_II;
		static Delegate cb_addElementByIndex_IILandroid_graphics_Rect_;
		static Delegate cb_addElementByIndexToCache_IZI;
		static Delegate cb_applyAdditionalLayoutAreaSize_IZ;
		static Delegate cb_calculateAnchor_Landroid_graphics_Rect_IZ;
		static Delegate cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_;
		static Delegate cb_clear;
		static Delegate cb_clearCachedElements;
		static Delegate cb_createElementByIndex_IILandroid_graphics_Rect_;
		static Delegate cb_createPadding_I;
		static Delegate cb_findElementBy_Landroid_graphics_Point_;
		static Delegate cb_forceSyncLayout_Z;
		static Delegate cb_getEndBound_Landroid_graphics_Rect_;
		static Delegate cb_getItemSizeRangeByViewType_I;
		static Delegate cb_getMeasureHeight_II;
		static Delegate cb_getMeasureWidth_II;
		static Delegate cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z;
		static Delegate cb_getPaddingByViewType_I;
		static Delegate cb_getSize_Landroid_graphics_Rect_;
		static Delegate cb_getSizeMeasureSpec_I;
		static Delegate cb_getStartBound_Landroid_graphics_Rect_;
		static Delegate cb_layoutSubviews_Landroid_graphics_Rect_;
		static Delegate cb_measureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_;
		static Delegate cb_moveLayoutItems_Landroid_graphics_Point_;
		static Delegate cb_removeElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_;
		static Delegate cb_removeInvisibleItems_Landroid_graphics_Rect_;
		static Delegate cb_reset;
		static Delegate cb_resetAdditionalLayoutAreaSize;
		static Delegate cb_resetExtentSize_Landroid_graphics_Rect_;
		static Delegate cb_setItemSizeRangeByViewType_ILcom_devexpress_dxlistview_layouts_ItemSizeRange_;
		static Delegate cb_setRecycleListener_Lcom_devexpress_dxlistview_swipes_RecycleListener_;
		static Delegate cb_updateContentOffsetCorrection_I;
		static Delegate cb_updateExtentSize_IIILandroid_graphics_Rect_;
		static Delegate cb_updateExtentSizeAndCorrection_Landroid_graphics_Rect_I;
		static Delegate cb_updateGroupItemPadding_I;
		static Delegate cb_updateItemPadding_I;
		/// <summary>
		/// The three updateItems overloads differ only by descriptor ()V, (Z)V and (ZZ)V, and each
		/// keeps its own delegate here.
		/// </summary>
		static Delegate cb_updateItems;
		static Delegate cb_updateItems_Z;
		static Delegate cb_updateItems_ZZ;
		static Delegate cb_updateLayoutAnchor_ILandroid_graphics_Rect_;
		static Delegate cb_updateLayoutElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ZLandroid_graphics_Rect_I;
		static Delegate cb_updateTempViewPort_Landroid_graphics_Rect_;
		static Delegate cb_viewDidUpdate_Landroid_view_View_I;

		/// <summary>
		/// Holds the IRecycleListenerImplementor behind the Recycle event through a WeakReference,
		/// so this field on its own does not keep it alive. Adding a handler reuses the implementor
		/// while it is still reachable; removing the last handler drops it and clears the Java
		/// listener.
		/// </summary>
		WeakReference weak_implementor_SetRecycleListener;

		/// <summary>
		/// The abstract members from here to UpdateExtentSize have no managed body. Java reaches a
		/// subclass's implementation only through the handler named in each Register attribute, so
		/// every concrete subclass must implement them and there is no base version to call.
		/// </summary>
		[Register("calculateFrameWithCurrentOffset", "(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", "GetCalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_Handler")]
		protected abstract global::Android.Graphics.Rect CalculateFrameWithCurrentOffset(int elementSize, int layoutSize, global::Android.Graphics.Rect rect);
		[Register("createPadding", "(I)Lcom/devexpress/dxlistview/layouts/Thickness;", "GetCreatePadding_IHandler")]
		protected abstract Thickness CreatePadding(int viewType);
		[Register("getEndBound", "(Landroid/graphics/Rect;)I", "GetGetEndBound_Landroid_graphics_Rect_Handler")]
		protected abstract int GetEndBound(global::Android.Graphics.Rect rect);
		[Register("getMeasureHeight", "(II)I", "GetGetMeasureHeight_IIHandler")]
		public abstract int GetMeasureHeight(int width, int sizeMode);
		[Register("getMeasureWidth", "(II)I", "GetGetMeasureWidth_IIHandler")]
		public abstract int GetMeasureWidth(int height, int sizeMode);
		[Register("getMeasuredSizeForElement", "(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I", "GetGetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_ZHandler")]
		protected abstract int GetMeasuredSizeForElement(LayoutElement item, global::Android.Graphics.Rect rect, bool end);
		[Register("getSize", "(Landroid/graphics/Rect;)I", "GetGetSize_Landroid_graphics_Rect_Handler")]
		protected abstract int GetSize(global::Android.Graphics.Rect rect);
		[Register("getStartBound", "(Landroid/graphics/Rect;)I", "GetGetStartBound_Landroid_graphics_Rect_Handler")]
		protected abstract int GetStartBound(global::Android.Graphics.Rect rect);
		[Register("measureView", "(ILandroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V", "GetMeasureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_Handler")]
		protected abstract void MeasureView(int sizeMode, global::Android.Views.View view, DXSize size);
		[Register("resetExtentSize", "(Landroid/graphics/Rect;)V", "GetResetExtentSize_Landroid_graphics_Rect_Handler")]
		protected abstract void ResetExtentSize(global::Android.Graphics.Rect viewport);
		[Register("updateContentOffsetCorrection", "(I)V", "GetUpdateContentOffsetCorrection_IHandler")]
		protected abstract void UpdateContentOffsetCorrection(int offset);
		[Register("updateExtentSize", "(IIILandroid/graphics/Rect;)V", "GetUpdateExtentSize_IIILandroid_graphics_Rect_Handler")]
		protected abstract void UpdateExtentSize(int width, int height, int exclusiveHeight, global::Android.Graphics.Rect viewport);

		/// <summary>
		/// Reads and writes the Java field directly instead of calling a method, so no Java
		/// override runs and nothing is validated. The field lookup key combines the field name and
		/// its JNI type after a dot.
		/// </summary>
		[Register("contentOffsetCorrection")]
		public global::Android.Graphics.Point ContentOffsetCorrection {
			get {
				// GetObjectValue returns a new local reference to whatever the field holds.
				var reference = _members.InstanceFields.GetObjectValue("contentOffsetCorrection.Landroid/graphics/Point;", this);
				// TransferLocalRef makes GetObject take over and delete that local reference after
				// wrapping it; a null field gives a zero handle and so a null result. The wrapper
				// refers to the stored Java object itself, not to a copy, so changing the returned
				// Point changes the field's object.
				return Java.Lang.Object.GetObject<global::Android.Graphics.Point>(reference.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle creates a new local reference, or a zero handle for null, which
				// stores Java null in the field.
				IntPtr handle = JNIEnv.ToLocalJniHandle(value);
				try {
					_members.InstanceFields.SetValue("contentOffsetCorrection.Landroid/graphics/Point;", this, new JniObjectReference(handle));
				}
				finally {
					// The local reference is deleted in finally, even if SetValue throws, so
					// repeated assignments inside one native frame do not fill the JNI local
					// reference table.
					JNIEnv.DeleteLocalRef(handle);
				}
			}
		}
		/// <summary>
		/// Protected access to the Java field of the same name, with the same reference handling as
		/// ContentOffsetCorrection: ownership is taken over on read, and the temporary reference is
		/// deleted on write.
		/// </summary>
		[Register("currentViewport")]
		protected global::Android.Graphics.Rect CurrentViewport {
			get {
				var reference = _members.InstanceFields.GetObjectValue("currentViewport.Landroid/graphics/Rect;", this);
				return Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(reference.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr handle = JNIEnv.ToLocalJniHandle(value);
				try {
					_members.InstanceFields.SetValue("currentViewport.Landroid/graphics/Rect;", this, new JniObjectReference(handle));
				}
				finally {
					JNIEnv.DeleteLocalRef(handle);
				}
			}
		}
		/// <summary>
		/// Public field accessor for a DXSize. Assigning a new object replaces the reference held
		/// by the Java layout; mutating the returned wrapper changes the object that the Java field
		/// already holds.
		/// </summary>
		[Register("extentSize")]
		public DXSize ExtentSize {
			get {
				var reference = _members.InstanceFields.GetObjectValue("extentSize.Lcom/devexpress/dxlistview/core/DXSize;", this);
				return Java.Lang.Object.GetObject<DXSize>(reference.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr handle = JNIEnv.ToLocalJniHandle(value);
				try {
					_members.InstanceFields.SetValue("extentSize.Lcom/devexpress/dxlistview/core/DXSize;", this, new JniObjectReference(handle));
				}
				finally {
					JNIEnv.DeleteLocalRef(handle);
				}
			}
		}
		/// <summary>
		/// A primitive boolean field, so reads and writes pass the value itself and no references
		/// need creating or freeing.
		/// </summary>
		[Register("isUpdateLocked")]
		public bool IsUpdateLocked {
			get {
				return _members.InstanceFields.GetBooleanValue("isUpdateLocked.Z", this);
			}
			set {
				_members.InstanceFields.SetValue("isUpdateLocked.Z", this, value);
			}
		}
		/// <summary>
		/// Protected access to a Rect field; the get and set reference handling matches
		/// CurrentViewport, while UpdateTempViewPort below is a separate Java method that
		/// subclasses can override.
		/// </summary>
		[Register("tempViewport")]
		protected global::Android.Graphics.Rect TempViewport {
			get {
				var reference = _members.InstanceFields.GetObjectValue("tempViewport.Landroid/graphics/Rect;", this);
				return Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(reference.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr handle = JNIEnv.ToLocalJniHandle(value);
				try {
					_members.InstanceFields.SetValue("tempViewport.Landroid/graphics/Rect;", this, new JniObjectReference(handle));
				}
				finally {
					JNIEnv.DeleteLocalRef(handle);
				}
			}
		}

		/// <summary>
		/// Raw handle of the bound Java class, taken from the peer type in _members; the handle
		/// stays owned by _members and must not be deleted by callers.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance; transfer says whether the new wrapper takes over the
		/// given reference. The runtime uses this shape when a Java object reaches C# without a
		/// managed peer, so a subclass that can be created from Java needs a matching constructor.
		/// </summary>
		protected ComplexItemsLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
		}
		[Register(".ctor", "()V", "")]
		protected unsafe ComplexItemsLayout() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			// A non-zero handle means the Java side is already constructing this object and
			// created the managed peer for it, so creating a second Java instance here would leave
			// one of them without a partner.
			if (Handle != IntPtr.Zero)
				return;
			// Passing GetType() instead of this class means that for a C# subclass the Java object
			// created is that subclass's callable wrapper, whose overridden methods route back
			// into C#.
			var reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			// The handle is attached before FinishCreateInstance. For a subclass the Java
			// constructor runs in that call, so any callback it makes into an overridden member
			// already finds this managed peer.
			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		/// <summary>
		/// Called by the runtime when it registers native methods for a C# subclass, through the
		/// name in the getAdapter Register attribute. JNINativeWrapper.CreateDelegate wraps
		/// n_GetAdapter so an exception thrown in managed code is handled at the JNI boundary
		/// instead of unwinding through Java frames.
		/// </summary>
		static Delegate GetGetAdapterHandler() {
			if (cb_getAdapter == null)
				cb_getAdapter = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetAdapter));
			return cb_getAdapter;
		}
		/// <summary>
		/// Entry point when Java calls getAdapter on an object whose class overrides it in C#.
		/// native__this is borrowed from the Java frame, hence DoNotTransfer. The result goes back
		/// as a new local reference that JNI frees when the native call returns, and a null Adapter
		/// reaches Java as null.
		/// </summary>
		static IntPtr n_GetAdapter(IntPtr jnienv, IntPtr native__this) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.Adapter);
		}
		/// <summary>
		/// Supplies the native callback for setAdapter; the delegate is created once and reused.
		/// </summary>
		static Delegate GetSetAdapter_Lcom_devexpress_dxlistview_core_DXAsyncViewAdapter_Handler() {
			if (cb_setAdapter_Lcom_devexpress_dxlistview_core_DXAsyncViewAdapter_ == null)
				cb_setAdapter_Lcom_devexpress_dxlistview_core_DXAsyncViewAdapter_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetAdapter_Lcom_devexpress_dxlistview_core_DXAsyncViewAdapter_));
			return cb_setAdapter_Lcom_devexpress_dxlistview_core_DXAsyncViewAdapter_;
		}
		/// <summary>
		/// Both incoming handles are borrowed from the Java caller, so both wrappers are built
		/// without ownership before the managed setter runs.
		/// </summary>
		static void n_SetAdapter_Lcom_devexpress_dxlistview_core_DXAsyncViewAdapter_(IntPtr jnienv, IntPtr native__this, IntPtr native_adapter) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var adapter = Java.Lang.Object.GetObject<DXAsyncViewAdapter>(native_adapter, JniHandleOwnership.DoNotTransfer);
			layout.Adapter = adapter;
		}
		/// <summary>
		/// Each get and set is a Java method call, so the value lives only in the Java object and
		/// an override of getAdapter or setAdapter in Java or C# changes what this property does.
		/// </summary>
		public virtual unsafe DXAsyncViewAdapter Adapter {
			[Register("getAdapter", "()Lcom/devexpress/dxlistview/core/DXAsyncViewAdapter;", "GetGetAdapterHandler")]
			get {
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getAdapter.()Lcom/devexpress/dxlistview/core/DXAsyncViewAdapter;", this, null);
				return Java.Lang.Object.GetObject<DXAsyncViewAdapter>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setAdapter", "(Lcom/devexpress/dxlistview/core/DXAsyncViewAdapter;)V", "GetSetAdapter_Lcom_devexpress_dxlistview_core_DXAsyncViewAdapter_Handler")]
			set {
				try {
					// The argument array lives on the stack for this call only; a null adapter
					// becomes a zero handle, which JNI passes as Java null.
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod("setAdapter.(Lcom/devexpress/dxlistview/core/DXAsyncViewAdapter;)V", this, args);
				}
				finally {
					// Keeps the adapter wrapper reachable until the Java call has returned, so a
					// collection cannot release its Java reference while the handle is still in
					// use.
					GC.KeepAlive(value);
				}
			}
		}

		/// <summary>
		/// Lazily builds the callback for the int getter; int results need no reference conversion.
		/// </summary>
		static Delegate GetGetAdditionalAreaSizeFromEndHandler() {
			if (cb_getAdditionalAreaSizeFromEnd == null)
				cb_getAdditionalAreaSizeFromEnd = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetAdditionalAreaSizeFromEnd));
			return cb_getAdditionalAreaSizeFromEnd;
		}
		/// <summary>
		/// Returns the managed property value to Java directly; a C# override of
		/// AdditionalAreaSizeFromEnd is what Java sees here.
		/// </summary>
		static int n_GetAdditionalAreaSizeFromEnd(IntPtr jnienv, IntPtr native__this) {
			return Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AdditionalAreaSizeFromEnd;
		}
		/// <summary>
		/// Read-only in C#: the binding exposes only the Java getter, so a subclass can override
		/// the value but cannot assign it.
		/// </summary>
		public virtual unsafe int AdditionalAreaSizeFromEnd {
			[Register("getAdditionalAreaSizeFromEnd", "()I", "GetGetAdditionalAreaSizeFromEndHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method("getAdditionalAreaSizeFromEnd.()I", this, null);
			}
		}

		/// <summary>
		/// Companion callback for the start-side size, built the same lazy way as the end-side one.
		/// </summary>
		static Delegate GetGetAdditionalAreaSizeFromStartHandler() {
			if (cb_getAdditionalAreaSizeFromStart == null)
				cb_getAdditionalAreaSizeFromStart = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetAdditionalAreaSizeFromStart));
			return cb_getAdditionalAreaSizeFromStart;
		}
		static int n_GetAdditionalAreaSizeFromStart(IntPtr jnienv, IntPtr native__this) {
			return Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AdditionalAreaSizeFromStart;
		}
		/// <summary>
		/// Read-only int from the Java getter; callers combining it with AdditionalAreaSizeFromEnd
		/// get two separate Java calls, not one consistent snapshot.
		/// </summary>
		public virtual unsafe int AdditionalAreaSizeFromStart {
			[Register("getAdditionalAreaSizeFromStart", "()I", "GetGetAdditionalAreaSizeFromStartHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method("getAdditionalAreaSizeFromStart.()I", this, null);
			}
		}

		/// <summary>
		/// Native callback factory for getFirstVisibleItem, used only if a C# subclass overrides
		/// FirstVisibleItem.
		/// </summary>
		static Delegate GetGetFirstVisibleItemHandler() {
			if (cb_getFirstVisibleItem == null)
				cb_getFirstVisibleItem = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetFirstVisibleItem));
			return cb_getFirstVisibleItem;
		}
		/// <summary>
		/// A null element from the managed side is returned to Java as a zero handle, which is Java
		/// null.
		/// </summary>
		static IntPtr n_GetFirstVisibleItem(IntPtr jnienv, IntPtr native__this) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.FirstVisibleItem);
		}
		/// <summary>
		/// Each read makes a Java call and returns a wrapper for the element that the Java layout
		/// reports at that moment.
		/// </summary>
		public virtual unsafe LayoutElement FirstVisibleItem {
			[Register("getFirstVisibleItem", "()Lcom/devexpress/dxlistview/layouts/LayoutElement;", "GetGetFirstVisibleItemHandler")]
			get {
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getFirstVisibleItem.()Lcom/devexpress/dxlistview/layouts/LayoutElement;", this, null);
				return Java.Lang.Object.GetObject<LayoutElement>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback factory for the boolean getter; JNI booleans marshal directly as bool.
		/// </summary>
		static Delegate GetGetIsForceSyncLayoutRequestedHandler() {
			if (cb_getIsForceSyncLayoutRequested == null)
				cb_getIsForceSyncLayoutRequested = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_GetIsForceSyncLayoutRequested));
			return cb_getIsForceSyncLayoutRequested;
		}
		/// <summary>
		/// Forwards Java's query to the managed property so that a C# override is what Java
		/// observes.
		/// </summary>
		static bool n_GetIsForceSyncLayoutRequested(IntPtr jnienv, IntPtr native__this) {
			return Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsForceSyncLayoutRequested;
		}
		/// <summary>
		/// Read-only boolean backed by the Java getter getIsForceSyncLayoutRequested.
		/// </summary>
		public virtual unsafe bool IsForceSyncLayoutRequested {
			[Register("getIsForceSyncLayoutRequested", "()Z", "GetGetIsForceSyncLayoutRequestedHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod("getIsForceSyncLayoutRequested.()Z", this, null);
			}
		}

		/// <summary>
		/// Callback factory for getLastVisibleItem, mirroring the first-visible one.
		/// </summary>
		static Delegate GetGetLastVisibleItemHandler() {
			if (cb_getLastVisibleItem == null)
				cb_getLastVisibleItem = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetLastVisibleItem));
			return cb_getLastVisibleItem;
		}
		/// <summary>
		/// Borrowed peer lookup, then a fresh local reference for the Java caller, exactly as for
		/// the first visible item.
		/// </summary>
		static IntPtr n_GetLastVisibleItem(IntPtr jnienv, IntPtr native__this) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.LastVisibleItem);
		}
		/// <summary>
		/// Fetched from Java on each read; nothing is cached on the managed side.
		/// </summary>
		public virtual unsafe LayoutElement LastVisibleItem {
			[Register("getLastVisibleItem", "()Lcom/devexpress/dxlistview/layouts/LayoutElement;", "GetGetLastVisibleItemHandler")]
			get {
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getLastVisibleItem.()Lcom/devexpress/dxlistview/layouts/LayoutElement;", this, null);
				return Java.Lang.Object.GetObject<LayoutElement>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback factory for getLayouts.
		/// </summary>
		static Delegate GetGetLayoutsHandler() {
			if (cb_getLayouts == null)
				cb_getLayouts = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetLayouts));
			return cb_getLayouts;
		}
		/// <summary>
		/// Converts whatever SparseArray the managed property returns into a local reference for
		/// Java.
		/// </summary>
		static IntPtr n_GetLayouts(IntPtr jnienv, IntPtr native__this) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.Layouts);
		}
		/// <summary>
		/// Returns the non-generic Android SparseArray, so values come out as Java objects that the
		/// caller must cast.
		/// </summary>
		public virtual unsafe SparseArray Layouts {
			[Register("getLayouts", "()Landroid/util/SparseArray;", "GetGetLayoutsHandler")]
			get {
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getLayouts.()Landroid/util/SparseArray;", this, null);
				return Java.Lang.Object.GetObject<SparseArray>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback factory for getOwner.
		/// </summary>
		static Delegate GetGetOwnerHandler() {
			if (cb_getOwner == null)
				cb_getOwner = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetOwner));
			return cb_getOwner;
		}
		/// <summary>
		/// Owner is an interface, and ToLocalJniHandle accepts it because binding interfaces are
		/// Java objects.
		/// </summary>
		static IntPtr n_GetOwner(IntPtr jnienv, IntPtr native__this) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.Owner);
		}
		/// <summary>
		/// Callback factory for setOwner.
		/// </summary>
		static Delegate GetSetOwner_Lcom_devexpress_dxlistview_IVirtualScrollLayoutOwner_Handler() {
			if (cb_setOwner_Lcom_devexpress_dxlistview_IVirtualScrollLayoutOwner_ == null)
				cb_setOwner_Lcom_devexpress_dxlistview_IVirtualScrollLayoutOwner_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetOwner_Lcom_devexpress_dxlistview_IVirtualScrollLayoutOwner_));
			return cb_setOwner_Lcom_devexpress_dxlistview_IVirtualScrollLayoutOwner_;
		}
		/// <summary>
		/// GetObject for an interface type yields a managed view of the Java object, whether or not
		/// it was created from C#.
		/// </summary>
		static void n_SetOwner_Lcom_devexpress_dxlistview_IVirtualScrollLayoutOwner_(IntPtr jnienv, IntPtr native__this, IntPtr native_owner) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var owner = Java.Lang.Object.GetObject<IVirtualScrollLayoutOwner>(native_owner, JniHandleOwnership.DoNotTransfer);
			layout.Owner = owner;
		}
		/// <summary>
		/// Stored only on the Java side; both accessors are Java method calls.
		/// </summary>
		public virtual unsafe IVirtualScrollLayoutOwner Owner {
			[Register("getOwner", "()Lcom/devexpress/dxlistview/IVirtualScrollLayoutOwner;", "GetGetOwnerHandler")]
			get {
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getOwner.()Lcom/devexpress/dxlistview/IVirtualScrollLayoutOwner;", this, null);
				return Java.Lang.Object.GetObject<IVirtualScrollLayoutOwner>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setOwner", "(Lcom/devexpress/dxlistview/IVirtualScrollLayoutOwner;)V", "GetSetOwner_Lcom_devexpress_dxlistview_IVirtualScrollLayoutOwner_Handler")]
			set {
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					// The interface value is cast to Java.Lang.Object to reach its handle, so an
					// owner implemented by a C# class that does not derive from Java.Lang.Object
					// fails here with an InvalidCastException.
					args[0] = new JniArgumentValue(value == null ? IntPtr.Zero : ((Java.Lang.Object)value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod("setOwner.(Lcom/devexpress/dxlistview/IVirtualScrollLayoutOwner;)V", this, args);
				}
				finally {
					// Holds the owner wrapper alive across the call, as with the Adapter setter.
					GC.KeepAlive(value);
				}
			}
		}

		/// <summary>
		/// Callback factory for the protected getUpdatedLayouts.
		/// </summary>
		static Delegate GetGetUpdatedLayoutsHandler() {
			if (cb_getUpdatedLayouts == null)
				cb_getUpdatedLayouts = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetUpdatedLayouts));
			return cb_getUpdatedLayouts;
		}
		/// <summary>
		/// Same handling as n_GetLayouts, but it reads the protected UpdatedLayouts property.
		/// </summary>
		static IntPtr n_GetUpdatedLayouts(IntPtr jnienv, IntPtr native__this) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.UpdatedLayouts);
		}
		/// <summary>
		/// Protected, so only subclasses can read or override it; it returns a non-generic
		/// SparseArray like Layouts does.
		/// </summary>
		protected virtual unsafe SparseArray UpdatedLayouts {
			[Register("getUpdatedLayouts", "()Landroid/util/SparseArray;", "GetGetUpdatedLayoutsHandler")]
			get {
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getUpdatedLayouts.()Landroid/util/SparseArray;", this, null);
				return Java.Lang.Object.GetObject<SparseArray>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Native callback factory for the five-argument addElementByIndex, kept apart from the
		/// three-argument overload further down.
		/// </summary>
		static Delegate GetAddElementByIndex_IZLandroid_graphics_Rect_IIHandler() {
			if (cb_addElementByIndex_IZLandroid_graphics_Rect_II == null)
				cb_addElementByIndex_IZLandroid_graphics_Rect_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIZLII_L(n_AddElementByIndex_IZLandroid_graphics_Rect_II));
			return cb_addElementByIndex_IZLandroid_graphics_Rect_II;
		}
		/// <summary>
		/// Unpacks Java's int, boolean, Rect, int and int arguments; only the Rect needs a wrapper,
		/// built without ownership.
		/// </summary>
		static IntPtr n_AddElementByIndex_IZLandroid_graphics_Rect_II(IntPtr jnienv, IntPtr native__this, int index, bool end, IntPtr native_viewport, int currentOffset, int avgItemHeight) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewport = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewport, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.AddElementByIndex(index, end, viewport, currentOffset, avgItemHeight));
		}
		[Register("addElementByIndex", "(IZLandroid/graphics/Rect;II)Lcom/devexpress/dxlistview/layouts/LayoutElement;", "GetAddElementByIndex_IZLandroid_graphics_Rect_IIHandler")]
		protected virtual unsafe LayoutElement AddElementByIndex(int index, bool end, global::Android.Graphics.Rect viewport, int currentOffset, int avgItemHeight) {
			try {
				// Five stack slots in descriptor order; for example index 4, end true, a viewport,
				// offset 120 and average height 40 fill slots 0 to 4 in exactly that sequence.
				JniArgumentValue* args = stackalloc JniArgumentValue[5];
				args[0] = new JniArgumentValue(index);
				args[1] = new JniArgumentValue(end);
				args[2] = new JniArgumentValue(viewport == null ? IntPtr.Zero : viewport.Handle);
				args[3] = new JniArgumentValue(currentOffset);
				args[4] = new JniArgumentValue(avgItemHeight);
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("addElementByIndex.(IZLandroid/graphics/Rect;II)Lcom/devexpress/dxlistview/layouts/LayoutElement;", this, args);
				// The returned element's local reference is taken over and freed by GetObject; a
				// null result from Java gives null.
				return Java.Lang.Object.GetObject<LayoutElement>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally {
				// Only the viewport is a Java object among the arguments, so it is the only one
				// kept alive.
				GC.KeepAlive(viewport);
			}
		}

		/// <summary>
		/// Callback factory for the three-argument addElementByIndex with descriptor
		/// (IILandroid/graphics/Rect;).
		/// </summary>
		static Delegate GetAddElementByIndex_IILandroid_graphics_Rect_Handler() {
			if (cb_addElementByIndex_IILandroid_graphics_Rect_ == null)
				cb_addElementByIndex_IILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIIL_L(n_AddElementByIndex_IILandroid_graphics_Rect_));
			return cb_addElementByIndex_IILandroid_graphics_Rect_;
		}
		/// <summary>
		/// Wraps the borrowed Rect and forwards index, view type and rect to the managed overload.
		/// </summary>
		static IntPtr n_AddElementByIndex_IILandroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, int index, int viewType, IntPtr native_rect) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var rect = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_rect, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.AddElementByIndex(index, viewType, rect));
		}
		[Register("addElementByIndex", "(IILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/layouts/LayoutElement;", "GetAddElementByIndex_IILandroid_graphics_Rect_Handler")]
		protected virtual unsafe LayoutElement AddElementByIndex(int index, int viewType, global::Android.Graphics.Rect rect) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(index);
				args[1] = new JniArgumentValue(viewType);
				args[2] = new JniArgumentValue(rect == null ? IntPtr.Zero : rect.Handle);
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("addElementByIndex.(IILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/layouts/LayoutElement;", this, args);
				return Java.Lang.Object.GetObject<LayoutElement>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally {
				GC.KeepAlive(rect);
			}
		}

		/// <summary>
		/// Callback factory for addElementByIndexToCache.
		/// </summary>
		static Delegate GetAddElementByIndexToCache_IZIHandler() {
			if (cb_addElementByIndexToCache_IZI == null)
				cb_addElementByIndexToCache_IZI = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIZI_L(n_AddElementByIndexToCache_IZI));
			return cb_addElementByIndexToCache_IZI;
		}
		/// <summary>
		/// All arguments are primitives, so the callback needs no wrapper beyond the layout itself.
		/// </summary>
		static IntPtr n_AddElementByIndexToCache_IZI(IntPtr jnienv, IntPtr native__this, int index, bool end, int currentOffset) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.AddElementByIndexToCache(index, end, currentOffset));
		}
		[Register("addElementByIndexToCache", "(IZI)Lcom/devexpress/dxlistview/layouts/LayoutElement;", "GetAddElementByIndexToCache_IZIHandler")]
		public virtual unsafe LayoutElement AddElementByIndexToCache(int index, bool end, int currentOffset) {
			JniArgumentValue* args = stackalloc JniArgumentValue[3];
			args[0] = new JniArgumentValue(index);
			args[1] = new JniArgumentValue(end);
			args[2] = new JniArgumentValue(currentOffset);
			var result = _members.InstanceMethods.InvokeVirtualObjectMethod("addElementByIndexToCache.(IZI)Lcom/devexpress/dxlistview/layouts/LayoutElement;", this, args);
			return Java.Lang.Object.GetObject<LayoutElement>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback factory for applyAdditionalLayoutAreaSize.
		/// </summary>
		static Delegate GetApplyAdditionalLayoutAreaSize_IZHandler() {
			if (cb_applyAdditionalLayoutAreaSize_IZ == null)
				cb_applyAdditionalLayoutAreaSize_IZ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIZ_V(n_ApplyAdditionalLayoutAreaSize_IZ));
			return cb_applyAdditionalLayoutAreaSize_IZ;
		}
		/// <summary>
		/// Forwards the size and direction flag unchanged to the managed method.
		/// </summary>
		static void n_ApplyAdditionalLayoutAreaSize_IZ(IntPtr jnienv, IntPtr native__this, int size, bool toEnd) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ApplyAdditionalLayoutAreaSize(size, toEnd);
		}
		[Register("applyAdditionalLayoutAreaSize", "(IZ)V", "GetApplyAdditionalLayoutAreaSize_IZHandler")]
		public virtual unsafe void ApplyAdditionalLayoutAreaSize(int size, bool toEnd) {
			JniArgumentValue* args = stackalloc JniArgumentValue[2];
			args[0] = new JniArgumentValue(size);
			args[1] = new JniArgumentValue(toEnd);
			_members.InstanceMethods.InvokeVirtualVoidMethod("applyAdditionalLayoutAreaSize.(IZ)V", this, args);
		}

		/// <summary>
		/// Callback factory for calculateAnchor.
		/// </summary>
		static Delegate GetCalculateAnchor_Landroid_graphics_Rect_IZHandler() {
			if (cb_calculateAnchor_Landroid_graphics_Rect_IZ == null)
				cb_calculateAnchor_Landroid_graphics_Rect_IZ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLIZ_L(n_CalculateAnchor_Landroid_graphics_Rect_IZ));
			return cb_calculateAnchor_Landroid_graphics_Rect_IZ;
		}
		/// <summary>
		/// Converts the borrowed viewport and forwards the average item size and scroll direction.
		/// </summary>
		static IntPtr n_CalculateAnchor_Landroid_graphics_Rect_IZ(IntPtr jnienv, IntPtr native__this, IntPtr native_viewPort, int avgItemSize, bool isScrollingToEnd) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewPort = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewPort, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.CalculateAnchor(viewPort, avgItemSize, isScrollingToEnd));
		}
		[Register("calculateAnchor", "(Landroid/graphics/Rect;IZ)Lcom/devexpress/dxlistview/layouts/LayoutAnchor;", "GetCalculateAnchor_Landroid_graphics_Rect_IZHandler")]
		protected virtual unsafe LayoutAnchor CalculateAnchor(global::Android.Graphics.Rect viewPort, int avgItemSize, bool isScrollingToEnd) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(viewPort == null ? IntPtr.Zero : viewPort.Handle);
				args[1] = new JniArgumentValue(avgItemSize);
				args[2] = new JniArgumentValue(isScrollingToEnd);
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("calculateAnchor.(Landroid/graphics/Rect;IZ)Lcom/devexpress/dxlistview/layouts/LayoutAnchor;", this, args);
				return Java.Lang.Object.GetObject<LayoutAnchor>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally {
				GC.KeepAlive(viewPort);
			}
		}

		/// <summary>
		/// Callback factory for the abstract CalculateFrameWithCurrentOffset; it is the only way
		/// Java reaches the subclass's implementation.
		/// </summary>
		static Delegate GetCalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_Handler() {
			if (cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_ == null)
				cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIIL_L(n_CalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_));
			return cb_calculateFrameWithCurrentOffset_IILandroid_graphics_Rect_;
		}
		/// <summary>
		/// Java's two ints and Rect go to the subclass, and its Rect result goes back as a new
		/// local reference.
		/// </summary>
		static IntPtr n_CalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, int elementSize, int layoutSize, IntPtr native_rect) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var rect = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_rect, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.CalculateFrameWithCurrentOffset(elementSize, layoutSize, rect));
		}

		/// <summary>
		/// Callback factory for clear.
		/// </summary>
		static Delegate GetClearHandler() {
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_Clear));
			return cb_clear;
		}
		/// <summary>
		/// Routes a Java clear() on a C# subclass to its managed Clear override.
		/// </summary>
		static void n_Clear(IntPtr jnienv, IntPtr native__this) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Clear();
		}
		[Register("clear", "()V", "GetClearHandler")]
		public virtual unsafe void Clear() {
			_members.InstanceMethods.InvokeVirtualVoidMethod("clear.()V", this, null);
		}

		/// <summary>
		/// Callback factory for clearCachedElements.
		/// </summary>
		static Delegate GetClearCachedElementsHandler() {
			if (cb_clearCachedElements == null)
				cb_clearCachedElements = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_ClearCachedElements));
			return cb_clearCachedElements;
		}
		/// <summary>
		/// Routes Java's call to the managed ClearCachedElements, which may be overridden.
		/// </summary>
		static void n_ClearCachedElements(IntPtr jnienv, IntPtr native__this) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ClearCachedElements();
		}
		[Register("clearCachedElements", "()V", "GetClearCachedElementsHandler")]
		public virtual unsafe void ClearCachedElements() {
			_members.InstanceMethods.InvokeVirtualVoidMethod("clearCachedElements.()V", this, null);
		}

		/// <summary>
		/// Callback factory for createElementByIndex.
		/// </summary>
		static Delegate GetCreateElementByIndex_IILandroid_graphics_Rect_Handler() {
			if (cb_createElementByIndex_IILandroid_graphics_Rect_ == null)
				cb_createElementByIndex_IILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIIL_L(n_CreateElementByIndex_IILandroid_graphics_Rect_));
			return cb_createElementByIndex_IILandroid_graphics_Rect_;
		}
		/// <summary>
		/// Same argument shape as the three-argument addElementByIndex, but it dispatches to
		/// CreateElementByIndex.
		/// </summary>
		static IntPtr n_CreateElementByIndex_IILandroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, int index, int viewType, IntPtr native_rect) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var rect = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_rect, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.CreateElementByIndex(index, viewType, rect));
		}
		[Register("createElementByIndex", "(IILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/layouts/LayoutElement;", "GetCreateElementByIndex_IILandroid_graphics_Rect_Handler")]
		protected virtual unsafe LayoutElement CreateElementByIndex(int index, int viewType, global::Android.Graphics.Rect rect) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(index);
				args[1] = new JniArgumentValue(viewType);
				args[2] = new JniArgumentValue(rect == null ? IntPtr.Zero : rect.Handle);
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("createElementByIndex.(IILandroid/graphics/Rect;)Lcom/devexpress/dxlistview/layouts/LayoutElement;", this, args);
				return Java.Lang.Object.GetObject<LayoutElement>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally {
				GC.KeepAlive(rect);
			}
		}

		/// <summary>
		/// Callback factory for the abstract CreatePadding.
		/// </summary>
		static Delegate GetCreatePadding_IHandler() {
			if (cb_createPadding_I == null)
				cb_createPadding_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_CreatePadding_I));
			return cb_createPadding_I;
		}
		/// <summary>
		/// The Thickness returned by the subclass is turned into a local reference for Java;
		/// returning null passes Java null on.
		/// </summary>
		static IntPtr n_CreatePadding_I(IntPtr jnienv, IntPtr native__this, int viewType) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.CreatePadding(viewType));
		}

		/// <summary>
		/// Callback factory for findElementBy.
		/// </summary>
		static Delegate GetFindElementBy_Landroid_graphics_Point_Handler() {
			if (cb_findElementBy_Landroid_graphics_Point_ == null)
				cb_findElementBy_Landroid_graphics_Point_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_FindElementBy_Landroid_graphics_Point_));
			return cb_findElementBy_Landroid_graphics_Point_;
		}
		/// <summary>
		/// Wraps the borrowed Point before asking the managed method for an element.
		/// </summary>
		static IntPtr n_FindElementBy_Landroid_graphics_Point_(IntPtr jnienv, IntPtr native__this, IntPtr native_point) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var point = Java.Lang.Object.GetObject<global::Android.Graphics.Point>(native_point, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.FindElementBy(point));
		}
		[Register("findElementBy", "(Landroid/graphics/Point;)Lcom/devexpress/dxlistview/layouts/LayoutElement;", "GetFindElementBy_Landroid_graphics_Point_Handler")]
		public virtual unsafe LayoutElement FindElementBy(global::Android.Graphics.Point point) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(point == null ? IntPtr.Zero : point.Handle);
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod("findElementBy.(Landroid/graphics/Point;)Lcom/devexpress/dxlistview/layouts/LayoutElement;", this, args);
				return Java.Lang.Object.GetObject<LayoutElement>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally {
				GC.KeepAlive(point);
			}
		}

		/// <summary>
		/// Callback factory for forceSyncLayout.
		/// </summary>
		static Delegate GetForceSyncLayout_ZHandler() {
			if (cb_forceSyncLayout_Z == null)
				cb_forceSyncLayout_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_V(n_ForceSyncLayout_Z));
			return cb_forceSyncLayout_Z;
		}
		/// <summary>
		/// Passes Java's boolean flag straight through.
		/// </summary>
		static void n_ForceSyncLayout_Z(IntPtr jnienv, IntPtr native__this, bool force) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ForceSyncLayout(force);
		}
		[Register("forceSyncLayout", "(Z)V", "GetForceSyncLayout_ZHandler")]
		public virtual unsafe void ForceSyncLayout(bool force) {
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(force);
			_members.InstanceMethods.InvokeVirtualVoidMethod("forceSyncLayout.(Z)V", this, args);
		}

		/// <summary>
		/// Callback factory for the abstract GetEndBound.
		/// </summary>
		static Delegate GetGetEndBound_Landroid_graphics_Rect_Handler() {
			if (cb_getEndBound_Landroid_graphics_Rect_ == null)
				cb_getEndBound_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_I(n_GetEndBound_Landroid_graphics_Rect_));
			return cb_getEndBound_Landroid_graphics_Rect_;
		}
		/// <summary>
		/// The int from the subclass returns to Java as is, with no handle to release.
		/// </summary>
		static int n_GetEndBound_Landroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, IntPtr native_rect) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var rect = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_rect, JniHandleOwnership.DoNotTransfer);
			return layout.GetEndBound(rect);
		}

		/// <summary>
		/// Callback factory for getItemSizeRangeByViewType.
		/// </summary>
		static Delegate GetGetItemSizeRangeByViewType_IHandler() {
			if (cb_getItemSizeRangeByViewType_I == null)
				cb_getItemSizeRangeByViewType_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_GetItemSizeRangeByViewType_I));
			return cb_getItemSizeRangeByViewType_I;
		}
		/// <summary>
		/// Converts the managed ItemSizeRange result, or null, into a Java reference.
		/// </summary>
		static IntPtr n_GetItemSizeRangeByViewType_I(IntPtr jnienv, IntPtr native__this, int viewType) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.GetItemSizeRangeByViewType(viewType));
		}
		[Register("getItemSizeRangeByViewType", "(I)Lcom/devexpress/dxlistview/layouts/ItemSizeRange;", "GetGetItemSizeRangeByViewType_IHandler")]
		public virtual unsafe ItemSizeRange GetItemSizeRangeByViewType(int viewType) {
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(viewType);
			var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getItemSizeRangeByViewType.(I)Lcom/devexpress/dxlistview/layouts/ItemSizeRange;", this, args);
			return Java.Lang.Object.GetObject<ItemSizeRange>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback factory for the abstract GetMeasureHeight.
		/// </summary>
		static Delegate GetGetMeasureHeight_IIHandler() {
			if (cb_getMeasureHeight_II == null)
				cb_getMeasureHeight_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_I(n_GetMeasureHeight_II));
			return cb_getMeasureHeight_II;
		}
		/// <summary>
		/// Forwards width and size mode in that order to the subclass and returns its int.
		/// </summary>
		static int n_GetMeasureHeight_II(IntPtr jnienv, IntPtr native__this, int width, int sizeMode) {
			return Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetMeasureHeight(width, sizeMode);
		}

		/// <summary>
		/// Callback factory for the abstract GetMeasureWidth.
		/// </summary>
		static Delegate GetGetMeasureWidth_IIHandler() {
			if (cb_getMeasureWidth_II == null)
				cb_getMeasureWidth_II = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPII_I(n_GetMeasureWidth_II));
			return cb_getMeasureWidth_II;
		}
		/// <summary>
		/// Forwards height and size mode to the subclass; the argument names differ from
		/// GetMeasureHeight, but the int order is the same.
		/// </summary>
		static int n_GetMeasureWidth_II(IntPtr jnienv, IntPtr native__this, int height, int sizeMode) {
			return Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetMeasureWidth(height, sizeMode);
		}

		/// <summary>
		/// Callback factory for the abstract GetMeasuredSizeForElement.
		/// </summary>
		static Delegate GetGetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_ZHandler() {
			if (cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z == null)
				cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLLZ_I(n_GetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z));
			return cb_getMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z;
		}
		/// <summary>
		/// Builds borrowed wrappers for the element and the rect; the boolean needs no conversion.
		/// </summary>
		static int n_GetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_item, IntPtr native_rect, bool end) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var item = Java.Lang.Object.GetObject<LayoutElement>(native_item, JniHandleOwnership.DoNotTransfer);
			var rect = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_rect, JniHandleOwnership.DoNotTransfer);
			return layout.GetMeasuredSizeForElement(item, rect, end);
		}

		/// <summary>
		/// Callback factory for getPaddingByViewType.
		/// </summary>
		static Delegate GetGetPaddingByViewType_IHandler() {
			if (cb_getPaddingByViewType_I == null)
				cb_getPaddingByViewType_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_GetPaddingByViewType_I));
			return cb_getPaddingByViewType_I;
		}
		/// <summary>
		/// Returns the managed Thickness to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetPaddingByViewType_I(IntPtr jnienv, IntPtr native__this, int viewType) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(layout.GetPaddingByViewType(viewType));
		}
		[Register("getPaddingByViewType", "(I)Lcom/devexpress/dxlistview/layouts/Thickness;", "GetGetPaddingByViewType_IHandler")]
		public virtual unsafe Thickness GetPaddingByViewType(int viewType) {
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(viewType);
			var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getPaddingByViewType.(I)Lcom/devexpress/dxlistview/layouts/Thickness;", this, args);
			return Java.Lang.Object.GetObject<Thickness>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback factory for the abstract GetSize.
		/// </summary>
		static Delegate GetGetSize_Landroid_graphics_Rect_Handler() {
			if (cb_getSize_Landroid_graphics_Rect_ == null)
				cb_getSize_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_I(n_GetSize_Landroid_graphics_Rect_));
			return cb_getSize_Landroid_graphics_Rect_;
		}
		/// <summary>
		/// Wraps the borrowed Rect and returns the subclass's int unchanged.
		/// </summary>
		static int n_GetSize_Landroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, IntPtr native_rect) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var rect = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_rect, JniHandleOwnership.DoNotTransfer);
			return layout.GetSize(rect);
		}

		/// <summary>
		/// Callback factory for getSizeMeasureSpec.
		/// </summary>
		static Delegate GetGetSizeMeasureSpec_IHandler() {
			if (cb_getSizeMeasureSpec_I == null)
				cb_getSizeMeasureSpec_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_I(n_GetSizeMeasureSpec_I));
			return cb_getSizeMeasureSpec_I;
		}
		/// <summary>
		/// Java's view type in, the managed method's int out, with no references involved.
		/// </summary>
		static int n_GetSizeMeasureSpec_I(IntPtr jnienv, IntPtr native__this, int viewType) {
			return Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetSizeMeasureSpec(viewType);
		}
		[Register("getSizeMeasureSpec", "(I)I", "GetGetSizeMeasureSpec_IHandler")]
		protected virtual unsafe int GetSizeMeasureSpec(int viewType) {
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(viewType);
			return _members.InstanceMethods.InvokeVirtualInt32Method("getSizeMeasureSpec.(I)I", this, args);
		}

		/// <summary>
		/// Callback factory for the abstract GetStartBound.
		/// </summary>
		static Delegate GetGetStartBound_Landroid_graphics_Rect_Handler() {
			if (cb_getStartBound_Landroid_graphics_Rect_ == null)
				cb_getStartBound_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_I(n_GetStartBound_Landroid_graphics_Rect_));
			return cb_getStartBound_Landroid_graphics_Rect_;
		}
		/// <summary>
		/// Same shape as the GetEndBound callback, dispatching to GetStartBound.
		/// </summary>
		static int n_GetStartBound_Landroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, IntPtr native_rect) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var rect = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_rect, JniHandleOwnership.DoNotTransfer);
			return layout.GetStartBound(rect);
		}

		/// <summary>
		/// Callback factory for layoutSubviews.
		/// </summary>
		static Delegate GetLayoutSubviews_Landroid_graphics_Rect_Handler() {
			if (cb_layoutSubviews_Landroid_graphics_Rect_ == null)
				cb_layoutSubviews_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_LayoutSubviews_Landroid_graphics_Rect_));
			return cb_layoutSubviews_Landroid_graphics_Rect_;
		}
		/// <summary>
		/// Wraps the borrowed viewport and forwards it to the managed LayoutSubviews.
		/// </summary>
		static void n_LayoutSubviews_Landroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, IntPtr native_viewport) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewport = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewport, JniHandleOwnership.DoNotTransfer);
			layout.LayoutSubviews(viewport);
		}
		[Register("layoutSubviews", "(Landroid/graphics/Rect;)V", "GetLayoutSubviews_Landroid_graphics_Rect_Handler")]
		public virtual unsafe void LayoutSubviews(global::Android.Graphics.Rect viewport) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(viewport == null ? IntPtr.Zero : viewport.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("layoutSubviews.(Landroid/graphics/Rect;)V", this, args);
			}
			finally {
				GC.KeepAlive(viewport);
			}
		}

		/// <summary>
		/// Callback factory for the abstract MeasureView.
		/// </summary>
		static Delegate GetMeasureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_Handler() {
			if (cb_measureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_ == null)
				cb_measureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPILL_V(n_MeasureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_));
			return cb_measureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_;
		}
		/// <summary>
		/// Wraps the View and DXSize without taking ownership, since both references belong to the
		/// Java caller for the length of the call.
		/// </summary>
		static void n_MeasureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_(IntPtr jnienv, IntPtr native__this, int sizeMode, IntPtr native_view, IntPtr native_size) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var view = Java.Lang.Object.GetObject<global::Android.Views.View>(native_view, JniHandleOwnership.DoNotTransfer);
			var size = Java.Lang.Object.GetObject<DXSize>(native_size, JniHandleOwnership.DoNotTransfer);
			layout.MeasureView(sizeMode, view, size);
		}

		/// <summary>
		/// Callback factory for moveLayoutItems.
		/// </summary>
		static Delegate GetMoveLayoutItems_Landroid_graphics_Point_Handler() {
			if (cb_moveLayoutItems_Landroid_graphics_Point_ == null)
				cb_moveLayoutItems_Landroid_graphics_Point_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_MoveLayoutItems_Landroid_graphics_Point_));
			return cb_moveLayoutItems_Landroid_graphics_Point_;
		}
		/// <summary>
		/// Wraps the borrowed correction point and forwards it.
		/// </summary>
		static void n_MoveLayoutItems_Landroid_graphics_Point_(IntPtr jnienv, IntPtr native__this, IntPtr native_correction) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var correction = Java.Lang.Object.GetObject<global::Android.Graphics.Point>(native_correction, JniHandleOwnership.DoNotTransfer);
			layout.MoveLayoutItems(correction);
		}
		[Register("moveLayoutItems", "(Landroid/graphics/Point;)V", "GetMoveLayoutItems_Landroid_graphics_Point_Handler")]
		protected virtual unsafe void MoveLayoutItems(global::Android.Graphics.Point correction) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(correction == null ? IntPtr.Zero : correction.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("moveLayoutItems.(Landroid/graphics/Point;)V", this, args);
			}
			finally {
				GC.KeepAlive(correction);
			}
		}

		/// <summary>
		/// Callback factory for removeElement.
		/// </summary>
		static Delegate GetRemoveElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Handler() {
			if (cb_removeElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ == null)
				cb_removeElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_RemoveElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_));
			return cb_removeElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_;
		}
		/// <summary>
		/// Wraps the borrowed element before the managed RemoveElement runs.
		/// </summary>
		static void n_RemoveElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_(IntPtr jnienv, IntPtr native__this, IntPtr native_item) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var item = Java.Lang.Object.GetObject<LayoutElement>(native_item, JniHandleOwnership.DoNotTransfer);
			layout.RemoveElement(item);
		}
		[Register("removeElement", "(Lcom/devexpress/dxlistview/layouts/LayoutElement;)V", "GetRemoveElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Handler")]
		protected virtual unsafe void RemoveElement(LayoutElement item) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(item == null ? IntPtr.Zero : item.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("removeElement.(Lcom/devexpress/dxlistview/layouts/LayoutElement;)V", this, args);
			}
			finally {
				GC.KeepAlive(item);
			}
		}

		/// <summary>
		/// Callback factory for removeInvisibleItems.
		/// </summary>
		static Delegate GetRemoveInvisibleItems_Landroid_graphics_Rect_Handler() {
			if (cb_removeInvisibleItems_Landroid_graphics_Rect_ == null)
				cb_removeInvisibleItems_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_RemoveInvisibleItems_Landroid_graphics_Rect_));
			return cb_removeInvisibleItems_Landroid_graphics_Rect_;
		}
		/// <summary>
		/// Forwards the borrowed viewport Rect to the managed method.
		/// </summary>
		static void n_RemoveInvisibleItems_Landroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, IntPtr native_viewPort) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewPort = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewPort, JniHandleOwnership.DoNotTransfer);
			layout.RemoveInvisibleItems(viewPort);
		}
		[Register("removeInvisibleItems", "(Landroid/graphics/Rect;)V", "GetRemoveInvisibleItems_Landroid_graphics_Rect_Handler")]
		protected virtual unsafe void RemoveInvisibleItems(global::Android.Graphics.Rect viewPort) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(viewPort == null ? IntPtr.Zero : viewPort.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("removeInvisibleItems.(Landroid/graphics/Rect;)V", this, args);
			}
			finally {
				GC.KeepAlive(viewPort);
			}
		}

		/// <summary>
		/// Callback factory for reset.
		/// </summary>
		static Delegate GetResetHandler() {
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_Reset));
			return cb_reset;
		}
		/// <summary>
		/// Routes Java's reset() to the managed Reset, so a C# override sees resets started from
		/// Java too.
		/// </summary>
		static void n_Reset(IntPtr jnienv, IntPtr native__this) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Reset();
		}
		[Register("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset() {
			_members.InstanceMethods.InvokeVirtualVoidMethod("reset.()V", this, null);
		}

		/// <summary>
		/// Callback factory for resetAdditionalLayoutAreaSize.
		/// </summary>
		static Delegate GetResetAdditionalLayoutAreaSizeHandler() {
			if (cb_resetAdditionalLayoutAreaSize == null)
				cb_resetAdditionalLayoutAreaSize = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_ResetAdditionalLayoutAreaSize));
			return cb_resetAdditionalLayoutAreaSize;
		}
		/// <summary>
		/// Routes Java's call to the managed override, if any.
		/// </summary>
		static void n_ResetAdditionalLayoutAreaSize(IntPtr jnienv, IntPtr native__this) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ResetAdditionalLayoutAreaSize();
		}
		[Register("resetAdditionalLayoutAreaSize", "()V", "GetResetAdditionalLayoutAreaSizeHandler")]
		public virtual unsafe void ResetAdditionalLayoutAreaSize() {
			_members.InstanceMethods.InvokeVirtualVoidMethod("resetAdditionalLayoutAreaSize.()V", this, null);
		}

		/// <summary>
		/// Callback factory for the abstract ResetExtentSize.
		/// </summary>
		static Delegate GetResetExtentSize_Landroid_graphics_Rect_Handler() {
			if (cb_resetExtentSize_Landroid_graphics_Rect_ == null)
				cb_resetExtentSize_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_ResetExtentSize_Landroid_graphics_Rect_));
			return cb_resetExtentSize_Landroid_graphics_Rect_;
		}
		/// <summary>
		/// Wraps the borrowed viewport for the subclass's implementation.
		/// </summary>
		static void n_ResetExtentSize_Landroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, IntPtr native_viewport) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewport = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewport, JniHandleOwnership.DoNotTransfer);
			layout.ResetExtentSize(viewport);
		}

		/// <summary>
		/// Callback factory for setItemSizeRangeByViewType.
		/// </summary>
		static Delegate GetSetItemSizeRangeByViewType_ILcom_devexpress_dxlistview_layouts_ItemSizeRange_Handler() {
			if (cb_setItemSizeRangeByViewType_ILcom_devexpress_dxlistview_layouts_ItemSizeRange_ == null)
				cb_setItemSizeRangeByViewType_ILcom_devexpress_dxlistview_layouts_ItemSizeRange_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIL_V(n_SetItemSizeRangeByViewType_ILcom_devexpress_dxlistview_layouts_ItemSizeRange_));
			return cb_setItemSizeRangeByViewType_ILcom_devexpress_dxlistview_layouts_ItemSizeRange_;
		}
		/// <summary>
		/// Wraps the borrowed range before forwarding it with the view type.
		/// </summary>
		static void n_SetItemSizeRangeByViewType_ILcom_devexpress_dxlistview_layouts_ItemSizeRange_(IntPtr jnienv, IntPtr native__this, int viewType, IntPtr native_range) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var range = Java.Lang.Object.GetObject<ItemSizeRange>(native_range, JniHandleOwnership.DoNotTransfer);
			layout.SetItemSizeRangeByViewType(viewType, range);
		}
		[Register("setItemSizeRangeByViewType", "(ILcom/devexpress/dxlistview/layouts/ItemSizeRange;)V", "GetSetItemSizeRangeByViewType_ILcom_devexpress_dxlistview_layouts_ItemSizeRange_Handler")]
		public virtual unsafe void SetItemSizeRangeByViewType(int viewType, ItemSizeRange range) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(viewType);
				args[1] = new JniArgumentValue(range == null ? IntPtr.Zero : range.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("setItemSizeRangeByViewType.(ILcom/devexpress/dxlistview/layouts/ItemSizeRange;)V", this, args);
			}
			finally {
				GC.KeepAlive(range);
			}
		}

		/// <summary>
		/// Callback factory for setRecycleListener.
		/// </summary>
		static Delegate GetSetRecycleListener_Lcom_devexpress_dxlistview_swipes_RecycleListener_Handler() {
			if (cb_setRecycleListener_Lcom_devexpress_dxlistview_swipes_RecycleListener_ == null)
				cb_setRecycleListener_Lcom_devexpress_dxlistview_swipes_RecycleListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetRecycleListener_Lcom_devexpress_dxlistview_swipes_RecycleListener_));
			return cb_setRecycleListener_Lcom_devexpress_dxlistview_swipes_RecycleListener_;
		}
		/// <summary>
		/// The listener arrives as a Java object and is viewed through the IRecycleListener
		/// interface.
		/// </summary>
		static void n_SetRecycleListener_Lcom_devexpress_dxlistview_swipes_RecycleListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_recycleListener) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var recycleListener = Java.Lang.Object.GetObject<IRecycleListener>(native_recycleListener, JniHandleOwnership.DoNotTransfer);
			layout.SetRecycleListener(recycleListener);
		}
		[Register("setRecycleListener", "(Lcom/devexpress/dxlistview/swipes/RecycleListener;)V", "GetSetRecycleListener_Lcom_devexpress_dxlistview_swipes_RecycleListener_Handler")]
		public virtual unsafe void SetRecycleListener(IRecycleListener recycleListener) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(recycleListener == null ? IntPtr.Zero : ((Java.Lang.Object)recycleListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("setRecycleListener.(Lcom/devexpress/dxlistview/swipes/RecycleListener;)V", this, args);
			}
			finally {
				GC.KeepAlive(recycleListener);
			}
		}

		/// <summary>
		/// Callback factory for the abstract UpdateContentOffsetCorrection.
		/// </summary>
		static Delegate GetUpdateContentOffsetCorrection_IHandler() {
			if (cb_updateContentOffsetCorrection_I == null)
				cb_updateContentOffsetCorrection_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_UpdateContentOffsetCorrection_I));
			return cb_updateContentOffsetCorrection_I;
		}
		/// <summary>
		/// Passes the int offset straight to the subclass.
		/// </summary>
		static void n_UpdateContentOffsetCorrection_I(IntPtr jnienv, IntPtr native__this, int offset) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).UpdateContentOffsetCorrection(offset);
		}

		/// <summary>
		/// Callback factory for the abstract UpdateExtentSize.
		/// </summary>
		static Delegate GetUpdateExtentSize_IIILandroid_graphics_Rect_Handler() {
			if (cb_updateExtentSize_IIILandroid_graphics_Rect_ == null)
				cb_updateExtentSize_IIILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIIIL_V(n_UpdateExtentSize_IIILandroid_graphics_Rect_));
			return cb_updateExtentSize_IIILandroid_graphics_Rect_;
		}
		/// <summary>
		/// Converts only the viewport; the three ints pass through in descriptor order.
		/// </summary>
		static void n_UpdateExtentSize_IIILandroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, int width, int height, int exclusiveHeight, IntPtr native_viewport) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewport = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewport, JniHandleOwnership.DoNotTransfer);
			layout.UpdateExtentSize(width, height, exclusiveHeight, viewport);
		}

		/// <summary>
		/// Callback factory for updateExtentSizeAndCorrection.
		/// </summary>
		static Delegate GetUpdateExtentSizeAndCorrection_Landroid_graphics_Rect_IHandler() {
			if (cb_updateExtentSizeAndCorrection_Landroid_graphics_Rect_I == null)
				cb_updateExtentSizeAndCorrection_Landroid_graphics_Rect_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLI_V(n_UpdateExtentSizeAndCorrection_Landroid_graphics_Rect_I));
			return cb_updateExtentSizeAndCorrection_Landroid_graphics_Rect_I;
		}
		/// <summary>
		/// Wraps the borrowed viewport and forwards it with the average item size.
		/// </summary>
		static void n_UpdateExtentSizeAndCorrection_Landroid_graphics_Rect_I(IntPtr jnienv, IntPtr native__this, IntPtr native_viewport, int avgItemSize) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewport = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewport, JniHandleOwnership.DoNotTransfer);
			layout.UpdateExtentSizeAndCorrection(viewport, avgItemSize);
		}
		[Register("updateExtentSizeAndCorrection", "(Landroid/graphics/Rect;I)V", "GetUpdateExtentSizeAndCorrection_Landroid_graphics_Rect_IHandler")]
		protected virtual unsafe void UpdateExtentSizeAndCorrection(global::Android.Graphics.Rect viewport, int avgItemSize) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(viewport == null ? IntPtr.Zero : viewport.Handle);
				args[1] = new JniArgumentValue(avgItemSize);
				_members.InstanceMethods.InvokeVirtualVoidMethod("updateExtentSizeAndCorrection.(Landroid/graphics/Rect;I)V", this, args);
			}
			finally {
				GC.KeepAlive(viewport);
			}
		}

		/// <summary>
		/// Callback factory for updateGroupItemPadding.
		/// </summary>
		static Delegate GetUpdateGroupItemPadding_IHandler() {
			if (cb_updateGroupItemPadding_I == null)
				cb_updateGroupItemPadding_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_UpdateGroupItemPadding_I));
			return cb_updateGroupItemPadding_I;
		}
		/// <summary>
		/// Forwards the spacing value to the managed method unchanged.
		/// </summary>
		static void n_UpdateGroupItemPadding_I(IntPtr jnienv, IntPtr native__this, int itemSpacing) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).UpdateGroupItemPadding(itemSpacing);
		}
		[Register("updateGroupItemPadding", "(I)V", "GetUpdateGroupItemPadding_IHandler")]
		public virtual unsafe void UpdateGroupItemPadding(int itemSpacing) {
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(itemSpacing);
			_members.InstanceMethods.InvokeVirtualVoidMethod("updateGroupItemPadding.(I)V", this, args);
		}

		/// <summary>
		/// Callback factory for updateItemPadding.
		/// </summary>
		static Delegate GetUpdateItemPadding_IHandler() {
			if (cb_updateItemPadding_I == null)
				cb_updateItemPadding_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_UpdateItemPadding_I));
			return cb_updateItemPadding_I;
		}
		/// <summary>
		/// Forwards the spacing value unchanged, in parallel with the group-item variant.
		/// </summary>
		static void n_UpdateItemPadding_I(IntPtr jnienv, IntPtr native__this, int itemSpacing) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).UpdateItemPadding(itemSpacing);
		}
		[Register("updateItemPadding", "(I)V", "GetUpdateItemPadding_IHandler")]
		public virtual unsafe void UpdateItemPadding(int itemSpacing) {
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(itemSpacing);
			_members.InstanceMethods.InvokeVirtualVoidMethod("updateItemPadding.(I)V", this, args);
		}

		/// <summary>
		/// Callback factory for the argument-less updateItems.
		/// </summary>
		static Delegate GetUpdateItemsHandler() {
			if (cb_updateItems == null)
				cb_updateItems = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_UpdateItems));
			return cb_updateItems;
		}
		/// <summary>
		/// Routes Java's updateItems() to the managed no-argument overload only.
		/// </summary>
		static void n_UpdateItems(IntPtr jnienv, IntPtr native__this) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).UpdateItems();
		}
		[Register("updateItems", "()V", "GetUpdateItemsHandler")]
		public virtual unsafe void UpdateItems() {
			_members.InstanceMethods.InvokeVirtualVoidMethod("updateItems.()V", this, null);
		}

		/// <summary>
		/// Callback factory for updateItems(Z).
		/// </summary>
		static Delegate GetUpdateItems_ZHandler() {
			if (cb_updateItems_Z == null)
				cb_updateItems_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_V(n_UpdateItems_Z));
			return cb_updateItems_Z;
		}
		/// <summary>
		/// Passes the single boolean to the one-argument managed overload.
		/// </summary>
		static void n_UpdateItems_Z(IntPtr jnienv, IntPtr native__this, bool fromStartToEnd) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).UpdateItems(fromStartToEnd);
		}
		[Register("updateItems", "(Z)V", "GetUpdateItems_ZHandler")]
		public virtual unsafe void UpdateItems(bool fromStartToEnd) {
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(fromStartToEnd);
			_members.InstanceMethods.InvokeVirtualVoidMethod("updateItems.(Z)V", this, args);
		}

		/// <summary>
		/// Callback factory for updateItems(ZZ).
		/// </summary>
		static Delegate GetUpdateItems_ZZHandler() {
			if (cb_updateItems_ZZ == null)
				cb_updateItems_ZZ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZZ_V(n_UpdateItems_ZZ));
			return cb_updateItems_ZZ;
		}
		/// <summary>
		/// Passes both booleans, in order, to the two-argument managed overload.
		/// </summary>
		static void n_UpdateItems_ZZ(IntPtr jnienv, IntPtr native__this, bool toEnd, bool allowCalculation) {
			Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).UpdateItems(toEnd, allowCalculation);
		}
		[Register("updateItems", "(ZZ)V", "GetUpdateItems_ZZHandler")]
		public virtual unsafe void UpdateItems(bool toEnd, bool allowCalculation) {
			JniArgumentValue* args = stackalloc JniArgumentValue[2];
			args[0] = new JniArgumentValue(toEnd);
			args[1] = new JniArgumentValue(allowCalculation);
			_members.InstanceMethods.InvokeVirtualVoidMethod("updateItems.(ZZ)V", this, args);
		}

		/// <summary>
		/// Callback factory for updateLayoutAnchor.
		/// </summary>
		static Delegate GetUpdateLayoutAnchor_ILandroid_graphics_Rect_Handler() {
			if (cb_updateLayoutAnchor_ILandroid_graphics_Rect_ == null)
				cb_updateLayoutAnchor_ILandroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIL_V(n_UpdateLayoutAnchor_ILandroid_graphics_Rect_));
			return cb_updateLayoutAnchor_ILandroid_graphics_Rect_;
		}
		/// <summary>
		/// Wraps the borrowed viewport and forwards it with the index.
		/// </summary>
		static void n_UpdateLayoutAnchor_ILandroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, int index, IntPtr native_viewport) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewport = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewport, JniHandleOwnership.DoNotTransfer);
			layout.UpdateLayoutAnchor(index, viewport);
		}
		[Register("updateLayoutAnchor", "(ILandroid/graphics/Rect;)V", "GetUpdateLayoutAnchor_ILandroid_graphics_Rect_Handler")]
		public virtual unsafe void UpdateLayoutAnchor(int index, global::Android.Graphics.Rect viewport) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(index);
				args[1] = new JniArgumentValue(viewport == null ? IntPtr.Zero : viewport.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("updateLayoutAnchor.(ILandroid/graphics/Rect;)V", this, args);
			}
			finally {
				GC.KeepAlive(viewport);
			}
		}

		/// <summary>
		/// Callback factory for updateLayoutElement.
		/// </summary>
		static Delegate GetUpdateLayoutElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ZLandroid_graphics_Rect_IHandler() {
			if (cb_updateLayoutElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ZLandroid_graphics_Rect_I == null)
				cb_updateLayoutElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ZLandroid_graphics_Rect_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLZLI_V(n_UpdateLayoutElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ZLandroid_graphics_Rect_I));
			return cb_updateLayoutElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ZLandroid_graphics_Rect_I;
		}
		/// <summary>
		/// Two of the four Java arguments are objects, and both are wrapped without ownership.
		/// </summary>
		static void n_UpdateLayoutElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ZLandroid_graphics_Rect_I(IntPtr jnienv, IntPtr native__this, IntPtr native_element, bool end, IntPtr native_viewport, int currentOffset) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var element = Java.Lang.Object.GetObject<LayoutElement>(native_element, JniHandleOwnership.DoNotTransfer);
			var viewport = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewport, JniHandleOwnership.DoNotTransfer);
			layout.UpdateLayoutElement(element, end, viewport, currentOffset);
		}
		[Register("updateLayoutElement", "(Lcom/devexpress/dxlistview/layouts/LayoutElement;ZLandroid/graphics/Rect;I)V", "GetUpdateLayoutElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_ZLandroid_graphics_Rect_IHandler")]
		protected virtual unsafe void UpdateLayoutElement(LayoutElement element, bool end, global::Android.Graphics.Rect viewport, int currentOffset) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[4];
				args[0] = new JniArgumentValue(element == null ? IntPtr.Zero : element.Handle);
				args[1] = new JniArgumentValue(end);
				args[2] = new JniArgumentValue(viewport == null ? IntPtr.Zero : viewport.Handle);
				args[3] = new JniArgumentValue(currentOffset);
				_members.InstanceMethods.InvokeVirtualVoidMethod("updateLayoutElement.(Lcom/devexpress/dxlistview/layouts/LayoutElement;ZLandroid/graphics/Rect;I)V", this, args);
			}
			finally {
				// Both object arguments are kept alive, since either wrapper could otherwise be
				// collected while Java still uses its handle.
				GC.KeepAlive(element);
				GC.KeepAlive(viewport);
			}
		}

		/// <summary>
		/// Callback factory for updateTempViewPort.
		/// </summary>
		static Delegate GetUpdateTempViewPort_Landroid_graphics_Rect_Handler() {
			if (cb_updateTempViewPort_Landroid_graphics_Rect_ == null)
				cb_updateTempViewPort_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_UpdateTempViewPort_Landroid_graphics_Rect_));
			return cb_updateTempViewPort_Landroid_graphics_Rect_;
		}
		/// <summary>
		/// Wraps the borrowed viewport and forwards it to the managed method.
		/// </summary>
		static void n_UpdateTempViewPort_Landroid_graphics_Rect_(IntPtr jnienv, IntPtr native__this, IntPtr native_viewport) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var viewport = Java.Lang.Object.GetObject<global::Android.Graphics.Rect>(native_viewport, JniHandleOwnership.DoNotTransfer);
			layout.UpdateTempViewPort(viewport);
		}
		[Register("updateTempViewPort", "(Landroid/graphics/Rect;)V", "GetUpdateTempViewPort_Landroid_graphics_Rect_Handler")]
		protected virtual unsafe void UpdateTempViewPort(global::Android.Graphics.Rect viewport) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(viewport == null ? IntPtr.Zero : viewport.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("updateTempViewPort.(Landroid/graphics/Rect;)V", this, args);
			}
			finally {
				GC.KeepAlive(viewport);
			}
		}

		/// <summary>
		/// Callback factory for viewDidUpdate.
		/// </summary>
		static Delegate GetViewDidUpdate_Landroid_view_View_IHandler() {
			if (cb_viewDidUpdate_Landroid_view_View_I == null)
				cb_viewDidUpdate_Landroid_view_View_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLI_V(n_ViewDidUpdate_Landroid_view_View_I));
			return cb_viewDidUpdate_Landroid_view_View_I;
		}
		/// <summary>
		/// Wraps the borrowed View and forwards it with the index.
		/// </summary>
		static void n_ViewDidUpdate_Landroid_view_View_I(IntPtr jnienv, IntPtr native__this, IntPtr native_view, int index) {
			var layout = Java.Lang.Object.GetObject<ComplexItemsLayout>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var view = Java.Lang.Object.GetObject<global::Android.Views.View>(native_view, JniHandleOwnership.DoNotTransfer);
			layout.ViewDidUpdate(view, index);
		}
		[Register("viewDidUpdate", "(Landroid/view/View;I)V", "GetViewDidUpdate_Landroid_view_View_IHandler")]
		public virtual unsafe void ViewDidUpdate(global::Android.Views.View view, int index) {
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(view == null ? IntPtr.Zero : view.Handle);
				args[1] = new JniArgumentValue(index);
				_members.InstanceMethods.InvokeVirtualVoidMethod("viewDidUpdate.(Landroid/view/View;I)V", this, args);
			}
			finally {
				GC.KeepAlive(view);
			}
		}

		/// <summary>
		/// C# event over the single-listener Java API: every subscriber shares one implementor
		/// object, which is registered through SetRecycleListener.
		/// </summary>
		public event EventHandler<RecycleEventArgs> Recycle {
			add {
				// If the weakly held implementor is missing or collected, EventHelper creates one
				// with __CreateIRecycleListenerImplementor, installs it through SetRecycleListener
				// and stores it in the weak field; it then appends the handler to the implementor.
				EventHelper.AddEventHandler<IRecycleListener, IRecycleListenerImplementor>(
					ref weak_implementor_SetRecycleListener,
					__CreateIRecycleListenerImplementor,
					SetRecycleListener,
					implementor => implementor.Handler += value);
			}
			remove {
				// Removes the handler from the implementor; once __IsEmpty reports no handlers
				// left, it calls SetRecycleListener(null) so Java stops calling an empty listener,
				// and it drops the weak reference.
				EventHelper.RemoveEventHandler<IRecycleListener, IRecycleListenerImplementor>(
					ref weak_implementor_SetRecycleListener,
					IRecycleListenerImplementor.__IsEmpty,
					listener => SetRecycleListener(null),
					implementor => implementor.Handler -= value);
			}
		}
		/// <summary>
		/// Factory that EventHelper calls when Recycle needs a new implementor; passing this ties
		/// the implementor to this layout.
		/// </summary>
		IRecycleListenerImplementor __CreateIRecycleListenerImplementor() {
			return new IRecycleListenerImplementor(this);
		}
	}
}
