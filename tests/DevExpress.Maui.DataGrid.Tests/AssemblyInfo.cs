// The grid runs on one UI thread, as on the phone; MAUI's XAML loading is not made for parallel use.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
