using System.Linq;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.CollectionView.Internal {
	public class VisualStatesHelper {
		public const string NormalStateName = "Normal";
		public const string SelectedStateName = "Selected";
		/// <summary>
		/// Ensures the element has Normal and Selected states so GoToState calls from the view
		/// provider have targets.
		/// </summary>
		public static void UpdateState(VisualElement element, DXCollectionViewActualAppearance appearance) {
			var normalState = false;
			var isSelectedState = false;
			var groups = VisualStateManager.GetVisualStateGroups(element);
			if(groups != null) {
				foreach(var group in groups) {
					foreach(var state in group.States) {
						normalState = normalState || (state.Name == NormalStateName);
						isSelectedState = isSelectedState || (state.Name == SelectedStateName);
					}
					if(normalState && isSelectedState) break;
				}
			}
			// When either state is missing, it is added to the group that holds the other one, so
			// going to one state leaves the other; with neither, a new group holds both. The
			// element's other groups and states stay.
			if(!normalState || !isSelectedState) {
				var newGroups = new VisualStateGroupList(true);
				VisualStateGroup group = null;
				if(groups != null) {
					foreach(var existingGroup in groups) {
						newGroups.Add(existingGroup);
						if(existingGroup.States.Any(state => state.Name == NormalStateName || state.Name == SelectedStateName))
							group = existingGroup;
					}
				}
				if(group == null) {
					group = new VisualStateGroup() { TargetType = element.GetType() };
					newGroups.Add(group);
				}
				if(!normalState) {
					group.States.Add(new VisualState() { Name = NormalStateName });
				}
				if(!isSelectedState) {
					var selectedState = new VisualState() { Name = SelectedStateName };
					group.States.Add(selectedState);
				}
				VisualStateManager.SetVisualStateGroups(element, newGroups);
			}
		}
	}
}
