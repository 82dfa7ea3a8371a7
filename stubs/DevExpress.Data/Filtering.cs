// Stand-in for the filtering types of the vendor's data library (DevExpress.Data.Filtering).
namespace DevExpress.Data.Filtering {
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like }
}
