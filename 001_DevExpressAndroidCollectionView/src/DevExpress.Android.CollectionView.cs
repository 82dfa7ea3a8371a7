/*
 * Declares C# views of four Java interfaces from a Java list-view library, so .NET for Android
 * code can call Java objects through them or implement them in managed code. Each interface
 * extends IJavaObject, and each member carries a Register attribute with three parts: the Java
 * method name, its JNI type signature, and a connector string naming a handler on the matching
 * Invoker type. When Java calls a method on a managed implementation, the runtime follows that
 * connector to reach the C# member. When managed code receives a Java instance, the Invoker named
 * in the type-level RegisterAttribute wraps it. The interfaces share no state. They split the
 * list's contract into listener callbacks, load-more control, layout-owner notifications and the
 * scrolling view's own operations.
 */
namespace DevExpress.Android.CollectionView {
	/// <summary>
	/// The first argument is the JNI class name in slash form, and the runtime looks up the Java
	/// interface by it, so it must match the Java package exactly. The third argument names the
	/// Invoker type, qualified by namespace, that wraps Java instances of this interface.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/devexpress/dxlistview/ListViewListener", "", "DevExpress.Android.CollectionView.IListViewListenerInvoker")]
	public interface IListViewListener : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// "(II)Z" means two Java ints in and a boolean out, which matches int p0, int p1 and bool.
		/// If the C# parameter list changes, this signature and the connector's _II suffix must
		/// change with it, or the JNI method lookup fails.
		/// </summary>
		[global::Android.Runtime.Register ("canDrop", "(II)Z", "GetCanDrop_IIHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		bool CanDrop (int p0, int p1);

		/// <summary>
		/// "()Z" takes no arguments and returns a boolean. The connector has no parameter suffix
		/// because the Java method has no parameters.
		/// </summary>
		[global::Android.Runtime.Register ("canLoadMore", "()Z", "GetCanLoadMoreHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		bool CanLoadMore ();

		[global::Android.Runtime.Register ("canPullToRefresh", "()Z", "GetCanPullToRefreshHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		bool CanPullToRefresh ();

		/// <summary>
		/// A single int maps to "(I)Z", and the connector name gains the matching _I suffix.
		/// </summary>
		[global::Android.Runtime.Register ("canStartDrag", "(I)Z", "GetCanStartDrag_IHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		bool CanStartDrag (int p0);

		/// <summary>
		/// Drop has the same two-int shape as CanDrop but returns void, so its signature ends in V
		/// instead of Z.
		/// </summary>
		[global::Android.Runtime.Register ("drop", "(II)V", "GetDrop_IIHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		void Drop (int p0, int p1);

		/// <summary>
		/// ItemDoubleTap, ItemLongPress, ItemTap and ItemTapConfirmed all share "(I)V". They are
		/// told apart only by their Java names and connectors.
		/// </summary>
		[global::Android.Runtime.Register ("itemDoubleTap", "(I)V", "GetItemDoubleTap_IHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		void ItemDoubleTap (int p0);

		[global::Android.Runtime.Register ("itemLongPress", "(I)V", "GetItemLongPress_IHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		void ItemLongPress (int p0);

		[global::Android.Runtime.Register ("itemTap", "(I)V", "GetItemTap_IHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		void ItemTap (int p0);

		[global::Android.Runtime.Register ("itemTapConfirmed", "(I)V", "GetItemTapConfirmed_IHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		void ItemTapConfirmed (int p0);

		[global::Android.Runtime.Register ("loadMore", "()V", "GetLoadMoreHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		void LoadMore ();

		[global::Android.Runtime.Register ("pullToRefresh", "()V", "GetPullToRefreshHandler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		void PullToRefresh ();

		/// <summary>
		/// Object parameters use the L...; descriptor form. Here it is the bound
		/// ListViewScrolledEventArgs class. The connector spells out that descriptor with
		/// underscores, so renaming the Java class changes both strings.
		/// </summary>
		[global::Android.Runtime.Register ("scrolled", "(Lcom/devexpress/dxlistview/ListViewScrolledEventArgs;)V", "GetScrolled_Lcom_devexpress_dxlistview_ListViewScrolledEventArgs_Handler:DevExpress.Android.CollectionView.IListViewListenerInvoker, DevExpress.Android.CollectionView")]
		void Scrolled (global::DevExpress.Android.CollectionView.ListViewScrolledEventArgs p0);

	}

	[global::Android.Runtime.RegisterAttribute ("com/devexpress/dxlistview/LoadMoreActionProvider", "", "DevExpress.Android.CollectionView.ILoadMoreActionProviderInvoker")]
	public interface ILoadMoreActionProvider : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Java exposes only getItemsCount, so Register sits on the getter and the C# property has
		/// no setter.
		/// </summary>
		int ItemsCount {
			[global::Android.Runtime.Register ("getItemsCount", "()I", "GetGetItemsCountHandler:DevExpress.Android.CollectionView.ILoadMoreActionProviderInvoker, DevExpress.Android.CollectionView")]
			get;
		}

		/// <summary>
		/// canLoadMore and startLoadMore also appear on IVirtualScrollView. Each connector points
		/// to its own interface's Invoker, so these same-named Java methods stay separate per type.
		/// </summary>
		[global::Android.Runtime.Register ("canLoadMore", "()Z", "GetCanLoadMoreHandler:DevExpress.Android.CollectionView.ILoadMoreActionProviderInvoker, DevExpress.Android.CollectionView")]
		bool CanLoadMore ();

		[global::Android.Runtime.Register ("startLoadMore", "()V", "GetStartLoadMoreHandler:DevExpress.Android.CollectionView.ILoadMoreActionProviderInvoker, DevExpress.Android.CollectionView")]
		void StartLoadMore ();

	}

	[global::Android.Runtime.RegisterAttribute ("com/devexpress/dxlistview/IVirtualScrollLayoutOwner", "", "DevExpress.Android.CollectionView.IVirtualScrollLayoutOwnerInvoker")]
	public interface IVirtualScrollLayoutOwner : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// JNI passes arguments by position, so "(IIII)V" binds them in exactly this order: old X,
		/// new X, old Y, new Y. Swapping the C# parameters would silently swap the values.
		/// </summary>
		[global::Android.Runtime.Register ("contentOffsetChanged", "(IIII)V", "GetContentOffsetChanged_IIIIHandler:DevExpress.Android.CollectionView.IVirtualScrollLayoutOwnerInvoker, DevExpress.Android.CollectionView")]
		void ContentOffsetChanged (int oldOffsetX, int newOffsetX, int oldOffsetY, int newOffsetY);

		/// <summary>
		/// "()V" takes no arguments and returns nothing.
		/// </summary>
		[global::Android.Runtime.Register ("requestLayout", "()V", "GetRequestLayoutHandler:DevExpress.Android.CollectionView.IVirtualScrollLayoutOwnerInvoker, DevExpress.Android.CollectionView")]
		void RequestLayout ();

	}

	[global::Android.Runtime.RegisterAttribute ("com/devexpress/dxlistview/IVirtualScrollView", "", "DevExpress.Android.CollectionView.IVirtualScrollViewInvoker")]
	public interface IVirtualScrollView : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Both DXSize and MotionDirection come from the library's core subpackage, so their return
		/// descriptors use the .../core/... path rather than the package of this interface.
		/// </summary>
		global::DevExpress.Android.CollectionView.Core.DXSize ExtentContentSize {
			[global::Android.Runtime.Register ("getExtentContentSize", "()Lcom/devexpress/dxlistview/core/DXSize;", "GetGetExtentContentSizeHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
			get;
		}

		bool IsVertical {
			[global::Android.Runtime.Register ("isVertical", "()Z", "GetIsVerticalHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
			get;
		}

		global::DevExpress.Android.CollectionView.Core.MotionDirection MotionDirection {
			[global::Android.Runtime.Register ("getMotionDirection", "()Lcom/devexpress/dxlistview/core/MotionDirection;", "GetGetMotionDirectionHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
			get;
		}

		/// <summary>
		/// The Java android.graphics.Rect maps to Android.Graphics.Rect. A read-only property binds
		/// to a no-argument Java getter.
		/// </summary>
		global::Android.Graphics.Rect Viewport {
			[global::Android.Runtime.Register ("getViewport", "()Landroid/graphics/Rect;", "GetGetViewportHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
			get;
		}

		[global::Android.Runtime.Register ("canLoadMore", "()Z", "GetCanLoadMoreHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		bool CanLoadMore ();

		[global::Android.Runtime.Register ("canPullToRefresh", "()Z", "GetCanPullToRefreshHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		bool CanPullToRefresh ();

		/// <summary>
		/// Only upward scrolling has a query here. There is no matching method for the other
		/// directions.
		/// </summary>
		[global::Android.Runtime.Register ("canScrollUp", "()Z", "GetCanScrollUpHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		bool CanScrollUp ();

		/// <summary>
		/// MeasureSubviews and LayoutSubviews are separate Java calls, both "()V".
		/// </summary>
		[global::Android.Runtime.Register ("layoutSubviews", "()V", "GetLayoutSubviewsHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void LayoutSubviews ();

		[global::Android.Runtime.Register ("measureSubviews", "()V", "GetMeasureSubviewsHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void MeasureSubviews ();

		[global::Android.Runtime.Register ("onAutoScroll", "()V", "GetOnAutoScrollHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void OnAutoScroll ();

		/// <summary>
		/// OverScrolledX and OverScrolledY each take one int, scrollX or scrollY, with signature
		/// "(I)V".
		/// </summary>
		[global::Android.Runtime.Register ("overScrolledX", "(I)V", "GetOverScrolledX_IHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void OverScrolledX (int scrollX);

		[global::Android.Runtime.Register ("overScrolledY", "(I)V", "GetOverScrolledY_IHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void OverScrolledY (int scrollY);

		/// <summary>
		/// Unlike the four Raise methods below, which take the same MotionEvent and return void,
		/// this one returns a boolean, so its descriptor ends in Z.
		/// </summary>
		[global::Android.Runtime.Register ("processTouchEvent", "(Landroid/view/MotionEvent;)Z", "GetProcessTouchEvent_Landroid_view_MotionEvent_Handler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		bool ProcessTouchEvent (global::Android.Views.MotionEvent e);

		[global::Android.Runtime.Register ("raiseItemDoubleTap", "(Landroid/view/MotionEvent;)V", "GetRaiseItemDoubleTap_Landroid_view_MotionEvent_Handler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void RaiseItemDoubleTap (global::Android.Views.MotionEvent e);

		[global::Android.Runtime.Register ("raiseItemLongPress", "(Landroid/view/MotionEvent;)V", "GetRaiseItemLongPress_Landroid_view_MotionEvent_Handler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void RaiseItemLongPress (global::Android.Views.MotionEvent e);

		[global::Android.Runtime.Register ("raiseItemTap", "(Landroid/view/MotionEvent;)V", "GetRaiseItemTap_Landroid_view_MotionEvent_Handler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void RaiseItemTap (global::Android.Views.MotionEvent e);

		[global::Android.Runtime.Register ("raiseItemTapConfirmed", "(Landroid/view/MotionEvent;)V", "GetRaiseItemTapConfirmed_Landroid_view_MotionEvent_Handler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void RaiseItemTapConfirmed (global::Android.Views.MotionEvent e);

		/// <summary>
		/// ScrollBy (dx, dy) and ScrollTo (x, y) share the signature "(II)V". Java tells them apart
		/// only by name.
		/// </summary>
		[global::Android.Runtime.Register ("scrollBy", "(II)V", "GetScrollBy_IIHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void ScrollBy (int dx, int dy);

		[global::Android.Runtime.Register ("scrollTo", "(II)V", "GetScrollTo_IIHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void ScrollTo (int x, int y);

		/// <summary>
		/// Each axis has its own setter taking one int, so setting both offsets takes two calls.
		/// </summary>
		[global::Android.Runtime.Register ("setContentOffsetX", "(I)V", "GetSetContentOffsetX_IHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void SetContentOffsetX (int offsetX);

		[global::Android.Runtime.Register ("setContentOffsetY", "(I)V", "GetSetContentOffsetY_IHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void SetContentOffsetY (int offsetY);

		/// <summary>
		/// SmoothScrollBy takes a single offset, unlike the two-axis ScrollBy, so its signature is
		/// "(I)V".
		/// </summary>
		[global::Android.Runtime.Register ("smoothScrollBy", "(I)V", "GetSmoothScrollBy_IHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void SmoothScrollBy (int offset);

		[global::Android.Runtime.Register ("startLoadMore", "()V", "GetStartLoadMoreHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void StartLoadMore ();

		/// <summary>
		/// StartLoadMore and StartPullToRefresh pair by name with the CanLoadMore and
		/// CanPullToRefresh queries above. All four have no arguments.
		/// </summary>
		[global::Android.Runtime.Register ("startPullToRefresh", "()V", "GetStartPullToRefreshHandler:DevExpress.Android.CollectionView.IVirtualScrollViewInvoker, DevExpress.Android.CollectionView")]
		void StartPullToRefresh ();

	}
}
