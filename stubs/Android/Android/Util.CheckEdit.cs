// Stand-in for Android.Util.TypedValue's ApplyDimension: a length in a unit turned into pixels by the display metrics.
namespace Android.Util {
    public partial class TypedValue : Java.Lang.Object {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch {
            ComplexUnitType.Px => value,
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Density * 160f / 72f,
            ComplexUnitType.In => value * metrics.Density * 160f,
            ComplexUnitType.Mm => value * metrics.Density * 160f / 25.4f,
            _ => value,
        };
    }
}
