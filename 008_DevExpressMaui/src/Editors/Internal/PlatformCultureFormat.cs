/*
 * Asks the globally registered IPlatformCultureService, on every read, whether the platform uses a
 * 24-hour clock. It returns null when the lookup throws or finds no service.
 */
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors.Internal {
    static class PlatformCultureFormat {
        public static bool? Is24HourFormatCulture {
            get {
                IPlatformCultureService service;
                try {
                    service = DependencyService.Get<IPlatformCultureService>(DependencyFetchTarget.GlobalInstance);
                }
                catch {
                    return null;
                }
                if(service != null)
                    return service.Is24HourFormatCulture;
                return null;
            }
        }
    }
}
