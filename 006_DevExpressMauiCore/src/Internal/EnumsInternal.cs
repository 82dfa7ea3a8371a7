/*
 * Bit-flag sets that say which filter operators of each kind are offered. Each named operator has
 * its own power of two, and All is the OR of every operator in its enum. Values therefore combine
 * with | and are tested with &: AllowedBinaryFilters.Equals | Less is 17, and All & ~Like drops
 * only Like.
 */
using System;

namespace DevExpress.Maui.Core.Internal {
    [Flags]
    public enum AllowedAnyOfFilters {
        None = 0,
        AnyOf = 1,
        NoneOf = 2,
        All = 3,
    }
    [Flags]
    public enum AllowedBetweenFilters {
        None = 0,
        Between = 1,
        NotBetween = 2,
        All = 3,
    }
    [Flags]
    public enum AllowedBinaryFilters {
        None = 0,
        Equals = 1,
        DoesNotEqual = 2,
        Greater = 4,
        GreaterOrEqual = 8,
        Less = 16,
        LessOrEqual = 32,
        Contains = 64,
        DoesNotContain = 128,
        BeginsWith = 256,
        EndsWith = 512,
        Like = 1024,
        NotLike = 2048,
        /// <summary>
        /// 4095 is 2^12 - 1, the twelve operator bits from 1 to 2048.
        /// </summary>
        All = 4095,
    }
    [Flags]
    enum AllowedCustomDateFilters {
        None = 0,
        BetweenDates = 1,
        IsOnDates = 2,
        IsOnDate = 4,
        IsNotOnDate = 8,
        All = 15,
    }
    [Flags]
    public enum AllowedDataAnalysisFilters {
        None = 0,
        Top = 1,
        Bottom = 2,
        AboveAverage = 4,
        BelowAverage = 8,
        Unique = 16,
        Duplicate = 32,
        All = 63,
    }
    [Flags]
    public enum AllowedDateTimeFilters {
        None = 0,
        MultipleDateRanges = 1,
        SingleDateRange = 2,
        IsBeyondThisYear = 4,
        IsLaterThisYear = 8,
        IsLaterThisMonth = 16,
        IsNextWeek = 32,
        IsLaterThisWeek = 64,
        IsTomorrow = 128,
        IsToday = 256,
        IsYesterday = 512,
        IsEarlierThisWeek = 1024,
        IsLastWeek = 2048,
        IsEarlierThisMonth = 4096,
        IsEarlierThisYear = 8192,
        IsPriorThisYear = 16384,
        /// <summary>
        /// 32767 is 2^15 - 1, the fifteen operator bits from 1 to 16384.
        /// </summary>
        All = 32767,
    }
    [Flags]
    public enum AllowedGroupFilters {
        None = 0,
        And = 1,
        Or = 2,
        NotAnd = 4,
        NotOr = 8,
        All = 15,
    }
    [Flags]
    public enum AllowedUnaryFilters {
        None = 0,
        IsNull = 1,
        IsNotNull = 2,
        IsNullOrEmpty = 4,
        IsNotNullOrEmpty = 8,
        All = 15,
    }   
}
