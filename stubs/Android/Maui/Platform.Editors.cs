// Stand-in for MAUI's Android keyboard mapping (Microsoft.Maui.Platform.KeyboardExtensions): a MAUI keyboard as an Android input type.
using Android.Text;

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
