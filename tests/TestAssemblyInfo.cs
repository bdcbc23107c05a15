using Xunit;

// The facades keep their implementation in statics and the stand-in's windows are WinForms
// controls, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
