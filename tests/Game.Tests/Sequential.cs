using Xunit;

// the game keeps static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
