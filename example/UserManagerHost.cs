/*
 * Brings the user manager up inside a host process and takes it down again. Start registers the
 * server-side modules with ATLoaderServices and the object factory once per process, guarded by a
 * static flag. It then sets the XMPP settings, reads UMMain.Instance, turns a shutdown request
 * into an exception, and registers the manager objects under the loader's names. Stop clears only
 * UMMain.Instance and the started flag, so the modules stay registered and a later Start reuses
 * them.
 */
using System;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.UserPresence;
using Microsoft.Practices.Unity;

namespace Example
{
  // The host's part of the start: the server sets up its modules, registers them with the loader,
  // then loads the user manager by calling UMMain.Instance and registers the component's objects
  // under the names their callers use. Tests start the component the same way.
  public static class UserManagerHost
  {
    /// <summary>
    /// Set only after RegisterServerModules returns without throwing, so a failed registration is
    /// tried again on the next Start.
    /// </summary>
    private static bool s_modulesRegistered;

    public static bool IsStarted { get; private set; }

    public static UMMain Start()
    {
      if (!s_modulesRegistered)
      {
        RegisterServerModules();
        s_modulesRegistered = true;
      }
      // Runs before the UMMain.Instance read below, so the settings are in place when that read
      // loads the manager.
      UMMain.InitXmppSettings(ATUserXmppFormat.Standard, true, true);
      UMMain main = UMMain.Instance;
      // If loading asked for a shutdown, this throws before any registration below; Program
      // catches it and returns 1, and IsStarted stays false.
      if (ATLoaderServices.ShutDownRequested)
      {
        throw new InvalidOperationException("the user manager asked the server to shut down while starting");
      }
      ATLoaderServices.RegisterObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager, main);
      // The same UMMain object is registered under both the user manager name and the network
      // authentication name, so either name yields one instance.
      ATLoaderServices.RegisterObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameNetAuthentication, main);
      ATLoaderServices.RegisterObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserLanguageManager, ATUserLanguageManager.Instance);
      ATLoaderServices.RegisterObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameWorkstationManager, ATWorkstationManager.Instance);
      main.BranchCreateWellKnown();
      IsStarted = true;
      return main;
    }

    public static void Stop()
    {
      // Nothing registered with the loader is undone here, and s_modulesRegistered stays true, so
      // the next Start skips RegisterServerModules.
      UMMain.Instance = null;
      IsStarted = false;
    }

    private static void RegisterServerModules()
    {
      // Kept in a variable because the loop below saves roles through this same instance after it
      // is registered.
      var roles = new RoleManager();
      ATLoaderServices.RegisterObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameContainerManager, new ContainerManager());
      ATLoaderServices.RegisterObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameTemplateManager, new TemplateManager());
      ATLoaderServices.RegisterObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameRoleManager, roles);
      ATLoaderServices.RegisterObject("ClientConfig", "ClientConfig.Manager", new ClientConfigManager());
      ATLoaderServices.RegisterObject("ContactList", "ContactList.Manager", new ContactListManager());
      ATLoaderServices.RegisterObject("UMSModule", "UMS.UMSManagerServer", new UMSManagerServer());
      ATLoaderServices.RegisterObject("UserPresence", "AUPConfigManager", new AUPConfigManager());
      ATLoaderServices.RegisterObject("Federation", ATLoaderServices.ObjectFederationSettingsManager, new FederationManager());
      ATLoaderServices.RegisterObject("MessageStore", "MessageStoreMailSender", new MessageStoreMailSender());
      // Registered in the object factory's server container rather than with the loader, so it is
      // resolved by its interface type, not by module and name.
      ATObjectFactory.Instance.ServerObjects.RegisterInstance<IConnectedClientsService>(new ConnectedClientsService());

      // The server's roles: each relationship role grants its own role right, the owner role
      // every right on a user.
      string[] userRights = { "Appointment.RightRead", "Appointment.ShowUserName", "Appointment.ShowUserEmail", "Appointment.ShowUserCompany" };
      foreach (var role in new[]
      {
        new { Guid = ATServices.RoleFriend, Name = "Friend" },
        new { Guid = ATServices.RoleAssistant, Name = "Assistant" },
        new { Guid = ATServices.RoleAssistantPlus, Name = "AssistantPlus" },
        new { Guid = ATServices.RoleTeamMember, Name = "TeamMember" },
        new { Guid = ATServices.RoleCoworker, Name = "Coworker" },
        new { Guid = ATServices.RoleExternalPerson, Name = "ExternalPerson" },
        new { Guid = ATServices.RoleUnknownPerson, Name = "UnknownPerson" },
        new { Guid = ATServices.RoleBlockedPerson, Name = "BlockedPerson" },
        new { Guid = ATServices.RoleObserver, Name = "Observer" },
        new { Guid = ATServices.RoleObservedUser, Name = "ObservedUser" },
      })
      {
        // BlockedPerson gets only its own role right; every other role gets the four user rights
        // plus "Appointment.Role" and its name, so Friend has five rights ending in
        // Appointment.RoleFriend.
        var rights = role.Name == "BlockedPerson" ? new[] { "Appointment.RoleBlockedPerson" } : userRights.Concat(new[] { "Appointment.Role" + role.Name });
        roles.RoleSave(new ATRole(role.Guid, role.Name, rights));
      }
      // Owner gets the four user rights plus create, modify and delete, seven in all, under a guid
      // parsed from text instead of an ATServices constant.
      roles.RoleSave(new ATRole(ATGuid.Parse("00000000-0000-0000-0000-000000000303"), "Owner", userRights.Concat(new[] { "Appointment.RightCreate", "Appointment.RightModify", "Appointment.RightDelete" })));
    }
  }
}
