/*
 * Converts standard date/time format specifiers to date-only patterns, and moves hour and minute
 * between a DateTime and a TimeSpan, taking every other component from a reference value.
 */
namespace DevExpress.Maui.Editors {
	public class DateTimeConverter {
		/// <summary>
		/// Round-trip, sortable and universal specifiers give an ISO date; custom or unknown
		/// formats come back unchanged.
		/// </summary>
		public static string ConvertToDateFormat(string originalFormat) {
			switch(originalFormat) {
				case "O":
				case "o":
				case "s":
				case "u":
					return "yyyy-MM-dd";
				case "G":
				case "g":
				case "t":
					return "d";
				case "F":
				case "T":
				case "U":
				case "f":
					return "D";
				case "R":
				case "r":
					return "ddd, dd MMM yyyy";
				default:
					return originalFormat;
			}
		}
		/// <summary>
		/// Example: time 14:30:45 with reference 1.02:03:04.005 gives 1.14:30:04.005; the time's
		/// own seconds are dropped.
		/// </summary>
		public static System.TimeSpan? TimeSpanFromTime(System.DateTime? time, System.TimeSpan referencedTimeSpan) {
			return time == null
				? null
				: new System.TimeSpan(referencedTimeSpan.Days, time.Value.Hour, time.Value.Minute, referencedTimeSpan.Seconds, referencedTimeSpan.Milliseconds);
		}
		public static System.DateTime? TimeFromTimeSpan(System.TimeSpan? timeSpan, System.DateTime referenceDate) {
			return timeSpan == null
				? null
				: new System.DateTime(referenceDate.Year, referenceDate.Month, referenceDate.Day, timeSpan.Value.Hours, timeSpan.Value.Minutes, referenceDate.Second, referenceDate.Millisecond);
		}
	}
}
