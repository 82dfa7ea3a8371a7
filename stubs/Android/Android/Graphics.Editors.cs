// Stand-in for Android.Graphics.Drawables.StateListDrawable of the Android runtime: it keeps a drawable per state set.
using System.Collections.Generic;

namespace Android.Graphics.Drawables {
    public partial class StateListDrawable : Drawable {
        readonly List<(int[] States, Drawable Drawable)> states = new List<(int[], Drawable)>();
        public void AddState(int[] stateSet, Drawable drawable) { states.Add((stateSet, drawable)); }
        /// <summary>The first drawable whose states all appear in the given state set, as Android picks it.</summary>
        public Drawable GetStateDrawable(int[] stateSet) {
            foreach(var entry in states)
                if(System.Array.TrueForAll(entry.States, s => s < 0 ? System.Array.IndexOf(stateSet, -s) < 0 : System.Array.IndexOf(stateSet, s) >= 0))
                    return entry.Drawable;
            return null;
        }
    }
}
