/*
 * Registers default English strings for the collection view keys once, in a static constructor,
 * and exposes a lookup over them. Grouping captions and intervals use these composite-format
 * patterns.
 */
using DevExpress.Maui.Core;

namespace DevExpress.Maui.CollectionView {
	public class CollectionViewLocalizer : ViewLocalizerBase<CollectionViewStringId> {
		static CollectionViewLocalizer() {
			// Holds one semicolon-separated list, empty entries included, stored under a single
			// key.
			AddString(CollectionViewStringId.OutlookIntervals, "Older;Last Month;Earlier this Month;Three Weeks Ago;Two Weeks Ago;Last Week;;;;;;;;" +
					"Yesterday;Today;Tomorrow;;;;;;;;" +
					"Next Week;Two Weeks Away;Three Weeks Away;Later this Month;Next Month;Beyond Next Month;");
			
			AddString(CollectionViewStringId.GroupIntervalMonthDisplayFormat, "{0}, {1}");
			AddString(CollectionViewStringId.GroupIntervalYearDisplayFormat, "{0}");
			AddString(CollectionViewStringId.GroupCaptionDisplayFormat, "{0}: {1}");
		}

		public static string GetString(CollectionViewStringId key) {
			if(TryGetString(key, out string result))
				return result;
			// A key with no registered string yields string.Empty, not null or an exception.
			return string.Empty;
		}
	}
}
