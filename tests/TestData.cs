using System;
using System.IO;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.User;

namespace Tests
{
  // Branches, config groups and users the tests make through the user manager; names must be
  // unique across the tests (they share one process and store).
  internal static class TestData
  {
    internal const string Password = "Secret-12345";

    // Lets a user log in with account and password (the standard login mode).
    internal static readonly Action<ATUserSerial> PasswordLogin = u => u.LoginMode = (int)ATUserAuthenticationMode.Standard;

    // A new branch with its default config group (GuidConfigGroupDefault), read back.
    internal static ATBranch Branch(UMMain main, string name)
    {
      ATBranch branch = main.BranchGetNew(name, string.Empty);
      main.BranchCreateNew(branch);
      return main.BranchQuery(branch.ObjectGuid);
    }

    // A further config group in a branch, read back.
    internal static ATConfigGroup ConfigGroup(UMMain main, ATGuid branch, string name)
    {
      ATConfigGroup group = main.ConfigGroupGetNew(branch);
      group.Name = name;
      main.ConfigGroupCreateNew(branch, group);
      return main.ConfigGroupQuery(group.ObjectGuid);
    }

    // A new branch "name" with a further config group "name".
    internal static ATConfigGroup ConfigGroup(UMMain main, string name)
    {
      return ConfigGroup(main, Branch(main, name).ObjectGuid, name);
    }

    // A normal user "Test name", account "name@<xmpp domain>", with Password; customise may
    // change him before he is created. Returns him with his guid.
    internal static ATUserSerial User(UMMain main, ATGuid configGroup, string name, Action<ATUserSerial> customise = null)
    {
      ATUserSerial user = main.UserGetNew(configGroup, ATGuid.EmptyGuid());
      user.FirstName = "Test";
      user.LastName = name;
      user.AccountName = name + "@" + UMMain.GetXmppDomainFromCache();
      user.XmppAccount = null;
      user.Password = Password;
      customise?.Invoke(user);
      user.ObjectGuid = main.UserCreate(configGroup, user);
      return user;
    }

    // A branch "prefix.branch" with a config group "prefix.cg" and a user "prefix.name" per name.
    internal static ATConfigGroup Users(UMMain main, string prefix, out ATGuid[] users, params string[] names)
    {
      ATConfigGroup cg = ConfigGroup(main, Branch(main, prefix + ".branch").ObjectGuid, prefix + ".cg");
      users = names.Select(name => User(main, cg.ObjectGuid, prefix + "." + name).ObjectGuid).ToArray();
      return cg;
    }

    // What the component logs (standard error) while action runs.
    internal static string CaptureErrors(Action action)
    {
      TextWriter error = Console.Error;
      var log = new StringWriter();
      Console.SetError(TextWriter.Synchronized(log));
      try
      {
        action();
      }
      finally
      {
        Console.SetError(error);
      }
      return log.ToString();
    }
  }
}
