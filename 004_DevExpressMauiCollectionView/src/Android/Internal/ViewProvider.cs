/*
 * Supplies the Android views that the native DevExpress list asks for. Each view is built from the
 * item's DataTemplate, with a DataTemplateSelector resolved against the item info, wrapped in a
 * DXViewContainer and bound to the data adapter's info for that visible index. Containers move
 * between two caches: visibleViewsCache, keyed by visible index while shown, and
 * freeTemplatedViewsCache, keyed by template after RecycleView; RequestViewByIndex reuses a pooled
 * view of the same template before creating one. Swipe queries read only the visible cache.
 * IsSwipeAllowed rebuilds each group's HiddenItems, and the swipe view, color and size lists skip
 * those items, so they reflect the latest IsSwipeAllowed call.
 */
using System;
using System.Collections.Generic;
using DevExpress.Android.CollectionView;
using DevExpress.Android.CollectionView.Core;
using DevExpress.Android.CollectionView.Swipes;
using DevExpress.Maui.CollectionView.Android.Internal;
using DevExpress.Maui.CollectionView.Internal;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using AndroidView = global::Android.Views.View;
using Boolean = Java.Lang.Boolean;
using Color = Microsoft.Maui.Graphics.Color;
using Context = global::Android.Content.Context;
using Exception = System.Exception;
using Integer = Java.Lang.Integer;
using View = Microsoft.Maui.Controls.View;
namespace DevExpress.Maui.CollectionView.Android.Internal {
	public class ViewProvider : Java.Lang.Object, IDXListItemViewProvider, IDXSwipeItemsViewProvider {
		readonly DXCollectionView collectionView;
		readonly IListViewDataAdapter dataAdapter;
		readonly Context context;
		/// <summary>
		/// Pooled containers that are off screen, grouped by the resolved template they were built
		/// from, so a reused view already has the right content; each list is used as a stack, with
		/// the last added taken first.
		/// </summary>
		readonly Dictionary<DataTemplate, List<DXViewContainer>> freeTemplatedViewsCache = new Dictionary<DataTemplate, List<DXViewContainer>>();
		/// <summary>
		/// Containers currently handed out, keyed by visible index; every swipe lookup reads only
		/// from here, so an index without a requested view gets no swipe items.
		/// </summary>
		readonly Dictionary<int, DXViewContainer> visibleViewsCache = new Dictionary<int, DXViewContainer>();
		public int ItemCount => dataAdapter.ItemCount;
		public ViewProvider(Context context, DXCollectionView collectionView, IListViewDataAdapter dataAdapter) {
			this.context = context;
			this.collectionView = collectionView;
			this.dataAdapter = dataAdapter;
		}
		/// <summary>
		/// The adapter's info becomes the binding context; built-in ElementViewInfo objects also
		/// take the current appearance and the index's view type, so they style as selected or
		/// normal.
		/// </summary>
		private object GetInfo(int index) {
			object info = dataAdapter.GetInfo(index);
			if(info is ElementViewInfo viewInfo) {
				viewInfo.UpdateAppearance(collectionView.ActualAppearance, collectionView.GetViewTypeByIndex(index));
			}
			return info;
		}
		/// <summary>
		/// Returns a concrete template: a selector is resolved with the item info, so CheckView and
		/// the pool can compare templates by reference.
		/// </summary>
		private DataTemplate GetTemplate(int visibleIndex, out bool isSelectedItemTemplate) {
			DataTemplate template = collectionView.GetTemplate(visibleIndex, out isSelectedItemTemplate);
			object info = GetInfo(visibleIndex);
			return template is DataTemplateSelector selector ? selector.SelectTemplate(info, collectionView) : template;
		}
		/// <summary>
		/// Rebinds a possibly reused view: it is enabled with the collection view, bound to the new
		/// index's info, and moved to Selected for the SelectedItem view type and to Normal
		/// otherwise, because a reused view may still hold the previous index's state.
		/// </summary>
		public void EnableView(AndroidView view, int index) {
			var container = ((DXViewContainer)view);
			var element = container.Element;
			element.IsEnabled = collectionView.IsEnabled;
			container.RootElement.BindingContext = GetInfo(index);
			if(collectionView.GetViewTypeByIndex(index) != ItemViewType.SelectedItem)
				VisualStateManager.GoToState(element, VisualStatesHelper.NormalStateName);
			else VisualStateManager.GoToState(element, VisualStatesHelper.SelectedStateName);
		}
		public AndroidView RequestViewByIndex(int index) {
			DataTemplate template = GetTemplate(index, out bool isSelectedItemTemplate);
			List<DXViewContainer> cachedItemsByTemplate;
			// Reuse path: takes the last pooled container for this template; it keeps its old
			// binding context here, and EnableView or UpdateView binds the new one.
			if(freeTemplatedViewsCache.TryGetValue(template, out cachedItemsByTemplate) && cachedItemsByTemplate.Count > 0) {
				DXViewContainer itemView = cachedItemsByTemplate[cachedItemsByTemplate.Count - 1];
				cachedItemsByTemplate.RemoveAt(cachedItemsByTemplate.Count - 1);
				// Dictionary.Add throws if the index already has a visible view, so an index must
				// be recycled before it is requested again.
				visibleViewsCache.Add(index, itemView);
				return itemView;
			}
			// Creation path: the template content is built, bound to this index's info and
			// parented to the collection view.
			var root = (Element)template.CreateContent();
			root.BindingContext = GetInfo(index);
			root.Parent = collectionView;
			var visualElement = root as VisualElement;
			// When the root is a SwipeContainer, its ItemView is the element that is shown, and
			// the swipe container is handed to the container as well.
			var swipeContainer = root as SwipeContainer;
			if(swipeContainer != null) visualElement = swipeContainer.ItemView;
			var container = new DXViewContainer(context, visualElement, template, swipeContainer);
			// Selected-item templates skip this; others get Normal and Selected states ensured, so
			// the GoToState calls in EnableView have states to go to.
			if(!isSelectedItemTemplate)
				VisualStatesHelper.UpdateState(container.Element, collectionView.ActualAppearance);
            visibleViewsCache.Add(index, container);
			return container;
		}
		public AndroidView GetViewByIndex(int index) {
			return RequestViewByIndex(index);
		}
		/// <summary>
		/// Views that are not containers are accepted; a container fits only if it was built from
		/// the template the index resolves to now. For example, if a selector now returns another
		/// template for index 3, the old view is rejected.
		/// </summary>
		public bool CheckView(AndroidView view, int index) {
			var container = view as DXViewContainer;
			if(container == null) return true;
			bool isSelectedItem;
			DataTemplate template = GetTemplate(index, out isSelectedItem);
			if(container.Template == template) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Moves the container from the visible cache to its template's pool, creating the pool
		/// list on first use, and clears focus so a reused view does not carry it over.
		/// </summary>
		public void RecycleView(AndroidView view, int index, int viewType) {
			var container = view as DXViewContainer;
			if(container == null) return;
			List<DXViewContainer> viewsByTemplate;
			if(!freeTemplatedViewsCache.TryGetValue(container.Template, out viewsByTemplate)) {
				viewsByTemplate = new List<DXViewContainer>();
				freeTemplatedViewsCache.Add(container.Template, viewsByTemplate);
			}
			viewsByTemplate.Add(container);
			visibleViewsCache.Remove(index);
			container.ClearFocus();
		}
		public void UpdateView(AndroidView view, int index) {
			EnableView(view, index);
		}
		public int GetViewTypeByIndex(int visibleIndex) {
			return (int)collectionView.GetViewTypeByIndex(visibleIndex);
		}
		/// <summary>
		/// Null when the index has no visible view or its root is not a SwipeContainer.
		/// </summary>
		internal SwipeContainer GetSwipeContainer(int visibleIndex) {
			DXViewContainer container;
			if(!visibleViewsCache.TryGetValue(visibleIndex, out container)) {
				return null;
			}
			return container.RootElement as SwipeContainer;
		}
		/// <summary>
		/// Wraps each non-hidden item's view (CustomSwipeItem.View or SwipeItem.InternalView) in a
		/// new template-less container; with no swipe container the list is empty.
		/// </summary>
		IList<AndroidView> IDXSwipeItemsViewProvider.GetSwipeViews(int visibleIndex, DXSwipeGroup swipeGroup) {
			var result = new List<AndroidView>();
			var items = TryGetSwipeItems(visibleIndex, swipeGroup);
			if(items != null) {
				foreach(var item in items) {
					if(items.HiddenItems.Contains(item)) continue;
					View innerView = null;
					var customSwipeItem = item as CustomSwipeItem;
					if(customSwipeItem != null) {
						innerView = customSwipeItem.View;
					} else {
						var swipeItem = item as SwipeItem;
						if(swipeItem != null)
							innerView = swipeItem.InternalView;
					}
					var elementContainer = new DXViewContainer(context, innerView, null, null);
					result.Add(elementContainer);
				}
			}
			return result;
		}
		IList<Integer> IDXSwipeItemsViewProvider.GetSwipeViewColors(int visibleIndex, DXSwipeGroup swipeGroup) {
			var result = new List<Integer>();
			var items = TryGetSwipeItems(visibleIndex, swipeGroup);
			if(items != null) {
				foreach(var item in items) {
					if(items.HiddenItems.Contains(item)) continue;
					// The background color becomes an Android color int boxed as a Java Integer;
					// entries line up with GetSwipeViews because both skip the same hidden items.
					result.Add((Integer)(Java.Lang.Object)(int)item.ActualAppearance.BackgroundColor.ToAndroidColor());
				}
			}
			return result;
		}
		IList<Integer> IDXSwipeItemsViewProvider.GetSwipeViewSizes(int visibleIndex, DXSwipeGroup swipeGroup) {
			var result = new List<Integer>();
			var items = TryGetSwipeItems(visibleIndex, swipeGroup);
			if(items != null) {
				foreach(var item in items) {
					if(items.HiddenItems.Contains(item)) continue;
					// The size is converted to native units for this context, in the same order as
					// the swipe views.
					result.Add((Integer)(Java.Lang.Object)item.ActualAppearance.Size.ToNative(context));
				}
			}
			return result;
		}
		/// <summary>
		/// Full swipe is allowed when FullSwipeMode has the flag for the requested side; with no
		/// swipe container the answer is false.
		/// </summary>
		Boolean IDXSwipeItemsViewProvider.GetAllowFullSwipe(int visibleIndex, DXSwipeGroup swipeGroup) {
			var swipeContainer = TryGetSwipeContainer(visibleIndex);
			if(swipeContainer == null) return false.ToNative();
			return (swipeGroup == DXSwipeGroup.Start
				? swipeContainer.FullSwipeMode.HasFlag(FullSwipeMode.Start)
				: swipeContainer.FullSwipeMode.HasFlag(FullSwipeMode.End)).ToNative();
		}
		void IDXSwipeItemsViewProvider.RecycleViews(int visibleIndex, DXSwipeGroup swipeGroup, IList<AndroidView> views) { }
		/// <summary>
		/// Rebuilds HiddenItems for the side by raising SwipeItemShowing for each item; a swipe is
		/// allowed only if at least one item stays. For example, 3 items with 2 hidden gives 3 &gt;
		/// 2, true; all 3 hidden gives false.
		/// </summary>
		Boolean IDXSwipeItemsViewProvider.IsSwipeAllowed(int visibleIndex, DXSwipeGroup swipeGroup) {
			DXViewContainer container;
			if(!visibleViewsCache.TryGetValue(visibleIndex, out container)) {
				return false.ToNative();
			}
			var swipeContainer = container.RootElement as SwipeContainer;
			if(swipeContainer != null) {
				var items = swipeGroup == DXSwipeGroup.Start ? swipeContainer.StartSwipeItems : swipeContainer.EndSwipeItems;
				items.HiddenItems.Clear();
				foreach(var item in items) {
					if(!collectionView.RaiseSwipeItemShowing(item, visibleIndex, swipeGroup == DXSwipeGroup.Start))
						items.HiddenItems.Add(item);
				}
				return (items.Count > items.HiddenItems.Count).ToNative();
			}
			return false.ToNative();
		}
		SwipeItemCollection TryGetSwipeItems(int visibleIndex, DXSwipeGroup swipeGroup) {
			var swipeContainer = TryGetSwipeContainer(visibleIndex);
			if(swipeContainer == null) return null;
			return swipeGroup == DXSwipeGroup.Start ? swipeContainer.StartSwipeItems : swipeContainer.EndSwipeItems;
		}
		SwipeContainer TryGetSwipeContainer(int visibleIndex) {
			DXViewContainer container;
			if(!visibleViewsCache.TryGetValue(visibleIndex, out container)) {
				return null;
			}
			return container.RootElement as SwipeContainer;
		}
		/// <summary>
		/// Disposes both pooled and visible containers, then empties both caches before the base
		/// Java object is disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				foreach (var templatedList in freeTemplatedViewsCache) {
					foreach(AndroidView view in templatedList.Value) {
						view.Dispose();
					}
					templatedList.Value.Clear();
				}
				foreach(AndroidView view in visibleViewsCache.Values) {
					view.Dispose();
				}
				freeTemplatedViewsCache.Clear();
				visibleViewsCache.Clear();
			}
			base.Dispose(disposing);
		}
		internal ElementViewInfo TestGetInfo(int index) {
			return GetInfo(index) as ElementViewInfo;
		}
	}
}
namespace DevExpress.Maui.CollectionView.Android.Internal {
	/// <summary>
	/// Maps Horizontal to the native horizontal orientation and every other value to vertical.
	/// </summary>
	public static class TypeExtensions {
		public static DXLOrientation ToNative(this LayoutOrientation layoutOrientation) {
			return layoutOrientation == LayoutOrientation.Horizontal ? DXLOrientation.Horizontal : DXLOrientation.Vertical;
		}
	}
}
