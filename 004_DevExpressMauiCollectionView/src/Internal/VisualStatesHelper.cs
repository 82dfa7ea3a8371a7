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
			// When either state is missing, a new single group replaces the element's existing
			// groups entirely.
			if(!normalState || !isSelectedState) {
				var newGroups = new VisualStateGroupList(true);
				var group = new VisualStateGroup() { TargetType = element.GetType() };
				if(!normalState) {
					group.States.Add(new VisualState() { Name = NormalStateName });
				}
				if(!isSelectedState) {
					var selectedState = new VisualState() { Name = SelectedStateName };
					group.States.Add(selectedState);
				}
				newGroups.Add(group);
				VisualStateManager.SetVisualStateGroups(element, newGroups);
			}
		}
	}
}
