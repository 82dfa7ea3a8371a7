/*
 * MAUI handler that maps a TabView element onto the native Android TabControl. ConnectHandler
 * attaches the items, installs a TabViewDataProvider adapter, reconciles the selected index both
 * ways and pushes every appearance property. After that, UpdateValue sends each changed property
 * name through three switch-based updaters that read resolved values mostly from ActualAppearance.
 * Native selection and tap events flow back to the element, and updateLocker stops the selection
 * writes from being pushed back into the native control. Static helpers convert MAUI-side lengths
 * and thickness into native size and padding types.
 */
namespace DevExpress.Maui.Controls.Internal {
	using System;
	using DevExpress.Android.Navigation;
	using DevExpress.Android.Navigation.Tabcontrol;
	using DevExpress.Android.Navigation.Tabs;
	using DevExpress.Android.Navigation.Tabs.Models;
	using DevExpress.Maui.Controls.Android.Internal;
	using DevExpress.Maui.Core.Android.Internal;
	using DevExpress.Maui.Core.Internal;
	using Microsoft.Maui;
	using Microsoft.Maui.Controls;
	using Microsoft.Maui.Controls.Internals;
	using Microsoft.Maui.Graphics;

	public class TabViewHandler : DXViewHandler<TabView, TabControl> {
		/// <summary>
		/// While this locker is held, UpdateValue skips every native update. It is held during
		/// adapter creation and while native selection is written back to the element.
		/// </summary>
		readonly Locker updateLocker = new Locker();
		TabViewActualAppearance ActualAppearance {
			get { return Element.ActualAppearance; }
		}
		protected override TabControl CreateNativeView() {
			return new TabControl(Context);
		}
		protected override void ConnectHandler(TabControl nativeView) {
			// Every item is attached to the element before the base connect and before the adapter
			// is built.
			foreach(TabViewItem item in Element.Items) {
				item.Attach(Element);
			}
			base.ConnectHandler(nativeView);
			// The adapter is assigned under the lock, so property notifications raised while it is
			// built are not applied to the control.
			updateLocker.DoLockedAction(() => {
				nativeView.Adapter = new TabViewDataProvider(Context, Element);
			});
			nativeView.TabItemSelected += NativeTabControlTabItemSelected;
			nativeView.TabItemTapped += NativeTabControlTabItemTapped;
			// If the native control doesn't end on the requested index, the element takes the
			// native index so both agree.
			nativeView.SelectedItemIndex = Element.SelectedItemIndex;
			if(nativeView.SelectedItemIndex != Element.SelectedItemIndex)
				Element.SelectedItemIndex = nativeView.SelectedItemIndex;
			UpdateAll();
		}
		protected override void DisconnectHandler(TabControl nativeView) {
			// Handlers and the adapter are cleared before the base disconnect, so no native event
			// reaches a detached element.
			nativeView.TabItemSelected -= NativeTabControlTabItemSelected;
			nativeView.TabItemTapped -= NativeTabControlTabItemTapped;
			nativeView.Adapter = null;
			base.DisconnectHandler(nativeView);
		}
		protected override void UpdateAll() {
			base.UpdateAll();
			// Sends every name in AppearancePropertyNames through UpdateValue, then derives
			// SelectedItem from the final index.
			foreach(string propertyName in TabView.AppearancePropertyNames) {
				UpdateValue(propertyName);
			}
			UpdateSelectedElement();
		}
		public override void UpdateValue(string property) {
			// The base update always runs; only the native-side routing below is skipped while
			// locked.
			base.UpdateValue(property);
			if(updateLocker.IsLocked)
				return;
			// The updaters are tried in order (control, item, header panel) and the first one that
			// recognizes the name stops the chain. Names none of them knows are ignored.
			if(!UpdateTabControlProperties(property) && !UpdateTabItemProperties(property))
				UpdateHeaderPanelProperties(property);
		}
		/// <summary>
		/// The native selection handler runs its element writes through this, so UpdateValue sees
		/// the lock and doesn't push them back to the control.
		/// </summary>
		protected void DoWithLockUpdate(Action action) {
			updateLocker.DoLockedActionIfNotLocked(action);
		}
		void UpdateSelectedElement() {
			int elementPosition = Element.SelectedItemIndex;
			// With ItemsSource, walks the data items to the selected position; for example, index
			// 2 over a, b, c selects c. An index that is negative or past the end leaves
			// SelectedItem unchanged.
			if(Element.ItemsSource != null) {
				int index = 0;
				foreach(object item in Element.ItemsSource) {
					if(index == elementPosition) {
						Element.SelectedItem = item;
						break;
					}
					index++;
				}
				return;
			}
			Element.SelectedItem = Element.GetTab(elementPosition);
		}
		void ApplyTabItemsParentProperties(string property) {
			// A parent property with an item counterpart is re-raised on every item so each one
			// re-reads the inherited value. Names without a mapping do nothing.
			string itemProperty = TabItem.ParentPropertyNameToItemPropertyName(property);
			if(itemProperty != null && !string.IsNullOrEmpty(itemProperty)) {
				foreach(TabViewItem item in Element.Items) {
					item.RaisePropertyChanged(itemProperty);
				}
			}
		}
		bool UpdateTabItemProperties(string property) {
			switch(property) {
				case nameof(TabView.HeaderPanelPadding):
					// Returns at once, so unlike the other cases here it doesn't re-raise the
					// property on the items.
					Control.Appearance.HeaderPanelPadding = ConvertThicknessToPadding(ActualAppearance.HeaderPanelPadding);
					return true;
				case nameof(TabView.ItemHeaderVisibleElements):
					Control.HeaderSettings.ItemHeaderVisibleElements = TabItemController.convert(ActualAppearance.ItemHeaderVisibleElements);
					break;
				case nameof(TabView.ItemHeaderIconPosition):
					Control.HeaderSettings.ItemHeaderIconPosition = TabItemController.convert(ActualAppearance.ItemHeaderIconPosition);
					break;
				case nameof(TabView.ItemHeaderPlacementOnSelection):
					// The placement is passed to the native control as its integer value.
					Control.IndicatorScrollAlignment = ((int)Element.ItemHeaderPlacementOnSelection);
					break;
				case nameof(TabView.ItemHeaderTextColor):
					Control.Appearance.HeaderItemAppearance.ItemHeaderColor = ActualAppearance.ItemHeaderTextColor.ToAndroidColor();
					break;
				case nameof(TabView.ItemHeaderIconColor):
					Control.Appearance.HeaderItemAppearance.IconColor = ActualAppearance.ItemHeaderIconColor.ToAndroidColor();
					break;
				case nameof(TabView.ItemHeaderFontSize):
				// Any of the three font properties rebuilds the typeface from all three resolved
				// values, so size, attributes and family always change together.
				case nameof(TabView.ItemHeaderFontAttributes):
				case nameof(TabView.ItemHeaderFontFamily):
					Control.Appearance.HeaderItemAppearance.ItemHeaderFont = FontBuilder.CreateFont(ActualAppearance.ItemHeaderFontAttributes, ActualAppearance.ItemHeaderFontFamily, ActualAppearance.ItemHeaderFontSize).ConvertToTypeface(Element);
					Control.Appearance.HeaderItemAppearance.ItemHeaderFontSize = ActualAppearance.ItemHeaderFontSize.ToFloat();
					break;
				case nameof(TabView.ItemHeaderPadding):
					Control.Appearance.HeaderItemAppearance.ItemHeaderPadding = ConvertThicknessToPadding(ActualAppearance.ItemHeaderPadding);
					break;
				case nameof(TabView.ItemHeaderIconSpacing):
					Control.Appearance.HeaderItemAppearance.ItemHeaderIconSpacing = (float)ActualAppearance.ItemHeaderIconSpacing;
					break;
				case nameof(TabView.ItemHeaderMaxHeight):
				case nameof(TabView.ItemHeaderMinHeight):
				// A change to the value, minimum or maximum rebuilds the whole TabSize from all
				// three.
				case nameof(TabView.ItemHeaderHeight):
					Control.HeaderSettings.ItemHeaderHeight = ConvertGridLengthToTabSize(ActualAppearance.ItemHeaderHeight, ActualAppearance.ItemHeaderMinHeight, ActualAppearance.ItemHeaderMaxHeight);
					break;
				case nameof(TabView.ItemHeaderMaxWidth):
				case nameof(TabView.ItemHeaderMinWidth):
				// Works the same way as the height case, with the width values.
				case nameof(TabView.ItemHeaderWidth):
					Control.HeaderSettings.ItemHeaderWidth = ConvertGridLengthToTabSize(ActualAppearance.ItemHeaderWidth, ActualAppearance.ItemHeaderMinWidth, ActualAppearance.ItemHeaderMaxWidth);
					break;
				case nameof(TabView.SelectedItemHeaderIconColor):
					Control.Appearance.HeaderItemAppearance.SelectedIconColor = ActualAppearance.SelectedItemHeaderIconColor.ToAndroidColor();
					break;
				case nameof(TabView.SelectedItemHeaderTextColor):
					Control.Appearance.HeaderItemAppearance.SelectedItemHeaderColor = ActualAppearance.SelectedItemHeaderTextColor.ToAndroidColor();
					break;
				case nameof(TabView.SelectedItemHeaderBackgroundColor):
					Control.Appearance.HeaderItemAppearance.SelectedItemHeaderBackgroundColor = ActualAppearance.SelectedItemHeaderBackgroundColor.ToAndroidColor();
					break;
				case nameof(TabView.SelectedItemIndicatorColor):
					Control.Appearance.HeaderIndicatorColor = ActualAppearance.SelectedItemIndicatorColor.ToAndroidColor();
					break;
				case nameof(TabView.SelectedItemIndicatorHeight):
					Control.Appearance.HeaderIndicatorHeight = (float)Element.SelectedItemIndicatorHeight;
					break;
				case nameof(TabView.IsSelectedItemIndicatorVisible):
					Control.Appearance.HeaderIndicatorVisibility = Element.IsSelectedItemIndicatorVisible;
					break;
				default:
					return false;
			}
			// Reached only by the cases that break out of the switch. Those cases also notify the
			// items through their mapped property names.
			ApplyTabItemsParentProperties(property);
			return true;
		}
		/// <summary>
		/// Sets header panel layout, spacing, background and shadow values. Position and alignment
		/// come straight from the element, the rest from ActualAppearance.
		/// </summary>
		bool UpdateHeaderPanelProperties(string property) {
			switch(property) {
				case nameof(TabView.HeaderPanelPosition):
					Control.HeaderPanelPosition = TabItemController.convert(Element.HeaderPanelPosition);
					break;
				case nameof(TabView.HeaderPanelContentAlignment):
					Control.HeaderPanelContentAlignment = ((int)Element.HeaderPanelContentAlignment);
					break;
				case nameof(TabView.HeaderPanelItemSpacing):
					Control.Appearance.HeaderPanelItemSpacing = (float)ActualAppearance.HeaderPanelItemSpacing;
					break;
				case nameof(TabView.HeaderPanelIndent):
					Control.Appearance.HeaderPanelIndent = (float)ActualAppearance.HeaderPanelIndent;
					break;
				case nameof(TabView.HeaderPanelBackgroundColor):
					Control.Appearance.HeaderPanelBackgroundColor = ActualAppearance.HeaderPanelBackgroundColor.ToAndroidColor();
					break;
				case nameof(TabView.HeaderPanelHeight):
					Control.HeaderPanelHeight = (float)ActualAppearance.HeaderPanelHeight;
					break;
				case nameof(TabView.HeaderPanelMinHeight):
					Control.HeaderPanelMinHeight = (float)ActualAppearance.HeaderPanelMinHeight;
					break;
				case nameof(TabView.HeaderPanelMaxHeight):
					Control.HeaderPanelMaxHeight = (float)ActualAppearance.HeaderPanelMaxHeight;
					break;
				case nameof(TabView.HeaderPanelWidth):
					Control.HeaderPanelWidth = (float)ActualAppearance.HeaderPanelWidth;
					break;
				case nameof(TabView.HeaderPanelMinWidth):
					Control.HeaderPanelMinWidth = (float)ActualAppearance.HeaderPanelMinWidth;
					break;
				case nameof(TabView.HeaderPanelMaxWidth):
					Control.HeaderPanelMaxWidth = (float)ActualAppearance.HeaderPanelMaxWidth;
					break;
				case nameof(TabView.HeaderPanelShadowHeight):
					Control.Appearance.HeaderPanelShadowHeight = (float)ActualAppearance.HeaderPanelShadowHeight;
					break;
				case nameof(TabView.HeaderPanelShadowColor):
					Control.Appearance.HeaderPanelShadowColorStart = ActualAppearance.HeaderPanelShadowColor.ToAndroidColor();
					break;
				case nameof(TabView.HeaderPanelShadowRadius):
					Control.Appearance.HeaderPanelShadowRadius = (int)ActualAppearance.HeaderPanelShadowRadius;
					break;
				case nameof(TabView.IsHeaderPanelShadowVisible):
					Control.Appearance.HeaderPanelShadowVisibility = Element.IsHeaderPanelShadowVisible;
					break;
				// Unknown names return false; UpdateValue ignores that result because this is its
				// last updater.
				default:
					return false;
			}
			return true;
		}
		bool UpdateTabControlProperties(string property) {
			switch(property) {
				case nameof(TabView.ScrollAnimationEnabled):
					Control.ScrollAnimationEnabled = Element.ScrollAnimationEnabled;
					break;
				case nameof(TabView.SwipeEnabled):
					Control.SwipeEnabled = Element.SwipeEnabled;
					break;
				case nameof(TabView.BackgroundColor):
					Control.SetBackgroundColor(ActualAppearance.BackgroundColor.ToAndroidColor());
					break;
				case nameof(TabView.SelectedItem):
					if(Element.ItemsSource != null) {
						int index = 0;
						foreach(object item in Element.ItemsSource) {
							// Uses reference comparison over the data items. If an item appears
							// more than once the last match wins, and if none matches the index is
							// left as it was.
							if(item == Element.SelectedItem)
								Control.SelectedItemIndex = index;
							index++;
						}
						break;
					}
					else if(Element.SelectedItem != null && Element.SelectedItem is TabItem) {
						// Without ItemsSource, a TabItem selection maps to its index. Anything
						// else, including null, falls back to index 0.
						Control.SelectedItemIndex = Element.GetIndex((TabItem)Element.SelectedItem);
					}
					else {
						Control.SelectedItemIndex = 0;
					}
					break;
				case nameof(TabView.SelectedItemIndex):
					Control.SelectedItemIndex = Element.SelectedItemIndex;
					break;
				default:
					return false;
			}
			return true;
		}
		void NativeTabControlTabItemSelected(object sender, TabControl.TabItemSelectedEventArgs e) {
			DoWithLockUpdate(() => {
				// The index is written first. A negative position clears the selection. In
				// ItemsSource mode the selected item is the tab's BindingContext, so it is the
				// data item and not the generated tab.
				Element.SelectedItemIndex = e.NewPosition;
				if(e.NewPosition < 0)
					Element.SelectedItem = null;
				else if(Element.ItemsSource != null) {
					Element.SelectedItem = Element.GetTab(e.NewPosition).BindingContext;
				}
				else
					Element.SelectedItem = Element.GetTab(e.NewPosition);
			});
		}
		void NativeTabControlTabItemTapped(object sender, TabControl.TabItemTappedEventArgs e) {
			// The element's handlers decide through the return value whether the native tap is
			// cancelled. Nothing happens once the handler has no element.
			if(Element != null)
				e.P1.Cancel = Element.RaiseItemHeaderTapped(e.P0);
		}
		/// <summary>
		/// Example: an absolute length of 120 with min 40 and max left at 0 gives TabSize(120, 40,
		/// 0, false, false). Star and auto are passed through as flags.
		/// </summary>
		public static TabSize ConvertGridLengthToTabSize(TabItemLength gridLength, double minValue = 0, double maxValue = 0) {
			return new TabSize((float)gridLength.Value, minValue.ToFloat(), maxValue.ToFloat(), gridLength.IsStar, gridLength.IsAuto);
		}
		public static TabItemLength ConvertTabSizeToGridLength(TabSize tabSize) {
			// A null size and a star size both give Star, and star is checked before auto. Minimum
			// and maximum bounds are not carried back.
			if(tabSize == null || tabSize.IsStar) {
				return TabItemLength.Star;
			} else if(tabSize.IsAuto) {
				return TabItemLength.Auto;
			} else {
				return new TabItemLength(tabSize.Size, TabItemLengthUnitType.Absolute);
			}
		}
		/// <summary>
		/// Copies each side of the Thickness into a Padding, narrowing double to float.
		/// </summary>
		public static Padding ConvertThicknessToPadding(Thickness thickness) => new Padding() {
				Left = (float)thickness.Left,
				Top = (float)thickness.Top,
				Right = (float)thickness.Right,
				Bottom = (float)thickness.Bottom
		};
	}
}
