// Stand-in for MAUI's Android keyboard mapping (Microsoft.Maui.Platform.KeyboardExtensions: a MAUI keyboard as an
// Android input type) and for its focus commands (a view's Focus and Unfocus reach the Android view).
using Android.Text;
using Microsoft.Maui.Handlers;

namespace Microsoft.Maui.Platform {
    public static partial class KeyboardExtensions {
        public static InputTypes ToInputType(this Keyboard self) {
            if(self == Keyboard.Chat)
                return InputTypes.ClassText | InputTypes.TextFlagCapSentences | InputTypes.TextFlagNoSuggestions;
            if(self == Keyboard.Email)
                return InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
            if(self == Keyboard.Numeric)
                return InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
            if(self == Keyboard.Telephone)
                return InputTypes.ClassPhone;
            if(self == Keyboard.Text)
                return InputTypes.ClassText | InputTypes.TextFlagNoSuggestions;
            if(self == Keyboard.Url)
                return InputTypes.ClassText | InputTypes.TextVariationUri;
            return InputTypes.ClassText | InputTypes.TextVariationNormal;
        }
    }
}

namespace Microsoft.Maui.Platform {
    public static partial class AndroidPlatformExtensions {
        /// <summary>
        /// On Android, VisualElement.Focus and Unfocus ask the native view to take or drop the focus;
        /// the plain net10.0 mapper would leave the focus request without an answer.
        /// </summary>
        static AndroidPlatformExtensions() {
            ViewHandler.ViewCommandMapper.AppendToMapping(nameof(IView.Focus), (handler, view, args) => {
                if(handler.PlatformView is global::Android.Views.View platformView && args is RetrievePlatformValueRequest<bool> request)
                    request.TrySetResult(platformView.RequestFocus());
            });
            ViewHandler.ViewCommandMapper.AppendToMapping(nameof(IView.Unfocus), (handler, view, args) => {
                if(handler.PlatformView is global::Android.Views.View platformView)
                    platformView.ClearFocus();
            });
        }
    }
}
