using Xunit;

// The database tests open SQLite files and resolve many types at once; Mono runs them reliably one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
