// The tests share the program's static settings (SysParam) and the device port, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
