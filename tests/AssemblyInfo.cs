// The program keeps its state in statics and runs one form at a time: tests run one by one.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
