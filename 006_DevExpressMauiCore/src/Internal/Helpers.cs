/*
 * Size arithmetic for laying out a row of cells. Measure turns ConstrainedSize entries (absolute,
 * auto or star lengths with min and max limits) into one length per entry. It shares what the
 * budget has left among the star entries in proportion to their star values. FitToBudget caps the
 * largest of a set of sizes until their total fits. Coerce clamps a value to a range, and
 * Constraint carries a star entry's limits through Measure's passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui;

namespace DevExpress.Maui.Core.Internal {
    public static class SizeCalculator { 
        public static T Coerce<T>(this T value, T min, T max) where T : IComparable 
            => value.CompareTo(min) < 0 ? min : value.CompareTo(max) > 0 ? max :  value;

		/// <summary>
		/// Lengths are yielded lazily in input order. Absolute and auto entries before the first
		/// star come out at once, and a star met after those already exceed the budget gets its
		/// MinLength. The first star met within budget takes the else branch, which consumes the
		/// rest of the enumerator, so the outer loop ends after it.
		/// </summary>
		public static IEnumerable<double> Measure(this IEnumerable<ConstrainedSize> row, double budget) {
            double fixedLength = 0.0;
            using(var enumerator = row.GetEnumerator()) {
                while(enumerator.MoveNext()) {
                    var item = enumerator.Current;
                    if (item.Length.IsAbsolute) {
                        fixedLength += item.Length.Value;
                        yield return item.Length.Value;
                    } else if (item.Length.IsAuto) {
                        fixedLength += item.ContentLength;
                        yield return item.ContentLength;
                    } else if (fixedLength > budget) {
                        yield return item.MinLength;
                    } else { 
                        double starCount = 0.0;
                        var remainingSizes = new Queue<ConstrainedSize>();
                        var currentStarList = new Queue<Constraint>();

                        // The do-while starts with the current item, which MoveNext has already
                        // produced, so that star is not skipped; later absolute and auto entries
                        // still add to fixedLength.
                        do { 
                            item = enumerator.Current;
                            if (item.Length.IsStar) {
                                currentStarList.Enqueue(new Constraint(item.MinLength, item.MaxLength, item.Length.Value));
                                starCount += item.Length.Value;
                            }
                            if (item.Length.IsAbsolute) {
                                fixedLength += item.Length.Value;
                            }
                            if (item.Length.IsAuto) {
                                fixedLength += item.ContentLength;
                            }
                            remainingSizes.Enqueue(item);
                        }while(enumerator.MoveNext());

                        // Example: budget 100 with Absolute 20, Star 1 (min 50) and Star 1 gives
                        // weight (100 - 20) / 2 = 40. The min pass pins the first star at 50 and
                        // reweights to (100 - 70) / 1 = 30, so the output is 20, 50, 30. A zero
                        // star total gives weight 0.
                        double starWeight = starCount > double.Epsilon ? (budget - fixedLength) / starCount : 0;

                        var nextStarList = new Queue<Constraint>();
                        double currentStarWeight;
                        // Pinning a star at its min changes the weight, which can push stars
                        // already accepted below their min. The pass therefore repeats until a
                        // whole pass leaves the weight unchanged, and every repeat follows a pass
                        // that pinned at least one star, so the loop ends.
                        do {
                            currentStarWeight = starWeight;
                            while(currentStarList.TryDequeue(out var constraint)) {
                                // the min constraint is more than the proportional fraction of the remaining length
                                if(constraint.Min > starWeight * constraint.StarCount - double.Epsilon) {
                                    // this element gets its minimal length
                                    fixedLength += constraint.Min;

                                    // remove the star units and recompute the star weight
                                    starCount -= constraint.StarCount;
                                    starWeight = starCount > double.Epsilon ? (budget - fixedLength) / starCount : 0;
                                } else {
                                    nextStarList.Enqueue(constraint);
                                }
                            }
                            // The inner loop has emptied currentStarList, so the swap makes the
                            // survivors current and reuses the empty queue for the next pass.
                            var swap = currentStarList;
                            currentStarList = nextStarList;
                            nextStarList = swap;
                        } while(currentStarWeight != starWeight);

                        // same for max constraints
                        // can reuse the queue, as all min constraints have been processed
                        do {
                            currentStarWeight = starWeight;
                            while(currentStarList.TryDequeue(out var constraint)) {
                                if(constraint.Max < starWeight * constraint.StarCount + double.Epsilon) {
                                    fixedLength += constraint.Max;

                                    starCount -= constraint.StarCount;
                                    starWeight = starCount > double.Epsilon ? (budget - fixedLength) / starCount : 0;
                                } else {
                                    nextStarList.Enqueue(constraint);
                                }
                            }
                            var swap = currentStarList;
                            currentStarList = nextStarList;
                            nextStarList = swap;
                        } while (currentStarWeight != starWeight);

                        // Star sizes are clamped to the entry's own limits here, so stars pinned
                        // in the passes come out at their min or max, while the others get the
                        // weight times their star value.
                        while(remainingSizes.TryDequeue(out var gridLength)) {
                            if(gridLength.Length.IsStar) {
                                double size = starWeight * gridLength.Length.Value;
                                if(size < gridLength.MinLength) {
                                    yield return gridLength.MinLength;
                                    continue;
                                } else if(size > gridLength.MaxLength) {
                                    yield return gridLength.MaxLength;
                                    continue;
                                } else {
                                    yield return size;
                                    continue;
                                }

                            }
                            if(gridLength.Length.IsAbsolute) {
                                yield return gridLength.Length.Value;
                                continue;
                            }
                            if (gridLength.Length.IsAuto) {
                                yield return gridLength.ContentLength;
                                continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Caps the largest sizes so that their total fits the budget while smaller sizes stay as
        /// they are. Example: sizes 10, 50 and 100 with a budget of 120 give a cap of 60, so the
        /// result is 10, 50 and 60.
        /// </summary>
        public static IEnumerable<double> FitToBudget(this IEnumerable<double> sizes, double budget) {
            // sizes is enumerated several times (sorting, counting, First, Skip and the final
            // Select), so it must give the same values each time.
            var sortedSizes = sizes.Order();
            double upperBoundary = sortedSizes.GetUpperBoundaryToFit(budget);
            return sizes.Select(it => it.Coerce(0, upperBoundary));
        }
        /// <summary>
        /// Raises a common cap from the smallest size upward, where currentSolution is the total
        /// with every size above the cap cut down to it. An empty sequence makes First throw. For
        /// 10, 50 and 100 with budget 120: 3 × 10 = 30, moving to 50 adds 40 × 2 for 110, and
        /// moving to 100 would add 50 × 1 for 160, past 120, so the cap is 50 + 10 / 1 = 60.
        /// </summary>
        static double GetUpperBoundaryToFit(this IOrderedEnumerable<double> sizes, double budget) {
            int count = sizes.Count();
            double min = sizes.First();
            double currentSolution = count * min;
            // When even the smallest size times the count is over budget, every size shares the
            // budget equally.
            if(currentSolution >= budget)
                return budget / count;
            double currentCellSize = min;
            int currentIndex = 1;

            foreach(var size in sizes.Skip(1)) {
                double newSolution = currentSolution + (size - currentCellSize) * (count - currentIndex);
                if(newSolution >= budget)
                    return currentCellSize + (budget - currentSolution) / (count - currentIndex);
                currentSolution = newSolution;
                currentIndex++;
                currentCellSize = size;
            }
            // When everything fits, the cap is the largest size, so Coerce leaves the sizes
            // unchanged.
            return currentCellSize;
        }
    }
    /// <summary>
    /// Little wrapper which holds either constant length, or Star value and optional minimal / maximum constraint.
    /// </summary>
    public record struct ConstrainedSize(GridLength Length, double MinLength = 0.0, double MaxLength = double.MaxValue, Func<double> ContentLengthDelegate = null) {
        double? contentLength;
        /// <summary>
        /// The delegate runs at most once per struct copy, because the cache lives in the copy that
        /// read it. Measure reads it before queueing, so the queued copy keeps the value. With no
        /// delegate the length is 0.
        /// </summary>
        public double ContentLength => contentLength ??= ContentLengthDelegate?.Invoke() ?? 0.0;
    }
    internal record struct Constraint(double Min, double Max, double StarCount);
}
