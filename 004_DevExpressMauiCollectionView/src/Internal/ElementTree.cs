/*
 * Visits the root and then, depth first, every VisualElement among the logical children;
 * non-visual children and everything beneath them are skipped, and a null action still walks the
 * tree.
 */
using System;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.CollectionView.Internal {
	class ElementTree {
		[Obsolete]
		public static void IterateOverVisualElements(VisualElement root, Action<VisualElement> action) {
			if(root == null) return;
			if(action != null) {
				action(root);
			}
			for(int i = 0; i < root.LogicalChildren.Count; i++) {
				var child = root.LogicalChildren[i] as VisualElement;
				if(child != null) IterateOverVisualElements(child, action);
			}
		}
	}
}
