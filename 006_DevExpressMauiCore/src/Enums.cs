using System;

namespace DevExpress.Maui.Core {
    public enum CornerMode {
        Round,
        Cut
    }
    public enum DataChangeType {
        Add,
        Edit,
        Delete,
    }
    /// <summary>
    /// Members have fixed numbers that are out of declaration order, so persisted values must keep
    /// these numbers.
    /// </summary>
    public enum DataFilterCondition {
        Default = 3,
        StartsWith = 1,
        Contains = 0,
        Equals = 4,
    }
    public enum DataFilterMode {
        Value,
        DisplayText,
        /// <summary>The data control's own choice (filters by value).</summary>
        Default,
    }
    public enum DataGroupInterval {
        Default,
        Value,
        Date,
        DateMonth,
        DateYear,
        DateRange,
        Alphabetical,
        DisplayText,
        /// <summary>By the first character of the value's text (used by the collection view's group descriptions).</summary>
        FirstCharacter,
        /// <summary>Not grouped.</summary>
        None,
    }
    public enum DataSortMode {
        Default,
        Value,
        DisplayText,
        Custom,
    }
    public enum DataSortOrder {
        None,
        Ascending,
        Descending,
    }
    public enum DataSummaryProcess {
        Start,
        Calculate,
        Finalize,
    }
    /// <summary>
    /// Custom has no set number, so it takes the number after Average, which is 5; None is 6.
    /// </summary>
    public enum DataSummaryType {
        None = 6,
        Sum = 0,
        Min = 1,
        Max = 2,
        Count = 3,
        Average = 4,
        Custom,
    }
    public enum DetailFormType {
        View,
        Edit,
        New,
    }
    public enum FilterValuesSortMode {
        NoSort,
        AvailableFirst,
        PopularFirst,
        /// <summary>The filter item's own choice (by value, ascending).</summary>
        Default,
        /// <summary>By value, ascending.</summary>
        Ascending,
    }
    public interface IDetailEditFormPage : IDetailFormPage {
        void SetSaveButtonText(string text);
    }
    public interface IDetailFormPage {
        void SetTitleLabelText(string text);
    }
    public enum IconVisibility {
        Never,
        Always,
        Auto,
        HasText,
        WhileFocused,
    }
    public enum PickerShowMode {
        Page,
        Popup,
        BottomSheet,
    }
    /// <summary>
    /// Specifies an element's alignment within a container.
    /// </summary>
    public enum Placement { 
        /// <summary>The display element fits to the left.</summary>
        Left,
        /// <summary>The display element fits to the top.</summary>
        Top,
        /// <summary>The display element fits to the right.</summary>
        Right,
        /// <summary>The display element fits to the bottom.</summary>
        Bottom,
        /// <summary>The display element is centred.</summary>
        Center,
    }
    public enum UnboundDataType {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object,
        /// <summary>The type is taken from the data (used by bound columns and rules).</summary>
        Default,
    }
    internal delegate void UnsubscribeAction();
    public enum VisibilityState { 
        [Obsolete("Use the Auto value instead.")]
        Default,
        /// <summary>
        /// Auto is the same value as Default, so the two can never be told apart at run time.
        /// </summary>
        Auto = Default,
        Always,
        Never
    }
}
