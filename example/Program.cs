using System;
using System.Linq;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.MIS;

namespace Example
{
  // Starts the user manager in the stand-in host, prints what it loaded, and stops it on Enter or
  // at the end of the input.
  public static class Program
  {
    public static int Main(string[] args)
    {
      UMMain main;
      try
      {
        main = UserManagerHost.Start();
      }
      catch (Exception e)
      {
        Console.WriteLine("start failed: " + e.Message);
        return 1;
      }
      Console.WriteLine("users: " + main.UserGetAllGuids().Count);
      Console.WriteLine("groups: " + main.GroupGetAll().Count);
      var branches = main.BranchQueryAll(false, false, true);
      Console.WriteLine("branches: " + branches.Count);
      Console.WriteLine("config groups: " + branches.Sum(b => main.ConfigGroupQueryAll(b.ObjectGuid, false, false).Count));
      Console.WriteLine("MIS updater: " + (MISUpdater.Instance != null ? "running" : "stopped"));
      Console.WriteLine("Press Enter to stop.");
      Console.ReadLine();
      UserManagerHost.Stop();
      Console.WriteLine("stopped; MIS updater: " + (MISUpdater.Instance != null ? "running" : "stopped"));
      return 0;
    }
  }
}
