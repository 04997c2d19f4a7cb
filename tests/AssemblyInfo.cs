// The engine stand-in keeps one world, so the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
