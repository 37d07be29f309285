using Xunit;

// The app is one static Application, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
