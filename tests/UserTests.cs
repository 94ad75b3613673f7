/*
 * Tests the user life cycle through UMMain: creation, duplicates, lookups by guid, XMPP address,
 * mail, phone and name, saving, moves, locks, deletion, passwords and the XMPP domain. The
 * constructor creates the branch and the two config groups once, guarded by a static flag, because
 * xUnit builds a new instance of the class for every test. NewUser derives names, mail, phone
 * number and password from the user name, so each test keeps its users apart by name alone.
 * Several checks are repeated after ReloadAll or after a change of domain, to show that the
 * lookups follow the stored state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Cryptography;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.MIS;
using Xunit;

namespace Tests
{
  // Users, passwords, search and XMPP addresses, through the example's start.
  // The users live in a branch "ut-branch" with the config groups "ut-sales" and "ut-tech".
  [Collection("Host")]
  public class UserTests
  {
    /// <summary>
    /// Static because each test gets a new instance; the flag stops the branch and groups from
    /// being created a second time.
    /// </summary>
    private static bool s_made;
    private static ATGuid s_branch, s_sales, s_tech;
    private readonly HostFixture m_host;

    public UserTests(HostFixture host)
    {
      m_host = host;
      if (!s_made)
      {
        UMMain main = host.Main;
        s_branch = TestData.Branch(main, "ut-branch").ObjectGuid;
        s_sales = TestData.ConfigGroup(main, s_branch, "ut-sales").ObjectGuid;
        s_tech = TestData.ConfigGroup(main, s_branch, "ut-tech").ObjectGuid;
        s_made = true;
      }
    }

    // A normal user "name@<xmpp domain>" with names, mail, phone number and password of his own.
    private static ATUserSerial NewUser(UMMain main, ATGuid configGroup, string name, string phone = null)
    {
      return TestData.User(main, configGroup, name, u =>
      {
        u.FirstName = "First" + name;
        u.LastName = "Last" + name;
        u.Email = name + "@mail.example";
        // Without a given number, one is made from the name's hash: Math.Abs of the hash modulo
        // 100000 lies between 0 and 99999, for example a hash of -123456789 gives 56789 and so
        // "+49 231 555 56789".
        u.TelephoneNumber = phone ?? "+49 231 555 " + Math.Abs(name.GetHashCode() % 100000);
        // A password of each user's own, so the password tests can tell users apart.
        u.Password = "Pw-" + name + "-7x";
      });
    }

    [Fact]
    public void CreateUser()
    {
      UMMain main = m_host.Main;
      ATUserSerial anna = null;
      // Creation is captured in order to check the licence error text it writes to standard error.
      string log = TestData.CaptureErrors(() => anna = NewUser(main, s_sales, "ut.anna"));

      // The directory object's parent is the config group the user was created in.
      Assert.Equal(s_sales, ATDirectoryServices.ReadObject(anna.ObjectGuid, null).ParentObjectGuid);
      // The new user can be found at once by XMPP address, mail and phone.
      Assert.Equal(anna.ObjectGuid, main.UserGetGuid(anna.XmppAddress, ATUserIncludeFlag.NormalUser));
      Assert.Equal(anna.ObjectGuid, main.GetOneUserPerMail(anna.Email));
      Assert.Equal(anna.ObjectGuid, main.GetOneUserPerTelephone(new ATTCallNumber(anna.TelephoneNumber)));
      Assert.Contains("Licence error. User: " + anna.ObjectGuid, log);

      // The duplicate gets a new guid and the target group, keeps the names and comes with an
      // empty password.
      ATUserSerial copy = main.UserGetDuplicate(s_tech, anna.ObjectGuid);
      Assert.NotEqual(anna.ObjectGuid, copy.ObjectGuid);
      Assert.Equal(s_tech, copy.ParentObjectGuid);
      Assert.Equal(anna.LastName, copy.LastName);
      Assert.Equal("", copy.Password);

      // The copy still has anna's account: refused, and nothing of it is left.
      copy.Password = "Pw-copy-7x";
      Assert.Throws<ATUserExceptionUserExists>(() => main.UserCreate(s_tech, copy));
      // Neither the user manager nor the directory may keep any trace of the refused copy.
      Assert.False(main.UserExists(copy.ObjectGuid));
      Assert.Throws<ATDirectoryUnknownObjectException>(() => ATDirectoryServices.ReadObject(copy.ObjectGuid, null));
      // A null user is refused by an argument check.
      Assert.Throws<ArgumentNullException>(() => main.UserCreate(s_tech, null));
    }

    [Fact]
    public void ReadAndQueryUsers()
    {
      UMMain main = m_host.Main;
      ATUserSerial bob = NewUser(main, s_sales, "ut.bob");
      ATUserSerial carl = NewUser(main, s_tech, "ut.carl");

      ATUserSerial read = main.UserGet(bob.ObjectGuid);
      Assert.Equal(bob.AccountName, read.AccountName);
      Assert.Equal(bob.Email, main.UserGetEnumerate(bob.ObjectGuid).Email);
      // The out overloads also give branch and config group, or branch and a non-empty timestamp.
      Assert.True(main.UserExists(bob.ObjectGuid, out ATGuid branch, out ATConfigGroup group));
      Assert.Equal(s_branch, branch);
      Assert.Equal(s_sales, group.ObjectGuid);
      Assert.True(main.UserExists(carl.ObjectGuid, out branch, out string timestamp));
      Assert.Equal(s_branch, branch);
      Assert.NotEmpty(timestamp);
      Assert.False(main.UserExists(ATGuid.NewGuid()));
      // An unknown guid is false for UserExists but an exception for UserGet.
      Assert.Throws<ATUserExceptionUserNotFound>(() => main.UserGet(ATGuid.NewGuid()));

      Assert.Contains(main.UserGetAll().Cast<ATUserSerial>(), u => u.ObjectGuid == bob.ObjectGuid);
      Assert.Contains(carl.ObjectGuid, main.UserGetAllGuids().Cast<ATGuid>());
      // Unknown guids are skipped: three asked for, two returned.
      Assert.Equal(2, main.UserGetByUserGuids(new ArrayList { bob.ObjectGuid, carl.ObjectGuid, ATGuid.NewGuid() }).Count);
      // The FIRSTNAME filter matches "firstut.carl" against "Firstut.carl", so the comparison
      // ignores case.
      Assert.Equal(new[] { carl.ObjectGuid }, main.UserGetAll3("", ATUserServices.User.Filter.FIRSTNAME, "firstut.carl").Cast<ATUserSerial>().Select(u => u.ObjectGuid));
      Assert.Contains(main.UserGetAll3("", ATUserServices.User.Filter.ALL, null).Cast<ATUserSerial>(), u => u.ObjectGuid == bob.ObjectGuid);
      // Branch search filtered by the last name gives only bob, not carl.
      Assert.Equal(new[] { bob.ObjectGuid }, main.UserGetByBranches(new List<ATGuid> { s_branch }, "Lastut.bob", ATUserIncludeFlag.NormalUser).Cast<ATUserSerial>().Select(u => u.ObjectGuid));
      // Both users are among the branch's users; other users may be there too.
      Assert.Subset(new HashSet<ATGuid>(main.UserGetByBranch(s_branch)), new HashSet<ATGuid> { bob.ObjectGuid, carl.ObjectGuid });
      Assert.Contains(carl.ObjectGuid, main.UserGetByConfigGroup(s_tech));
      Assert.DoesNotContain(carl.ObjectGuid, main.UserGetByConfigGroup(s_sales));
      Assert.Subset(new HashSet<ATGuid>(main.UserGetByConfigGroup(new List<ATGuid> { s_sales, s_tech })), new HashSet<ATGuid> { bob.ObjectGuid, carl.ObjectGuid });
      Assert.True(main.UserAnyByBranch(s_branch));
      Assert.True(main.UserAnyByConfigGroup(new HashSet<ATGuid> { s_tech }));
      Assert.False(main.UserAnyByConfigGroup(new HashSet<ATGuid> { ATGuid.NewGuid() }));

      Assert.Equal(bob.AccountName, main.UserGetAccountName(bob.ObjectGuid));
      Assert.Equal(bob.Email, main.UserGetEmailAddress(bob.ObjectGuid));
      Assert.Equal(bob.TelephoneNumber, main.UserGetOfficeNumber(bob.ObjectGuid));
      // The path joins the branch and config group names with " > ".
      Assert.Equal("ut-branch > ut-sales", main.UserGetConfigGroupPath(bob.ObjectGuid));
      Assert.Equal(s_tech, main.UserGetConfigGroupId(carl.ObjectGuid));
      // UserGetName gives "Last, First (account)", while the display name is "First Last".
      Assert.Equal("Lastut.bob, Firstut.bob (" + bob.AccountName + ")", main.UserGetName(bob.ObjectGuid));
      Assert.Equal("Firstut.carl Lastut.carl", main.UserGetDisplayName(carl.ObjectGuid));
      Assert.True(main.UserGetResourceContainer(bob.ObjectGuid, out ATGuid publicContainer, out ATGuid privateContainer));
      Assert.False(publicContainer.IsEmptyGuid);
      Assert.Equal(publicContainer, main.UserGetPublicContainer(bob.ObjectGuid));

      var found = new HashSet<ATGuid>();
      // Spaces round the mail and its case are ignored; matches are added to the set passed by
      // ref.
      main.UserGetByEmail(new ATStringCollection { " UT.Bob@mail.example " }, ref found);
      Assert.Equal(new[] { bob.ObjectGuid }, found);
      found = new HashSet<ATGuid>();
      // The name search takes "last first" order, in lowercase.
      main.UserGetByFirstAndLastName(new ATStringCollection { "lastut.carl firstut.carl" }, ref found);
      Assert.Equal(new[] { carl.ObjectGuid }, found);
      // a user without an e-mail address is found by name too
      ATUserSerial carlNoMail = main.UserGet(carl.ObjectGuid);
      // The mail is cleared and saved, to show that the name search does not depend on it.
      carlNoMail.Email = "";
      main.UserSave(carlNoMail, ATUserSaveFlag.None);
      found = new HashSet<ATGuid>();
      main.UserGetByFirstAndLastName(new ATStringCollection { "lastut.carl firstut.carl" }, ref found);
      Assert.Equal(new[] { carl.ObjectGuid }, found);
    }

    [Fact]
    public void SaveMoveLockAndDeleteUser()
    {
      UMMain main = m_host.Main;
      ATUserSerial dora = NewUser(main, s_sales, "ut.dora");

      ATUserSerial changed = main.UserGet(dora.ObjectGuid);
      changed.Department = "Research";
      changed.Email = "ut.dora.new@mail.example";
      // Only the part before '@' changes: "ut.dora@d" becomes "ut.dora2@d".
      changed.AccountName = "ut.dora2" + changed.AccountName.Substring(changed.AccountName.IndexOf('@'));
      changed.XmppAccount = changed.AccountName;
      main.UserSave(changed, ATUserSaveFlag.None);
      Assert.Equal("Research", main.UserGet(dora.ObjectGuid).Department);
      // The XMPP address follows the new account.
      Assert.Equal(changed.AccountName, changed.XmppAddress);
      Assert.Equal(dora.ObjectGuid, main.UserGetGuid(changed.AccountName, ATUserIncludeFlag.NormalUser));
      // The old address no longer resolves; EmptyGuid means no match.
      Assert.Equal(ATGuid.EmptyGuid(), main.UserGetGuid(dora.XmppAddress, ATUserIncludeFlag.NormalUser));
      Assert.Equal(dora.ObjectGuid, main.GetOneUserPerMail("ut.dora.new@mail.example"));
      Assert.Empty(main.GetUserPerMail(dora.Email));
      // A save from a copy read before the last save is refused.
      Assert.Throws<ATUserExceptionDirObjectModified>(() => main.UserSave(changed, ATUserSaveFlag.None));

      // The move is checked in the user record, in the directory and in the config-group lookup.
      main.UserMove(s_tech, dora.ObjectGuid);
      Assert.Equal(s_tech, main.UserGet(dora.ObjectGuid).ParentObjectGuid);
      Assert.Equal(s_tech, ATDirectoryServices.ReadObject(dora.ObjectGuid, null).ParentObjectGuid);
      Assert.Contains(dora.ObjectGuid, main.UserGetByConfigGroup(s_tech));

      // The lock sets Interlock with its text; the reset clears it again.
      main.UserSetInterlock(dora.ObjectGuid, "on leave");
      ATUserSerial locked = main.UserGet(dora.ObjectGuid);
      Assert.True(locked.Interlock);
      Assert.Equal("on leave", locked.InterlockDescr);
      main.UserResetInterlock(dora.ObjectGuid);
      Assert.False(main.UserGet(dora.ObjectGuid).Interlock);

      // After deletion every lookup comes back empty, the address even with All included.
      main.UserDelete(dora.ObjectGuid);
      Assert.False(main.UserExists(dora.ObjectGuid));
      Assert.Equal(ATGuid.EmptyGuid(), main.UserGetGuid(changed.XmppAddress, ATUserIncludeFlag.All));
      Assert.Empty(main.GetUserPerMail("ut.dora.new@mail.example"));
      Assert.Empty(main.GetUserPerTelephone(new ATTCallNumber(dora.TelephoneNumber)));
      Assert.Throws<ATDirectoryUnknownObjectException>(() => ATDirectoryServices.ReadObject(dora.ObjectGuid, null));
    }

    [Fact]
    public void ChangeAndResetPassword()
    {
      UMMain main = m_host.Main;
      ATUserSerial eve = NewUser(main, s_sales, "ut.eve");

      // The change is sent encrypted with the old and the new password; a wrong old password gives
      // ATUserExceptionPassword.
      main.UserChangePassword(eve.ObjectGuid, ATCryptographyServices.EncryptNewPassword(eve.Password, "New-Secret-9"));
      Assert.Equal("New-Secret-9", main.UserGetPassword(eve.ObjectGuid));
      Assert.Throws<ATUserExceptionPassword>(() => main.UserChangePassword(eve.ObjectGuid, ATCryptographyServices.EncryptNewPassword("wrong", "Other-Secret-9")));

      string folder = Path.Combine(Path.GetTempPath(), "ut-mail-" + Guid.NewGuid().ToString("N"));
      // Mail goes to a new temporary folder, so the reset mail can be read as a file; the finally
      // block clears the setting and deletes the folder.
      ATConfigFile.Set(MessageStoreMailSender.MailFolderKey, folder);
      try
      {
        var done = new List<ATGuid>();
        // The reset makes a new password, reports the guid to the callback and mails it: the one
        // file must be addressed to the user and contain the new password.
        main.UserResetPassword(new List<ATGuid> { eve.ObjectGuid }, guids => done.AddRange(guids));
        Assert.Equal(new[] { eve.ObjectGuid }, done);
        string password = main.UserGetPassword(eve.ObjectGuid);
        Assert.NotEqual("New-Secret-9", password);
        string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(folder)));
        Assert.Contains("To: " + eve.Email, mail);
        Assert.Contains(password, mail);
      }
      finally
      {
        ATConfigFile.Set(MessageStoreMailSender.MailFolderKey, null);
        if (Directory.Exists(folder))
        {
          Directory.Delete(folder, true);
        }
      }
    }

    [Fact]
    public void PasswordComplexityTemplatesAndChecks()
    {
      UMMain main = m_host.Main;
      // Round trip of a template: created as MidSecure, saved as HighSecure and read back; the
      // list maps the guid string to the name.
      var template = new ATUserPasswordComplexityTemplate { Name = "ut-strict", Complexity = ATUserPasswordComplexity.MidSecure };
      ATGuid id = main.CreatePasswordComplexityTemplate(template);
      Assert.Equal(ATUserPasswordComplexity.MidSecure, main.GetPasswordComplexityTemplate(id).Complexity);
      template.Complexity = ATUserPasswordComplexity.HighSecure;
      Assert.True(main.SavePasswordComplexityTemplate(id, template));
      Assert.Equal(ATUserPasswordComplexity.HighSecure, main.GetPasswordComplexityTemplate(id).Complexity);
      Assert.Equal("ut-strict", main.GetAllPasswordComplexityTemplates()[id.ToString()]);

      // The config group asks for LowSecure: a password of 3 characters is refused.
      ATUserSerial finn = NewUser(main, s_sales, "ut.finn");
      // The refused change leaves the old password in place, and that password still meets the
      // group's complexity.
      Assert.Throws<ATUserExceptionPasswordComplexity>(() => main.UserChangePassword(finn.ObjectGuid, ATCryptographyServices.EncryptNewPassword(finn.Password, "abc")));
      Assert.Equal(finn.Password, main.UserGetPassword(finn.ObjectGuid));
      Assert.True(main.IsComplexityEnough(finn.ObjectGuid));
    }

    [Fact]
    public void FindUsersByMailAndPhone()
    {
      UMMain main = m_host.Main;
      // The two numbers are written differently, but both are expected to match +49231777100.
      ATUserSerial gina = NewUser(main, s_sales, "ut.gina", "+49 231 777 100");
      ATUserSerial hugo = NewUser(main, s_tech, "ut.hugo", "0049 (231) 777-100");

      // The same checks run before and after a reload.
      for (int round = 0; round < 2; round++)
      {
        Assert.Equal(new[] { gina.ObjectGuid, hugo.ObjectGuid }.OrderBy(g => g.ToString()), main.GetUserPerTelephone(new ATTCallNumber("+49231777100")).OrderBy(g => g.ToString()));
        // With two matches, GetOneUserPerTelephone gives EmptyGuid rather than picking one.
        Assert.Equal(ATGuid.EmptyGuid(), main.GetOneUserPerTelephone(new ATTCallNumber("+49231777100")));
        // The mail lookup ignores case.
        Assert.Equal(new[] { hugo.ObjectGuid }, main.GetUserPerMail("UT.Hugo@Mail.Example"));
        Assert.Equal(gina.ObjectGuid, main.GetOneUserPerMail(gina.Email));
        // Limited to web users, a normal user's mail finds nothing.
        Assert.Empty(main.GetUserPerMail(gina.Email, ATUserIncludeFlag.WebUser));
        // The reload builds the search caches again from the stored users.
        main.ReloadAll();
      }
    }

    [Fact]
    public void XmppAddressesAndDomainChange()
    {
      UMMain main = m_host.Main;
      string domain = ATGeneralSettingsManager.Instance.XmppDomain;
      ATUserSerial ida = NewUser(main, s_sales, "ut.ida");

      Assert.Equal("ut.ida@" + domain, main.UserGetXmppAddress(ida.ObjectGuid));
      Assert.Equal(ida.ObjectGuid, main.UserGetGuid("UT.Ida@" + domain, ATUserIncludeFlag.NormalUser));
      // A guid string converts to the address; an address given as input is not converted and the
      // call returns null.
      Assert.True(main.UserConvertToXmppAddress(ida.ObjectGuid.ToString(), out string address));
      Assert.Equal("ut.ida@" + domain, address);
      Assert.Null(main.UserConvertToXmppAddress(address, out address));
      // A guid string converts to the account, while an unknown address gives false.
      Assert.True(main.UserConvertToAccount(ida.ObjectGuid.ToString(), out string account));
      Assert.Equal(ida.XmppAccount, account);
      Assert.False(main.UserConvertToAccount("nobody@" + domain, out account));
      // A URI counts as local when its host is the XMPP domain.
      Assert.True(main.IsUriLocalXmppDomain("https://" + domain + "/meet"));
      Assert.False(main.IsUriLocalXmppDomain("https://elsewhere.example/meet"));

      try
      {
        // Addresses follow the domain at once: the user resolves under the new domain and no
        // longer under the old one; the finally block restores it, and after that the old address
        // resolves again.
        ATGeneralSettingsManager.Instance.XmppDomain = "ut-domain.example";
        Assert.Equal("ut.ida@ut-domain.example", main.UserGetXmppAddress(ida.ObjectGuid));
        Assert.Equal(ida.ObjectGuid, main.UserGetGuid("ut.ida@ut-domain.example", ATUserIncludeFlag.NormalUser));
        Assert.Equal(ATGuid.EmptyGuid(), main.UserGetGuid("ut.ida@" + domain, ATUserIncludeFlag.NormalUser));
        Assert.True(main.IsUriLocalXmppDomain("https://ut-domain.example/meet"));
      }
      finally
      {
        ATGeneralSettingsManager.Instance.XmppDomain = domain;
      }
      Assert.Equal(ida.ObjectGuid, main.UserGetGuid("ut.ida@" + domain, ATUserIncludeFlag.NormalUser));
    }
  }
}
