// Stand-in for the Android.Util types of the Android runtime that the project's files use.
namespace Android.Util {
    /// <summary>The units a dimension is given in (TypedValue.COMPLEX_UNIT_*).</summary>
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }
}
