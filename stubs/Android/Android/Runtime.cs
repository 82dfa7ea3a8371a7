// Stand-in for the Android.Runtime types of the Android runtime (Mono.Android) that the project's files use.
using System;

namespace Android.Runtime {
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    /// <summary>Resource ids are plain constants here, so there is nothing to update.</summary>
    public static partial class ResourceIdManager {
        public static void UpdateIdValues() { }
    }
}

namespace _Microsoft.Android.Resource.Designer {
    /// <summary>Stand-in for the resource designer class that the Android build generates.</summary>
    public partial class Resource { }
}
