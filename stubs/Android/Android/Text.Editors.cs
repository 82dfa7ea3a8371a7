// Stand-in for the Android.Text, Android.Util, Android.OS and Android.Runtime types of the Android runtime that the editors use.
using System;

namespace Android.Text {
    public static partial class TextUtils {
        /// <summary>Where a too long text is cut: a Java enum, so its values are objects.</summary>
        public sealed partial class TruncateAt : Java.Lang.Object {
            TruncateAt(string name) { Name = name; }
            public string Name { get; }
            public static readonly TruncateAt Start = new TruncateAt("START");
            public static readonly TruncateAt Middle = new TruncateAt("MIDDLE");
            public static readonly TruncateAt End = new TruncateAt("END");
            public static readonly TruncateAt Marquee = new TruncateAt("MARQUEE");
            public override string ToString() => Name;
        }
    }

    [Flags]
    public enum InputTypes {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, MaskClass = 15,
        TextVariationNormal = 0, TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationPassword = 128,
        TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768,
        TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288, NumberFlagSigned = 4096, NumberFlagDecimal = 8192,
    }
}

namespace Android.Util {
    public partial class DisplayMetrics : Java.Lang.Object {
        /// <summary>
        /// A new instance has both densities at 1 here, unlike Android, where a new DisplayMetrics
        /// holds 0 until it is filled from a display.
        /// </summary>
        public float Density { get; set; } = 1f;
        public float ScaledDensity { get; set; } = 1f;
    }
}

namespace Android.OS {
    public interface IBinder { }
    public partial class Binder : Java.Lang.Object, IBinder { }

    public enum BuildVersionCodes { O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33, UpsideDownCake = 34 }

    public static partial class Build {
        public static partial class VERSION {
            /// <summary>The stand-in phone runs Android 14.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }
}

namespace Android.Runtime {
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed partial class GeneratedEnumAttribute : Attribute { }
}
