using CALBEREL.Atlas.User;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
  // The user manager is a process-wide singleton: every test class that needs it joins this
  // collection, which starts it once through the example's start.
  public sealed class HostFixture
  {
    public HostFixture()
    {
      if (!UserManagerHost.IsStarted)
      {
        UserManagerHost.Start();
      }
    }

    public UMMain Main
    {
      get { return UMMain.Instance; }
    }
  }

  [CollectionDefinition("Host")]
  public sealed class HostCollection : ICollectionFixture<HostFixture>
  {
  }
}
