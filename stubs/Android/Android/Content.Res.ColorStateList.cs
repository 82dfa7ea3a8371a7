// Stand-in for Android's ColorStateList (android.content.res): colours matched to drawable state sets by index.
using System.Linq;

namespace Android.Content.Res {
    public partial class ColorStateList : Java.Lang.Object {
        public ColorStateList(int[][] states, int[] colors) {
            States = states;
            Colors = colors;
        }
        public int[][] States { get; }
        public int[] Colors { get; }
        /// <summary>The colour of the first state set that the given states hold (an empty set matches any), else the default.</summary>
        public int GetColorForState(int[] stateSet, int defaultColor) {
            for(int i = 0; i < States.Length; i++)
                if(States[i].All(s => stateSet.Contains(s)))
                    return Colors[i];
            return defaultColor;
        }
    }
}
