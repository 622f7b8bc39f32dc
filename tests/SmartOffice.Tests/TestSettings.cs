// The tests share machine-wide state (the Running Object Table, Mono's registry): run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
