/*
 * Lets managed code call an abstract Java layout class through an object that Java created,
 * forwarding each abstract method to the Java implementation over JNI. Each override packs its
 * arguments into a stack-allocated JNI argument buffer whose order matches the Java signature. It
 * then makes a virtual Java call, looked up by a "name.signature" string, through the shared
 * static _members table. Methods that pass managed wrappers keep those wrappers alive until the
 * call returns. Methods that return objects wrap the returned local reference in a managed peer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using DevExpress.Android.CollectionView.Core;
using Java.Interop;

namespace DevExpress.Android.CollectionView.Layouts
{
    /// <summary>
    /// The Java class name here must match the one given to _members below, or method lookups would
    /// target a different class.
    /// </summary>
    [Register("com/devexpress/dxlistview/layouts/ComplexItemsLayout", DoNotGenerateAcw=true)]
    internal class ComplexItemsLayoutInvoker : global::DevExpress.Android.CollectionView.Layouts.ComplexItemsLayout
    {

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java object; transfer says whether
        /// the new peer takes over, copies or only borrows the JNI reference held in handle.
        /// </summary>
        public ComplexItemsLayoutInvoker(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }


        /// <summary>
        /// Every instance returns the same static table, so method IDs resolved once are reused by
        /// all peers of this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// This is the type registered in _members, so this returns the invoker type itself, which
        /// the base binding compares with the runtime type when choosing how to dispatch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The JNI signature reads as two ints and a Rect in, and a Rect out; the third Register
        /// value names the handler used for calls coming from Java.
        /// </summary>
        [Register("calculateFrameWithCurrentOffset", "(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", "GetCalculateFrameWithCurrentOffset_IILandroid_graphics_Rect_Handler")]
        unsafe protected override global::Android.Graphics.Rect CalculateFrameWithCurrentOffset (int elementSize, int layoutSize, global::Android.Graphics.Rect rect)
        {
            try {
                // The buffer size of three and the slot order must match the parameters in the
                // signature string, since JNI reads them by position.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
                __args [0] = new global::Java.Interop.JniArgumentValue (elementSize);
                __args [1] = new global::Java.Interop.JniArgumentValue (layoutSize);
                // A null Rect is passed as a zero handle, which Java receives as null.
                __args [2] = new global::Java.Interop.JniArgumentValue ((rect == null) ? IntPtr.Zero : rect.Handle);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("calculateFrameWithCurrentOffset.(IILandroid/graphics/Rect;)Landroid/graphics/Rect;", this, __args);
                // TransferLocalRef hands the returned local reference to the managed wrapper so it
                // is released once wrapped; a zero handle yields null rather than a wrapper.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Runs after the call even if it throws, so the Rect wrapper and its Java handle
                // cannot be collected while Java still uses it.
                global::System.GC.KeepAlive (rect);
            }
        }

        /// <summary>
        /// Only an int crosses the boundary here, so there is no wrapper to keep alive and no
        /// try/finally is needed.
        /// </summary>
        [Register("createPadding", "(I)Lcom/devexpress/dxlistview/layouts/Thickness;", "GetCreatePadding_IHandler")]
        unsafe protected override global::DevExpress.Android.CollectionView.Layouts.Thickness CreatePadding (int viewType)
        {
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (viewType);
            // InvokeAbstract performs a virtual call, so the Java subclass that actually backs
            // this object supplies the Thickness.
            var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("createPadding.(I)Lcom/devexpress/dxlistview/layouts/Thickness;", this, __args);
            return global::Java.Lang.Object.GetObject<global::DevExpress.Android.CollectionView.Layouts.Thickness> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// The "I" return type in the signature makes this an Int32 call, whose value comes back
        /// directly with no reference to release.
        /// </summary>
        [Register("getEndBound", "(Landroid/graphics/Rect;)I", "GetGetEndBound_Landroid_graphics_Rect_Handler")]
        unsafe protected override int GetEndBound (global::Android.Graphics.Rect rect)
        {
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue ((rect == null) ? IntPtr.Zero : rect.Handle);
                return _members.InstanceMethods.InvokeAbstractInt32Method ("getEndBound.(Landroid/graphics/Rect;)I", this, __args);
            } finally {
                global::System.GC.KeepAlive (rect);
            }
        }

        /// <summary>
        /// Both arguments are ints and are forwarded unchanged; how sizeMode is read is left
        /// entirely to the Java implementation.
        /// </summary>
        [Register("getMeasureHeight", "(II)I", "GetGetMeasureHeight_IIHandler")]
        unsafe public override int GetMeasureHeight (int width, int sizeMode)
        {
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
            __args [0] = new global::Java.Interop.JniArgumentValue (width);
            __args [1] = new global::Java.Interop.JniArgumentValue (sizeMode);
            return _members.InstanceMethods.InvokeAbstractInt32Method ("getMeasureHeight.(II)I", this, __args);
        }

        /// <summary>
        /// This mirrors GetMeasureHeight with the arguments swapped: the height is given and the
        /// width is computed in Java.
        /// </summary>
        [Register("getMeasureWidth", "(II)I", "GetGetMeasureWidth_IIHandler")]
        unsafe public override int GetMeasureWidth (int height, int sizeMode)
        {
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
            __args [0] = new global::Java.Interop.JniArgumentValue (height);
            __args [1] = new global::Java.Interop.JniArgumentValue (sizeMode);
            return _members.InstanceMethods.InvokeAbstractInt32Method ("getMeasureWidth.(II)I", this, __args);
        }

        /// <summary>
        /// The Z in the signature is a Java boolean, matching the bool end argument.
        /// </summary>
        [Register("getMeasuredSizeForElement", "(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I", "GetGetMeasuredSizeForElement_Lcom_devexpress_dxlistview_layouts_LayoutElement_Landroid_graphics_Rect_ZHandler")]
        unsafe protected override int GetMeasuredSizeForElement (global::DevExpress.Android.CollectionView.Layouts.LayoutElement item, global::Android.Graphics.Rect rect, bool end)
        {
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
                __args [0] = new global::Java.Interop.JniArgumentValue ((item == null) ? IntPtr.Zero : item.Handle);
                __args [1] = new global::Java.Interop.JniArgumentValue ((rect == null) ? IntPtr.Zero : rect.Handle);
                // The bool goes into the third slot, as the signature lists it last; for example,
                // item, rect and true fill slots 0, 1 and 2.
                __args [2] = new global::Java.Interop.JniArgumentValue (end);
                return _members.InstanceMethods.InvokeAbstractInt32Method ("getMeasuredSizeForElement.(Lcom/devexpress/dxlistview/layouts/LayoutElement;Landroid/graphics/Rect;Z)I", this, __args);
            } finally {
                // Both object arguments are kept alive, because the call uses the handle of each
                // one.
                global::System.GC.KeepAlive (item);
                global::System.GC.KeepAlive (rect);
            }
        }

        /// <summary>
        /// This follows the same one-Rect pattern as GetEndBound and GetStartBound, differing only
        /// in the Java method it calls.
        /// </summary>
        [Register("getSize", "(Landroid/graphics/Rect;)I", "GetGetSize_Landroid_graphics_Rect_Handler")]
        unsafe protected override int GetSize (global::Android.Graphics.Rect rect)
        {
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue ((rect == null) ? IntPtr.Zero : rect.Handle);
                return _members.InstanceMethods.InvokeAbstractInt32Method ("getSize.(Landroid/graphics/Rect;)I", this, __args);
            } finally {
                global::System.GC.KeepAlive (rect);
            }
        }

        /// <summary>
        /// A null rect still makes the call and reaches Java as null; any rule about null is
        /// enforced on the Java side.
        /// </summary>
        [Register("getStartBound", "(Landroid/graphics/Rect;)I", "GetGetStartBound_Landroid_graphics_Rect_Handler")]
        unsafe protected override int GetStartBound (global::Android.Graphics.Rect rect)
        {
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue ((rect == null) ? IntPtr.Zero : rect.Handle);
                return _members.InstanceMethods.InvokeAbstractInt32Method ("getStartBound.(Landroid/graphics/Rect;)I", this, __args);
            } finally {
                global::System.GC.KeepAlive (rect);
            }
        }

        /// <summary>
        /// This returns void, so any measured result has to come back through the DXSize object
        /// Java receives, not through a return value.
        /// </summary>
        [Register("measureView", "(ILandroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V", "GetMeasureView_ILandroid_view_View_Lcom_devexpress_dxlistview_core_DXSize_Handler")]
        unsafe protected override void MeasureView (int sizeMode, global::Android.Views.View view, global::DevExpress.Android.CollectionView.Core.DXSize size)
        {
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
                __args [0] = new global::Java.Interop.JniArgumentValue (sizeMode);
                __args [1] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : view.Handle);
                __args [2] = new global::Java.Interop.JniArgumentValue ((size == null) ? IntPtr.Zero : size.Handle);
                // The View and DXSize handles refer to the same Java objects the managed wrappers
                // hold, so changes Java makes to size can be seen from managed code after the
                // call.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("measureView.(ILandroid/view/View;Lcom/devexpress/dxlistview/core/DXSize;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (view);
                global::System.GC.KeepAlive (size);
            }
        }

        /// <summary>
        /// viewport is the only object argument, so it is the only one kept alive in the finally
        /// block.
        /// </summary>
        [Register("resetExtentSize", "(Landroid/graphics/Rect;)V", "GetResetExtentSize_Landroid_graphics_Rect_Handler")]
        unsafe protected override void ResetExtentSize (global::Android.Graphics.Rect viewport)
        {
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue ((viewport == null) ? IntPtr.Zero : viewport.Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod ("resetExtentSize.(Landroid/graphics/Rect;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (viewport);
            }
        }

        /// <summary>
        /// This is a fire-and-forget void call with a primitive argument, so it needs no cleanup.
        /// </summary>
        [Register("updateContentOffsetCorrection", "(I)V", "GetUpdateContentOffsetCorrection_IHandler")]
        unsafe protected override void UpdateContentOffsetCorrection (int offset)
        {
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new global::Java.Interop.JniArgumentValue (offset);
            _members.InstanceMethods.InvokeAbstractVoidMethod ("updateContentOffsetCorrection.(I)V", this, __args);
        }

        /// <summary>
        /// The four slots follow the order of the (IIILandroid/graphics/Rect;)V signature: width,
        /// height and exclusiveHeight, then viewport.
        /// </summary>
        [Register("updateExtentSize", "(IIILandroid/graphics/Rect;)V", "GetUpdateExtentSize_IIILandroid_graphics_Rect_Handler")]
        unsafe protected override void UpdateExtentSize (int width, int height, int exclusiveHeight, global::Android.Graphics.Rect viewport)
        {
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
                __args [0] = new global::Java.Interop.JniArgumentValue (width);
                __args [1] = new global::Java.Interop.JniArgumentValue (height);
                // Swapping the int slots would not fail, since all three are ints; it would
                // silently send the wrong values to Java.
                __args [2] = new global::Java.Interop.JniArgumentValue (exclusiveHeight);
                __args [3] = new global::Java.Interop.JniArgumentValue ((viewport == null) ? IntPtr.Zero : viewport.Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod ("updateExtentSize.(IIILandroid/graphics/Rect;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (viewport);
            }
        }

        /// <summary>
        /// This is created once per type and holds the JNI class and cached method IDs that every
        /// forwarding method here looks up by "name.signature" string.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/devexpress/dxlistview/layouts/ComplexItemsLayout", typeof (ComplexItemsLayoutInvoker));

    }
}
