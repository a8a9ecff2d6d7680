using Xunit;

// The stand-in engine keeps one scene, one frame loop and one set of PlayerPrefs per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
