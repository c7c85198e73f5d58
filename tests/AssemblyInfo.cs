using Xunit;

// The app keeps process-wide state (Application.Current, the device's main loop, settings read from
// the environment), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
