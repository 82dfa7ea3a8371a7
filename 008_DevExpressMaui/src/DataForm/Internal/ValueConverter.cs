/*
 * Converts a value from the Android side into a .NET value for a column type: wrapped objects are
 * unwrapped, Guid and enum columns are parsed from text, and other types go through
 * Convert.ChangeType.
 */
using System;
using Java.Lang;
using Object = Java.Lang.Object;
using DevExpress.Maui.Editors.Android.Internal;

namespace DevExpress.Maui.DataForm.Internal {
    public class ValueConverter {
        public static object ConvertFromNative(Type columnType, Object value) {
            if(value is CSObjectWrapper)
                return ((CSObjectWrapper)value).Item;

			if(columnType == typeof(Guid)) { 
				if(Guid.TryParse(value?.ToString(), out var guidResult)) { 
					return guidResult;
				}
			}

			if(columnType != null && columnType.IsEnum) { 
				if(System.Enum.TryParse(columnType, value?.ToString(), out var enumResult)) { 
					return enumResult;
				}
			}

			var strResult = value?.ToString();
			// Any conversion failure, such as "abc" into int, returns the text itself.
			try {
				return System.Convert.ChangeType(strResult, columnType);
            } catch {
				return strResult;
            }
        }
    }
}
