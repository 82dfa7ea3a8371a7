/*
 * A concrete sort description whose effective order is simply the SortOrder value set on it.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.CollectionView
{
	public class SortDescription : SortDescriptionBase
	{
		public SortDescription()
		{

		}

		protected override DataSortOrder ActualSortOrder
		{
			get { return SortOrder; }
		}
	}
}
