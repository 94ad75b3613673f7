/*
 * Tests the user language and workstation managers as other modules obtain them from the loader,
 * and checks that they are the same singletons. The language test follows a change from the
 * manager into the impersonated client identity, the connected-clients service and the client
 * config changes. It also checks that unknown codes are rejected and that a config group's
 * language template reaches users without a language of their own. The workstation test creates
 * and saves templates and shows that a user's function set stays cached until the user is saved.
 * Effects that cross modules arrive asynchronously and are polled with StartTests.WaitFor.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.Language;
using Microsoft.Practices.Unity;
using Xunit;

namespace Tests
{
  // The language and workstation managers other modules fetch from the loader.
  [Collection("Host")]
  public class LanguageAndWorkstationTests
  {
    private readonly HostFixture m_host;

    public LanguageAndWorkstationTests(HostFixture host)
    {
      m_host = host;
    }

    /// <summary>
    /// Reads the locale of the client identity while impersonating the user; RevertUser in finally
    /// restores the thread even if reading the locale throws.
    /// </summary>
    private static string Locale(ATGuid user)
    {
      Assert.True(ATAuthenticationServices.ImpersonateUser(user));
      try
      {
        return ATAuthenticationServices.ClientIdentity.Locale;
      }
      finally
      {
        ATAuthenticationServices.RevertUser();
      }
    }

    [Fact]
    public void UserLanguageIsChangedStoredAndAnnounced()
    {
      UMMain main = m_host.Main;
      var languages = (ATUserLanguageManager)ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserLanguageManager);
      Assert.Same(ATUserLanguageManager.Instance, languages);
      ATGuid user = TestData.User(main, TestData.Branch(main, "langws.lang.branch").GuidConfigGroupDefault, "langws.lang.user").ObjectGuid;
      string before = languages.GetUserLanguage(user);
      // A new user has no language of his own, so he gets the server default, which also appears
      // as his locale.
      Assert.Equal(languages.GetDefaultLanguage(), before);
      Assert.Equal(before, Locale(user));

      // Codes are stored in lower case: 'FR' is read back as 'fr'.
      languages.ChangeUserLanguage(user, "FR");
      Assert.Equal("fr", languages.GetUserLanguage(user));
      Assert.Equal("fr", Locale(user));
      var clients = (ConnectedClientsService)ATObjectFactory.Instance.ServerObjects.Resolve<IConnectedClientsService>();
      // The change is reported to connected clients and recorded as a client config change of the
      // LanguageId section.
      Assert.True(StartTests.WaitFor(() => clients.LanguageReports.Contains(new KeyValuePair<ATGuid, string>(user, "fr"))));
      var clientConfig = (ClientConfigManager)ATLoaderServices.GetObject("ClientConfig", "ClientConfig.Manager");
      Assert.True(StartTests.WaitFor(() => clientConfig.GetChanges().Any(c => c.UserGuid == user && c.Sections == CCServerSectionType.LanguageId)));
      // Clearing the cached entry and reading again shows that the language was stored, not only
      // cached.
      languages.ClearUserLanguageCacheSingle(user);
      Assert.Equal("fr", languages.GetUserLanguage(user));

      // An unknown code is ignored and the previous language stays; SetDefaultLanguage below
      // behaves the same way.
      languages.ChangeUserLanguage(user, "xx");
      Assert.Equal("fr", languages.GetUserLanguage(user));

      string serverDefault = languages.GetDefaultLanguage();
      languages.SetDefaultLanguage("it");
      languages.SetDefaultLanguage("xx");
      Assert.Equal("it", languages.GetDefaultLanguage());
      // The server default is restored because other tests share the host.
      languages.SetDefaultLanguage(serverDefault);
      Assert.Equal(serverDefault, languages.GetDefaultLanguage());

      // the language of a config group's template reaches its users without a language of their own
      ATConfigGroup group = main.ConfigGroupQuery(TestData.Branch(main, "langws.template").GuidConfigGroupDefault);
      ATGuid plain = TestData.User(main, group.ObjectGuid, "langws.template.plain").ObjectGuid;
      ATGuid own = TestData.User(main, group.ObjectGuid, "langws.template.own").ObjectGuid;
      languages.ChangeUserLanguage(own, "fr");
      // The group's language template is set to 'it' and announced under the language category;
      // plain, who has no language of his own, takes it, while own keeps 'fr'.
      languages.SaveLanguageTemplate(group.GuidLanguage, new ATLanguageTemplate("_Lang", string.Empty, "it"));
      main.ConfigGroupTemplateChanged(group.GuidLanguage, ATUserLanguageManager.LanguageTemplateCategory, null);
      Assert.True(StartTests.WaitFor(() => languages.GetUserLanguage(plain) == "it"));
      Assert.Equal("fr", languages.GetUserLanguage(own));
    }

    /// <summary>
    /// Wraps the names in the StringCollection that the template constructor takes.
    /// </summary>
    private static StringCollection Functions(params string[] names)
    {
      var functions = new StringCollection();
      functions.AddRange(names);
      return functions;
    }

    [Fact]
    public void WorkstationTemplatesGiveUsersTheirFunctions()
    {
      UMMain main = m_host.Main;
      var workstations = (ATWorkstationManager)ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameWorkstationManager);
      Assert.Same(ATWorkstationManager.Instance, workstations);
      // The constructor takes a name, a second string, the functions and the inherited functions,
      // as the reads below confirm.
      ATGuid created = workstations.CreateTemplate(new ATWorkstationTemplate("langws.ws.template", "ws", Functions("Fax", "Sms"), Functions("Voicemail")));
      ATWorkstationTemplate read = workstations.GetTemplate(created);
      Assert.Equal("langws.ws.template", read.Name);
      Assert.Equal(new[] { "Fax", "Sms" }, read.Functions.Cast<string>());
      Assert.Equal(new[] { "Voicemail" }, read.FunctionsInherited.Cast<string>());
      // Saving under an unknown guid returns false instead of creating a template.
      Assert.False(workstations.SaveTemplate(ATGuid.NewGuid(), read));

      ATGuid configGroup = TestData.Branch(main, "langws.ws.branch").GuidConfigGroupDefault;
      ATGuid user = TestData.User(main, configGroup, "langws.ws.user").ObjectGuid;
      // The user's functions come from the workstation template of his config group.
      ATGuid template = main.ConfigGroupQuery(configGroup).GuidWorkstation;
      HashSet<string> functions = workstations.GetFunctionsForUser(user);
      Assert.NotEmpty(functions);
      Assert.Equal(workstations.GetTemplate(template).Functions.Cast<string>().OrderBy(f => f), functions.OrderBy(f => f));

      Assert.True(workstations.SaveTemplate(template, new ATWorkstationTemplate("langws.ws.saved", "ws", Functions("Telephony"), Functions())));
      Assert.Equal("langws.ws.saved", workstations.GetTemplate(template).Name);
      // After the template is saved, the user's function set is still the same cached instance;
      // only saving the user makes it reflect the new template.
      Assert.Same(functions, workstations.GetFunctionsForUser(user));
      main.UserSave(main.UserGet(user), ATUserSaveFlag.None);
      Assert.Equal(new[] { "Telephony" }, workstations.GetFunctionsForUser(user));
    }
  }
}
