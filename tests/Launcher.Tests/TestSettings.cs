using Xunit;

// The tests share the machine's registry, ~/.config, environment variables and the program's
// settings, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
