using Xunit;

// The client's singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
