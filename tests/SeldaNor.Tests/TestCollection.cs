using Xunit;

// Tests share one database file and process-wide settings: no parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
