using Xunit;

// The programs keep their settings in one machine-wide folder, which several tests write:
// the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
