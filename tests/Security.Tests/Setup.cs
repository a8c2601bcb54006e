using Xunit;

// The stand-ins hold process-wide state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
