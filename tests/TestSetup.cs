using Xunit;

// The game keeps its managers in statics, as Unity's single player does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
