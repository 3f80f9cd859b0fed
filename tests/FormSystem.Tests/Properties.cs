using Xunit;

// The tests share one database and the program's static settings (Mtd): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
