// Stand-in for the host server's module loader: a registry from (module id, object name) to the
// server object. The start registers the modules with RegisterObject; GetObject throws for an
// object nobody registered. ShutDownServer records (and logs) that the server was asked to stop;
// the start reads ShutDownRequested.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Loader
{
  public static class ATLoaderServices
  {
    public const string ModuleIdAtlas = "Atlas";

    // Object names inside ModuleIdAtlas.
    public const string ObjectNameContainerManager = "Atlas.ContainerManager";
    public const string ObjectNameTemplateManager = "Atlas.TemplateManager";
    public const string ObjectNameRoleManager = "Atlas.RoleManager";
    public const string ObjectNameUserManager = "Atlas.UserManager";
    public const string ObjectNameNetAuthentication = "Atlas.NetAuthentication";
    public const string ObjectNameUserLanguageManager = "Atlas.UserLanguageManager";
    public const string ObjectNameWorkstationManager = "Atlas.WorkstationManager";

    // Object name inside the module "Federation".
    public const string ObjectFederationSettingsManager = "Federation.SettingsManager";

    private static readonly object s_lock = new object();
    private static readonly Dictionary<string, object> s_objects = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    private static int s_shutDownRequests;
    private static readonly ATLogging s_log = new ATLogging("Atlas", "Loader");

    private static string Key(string a_module, string a_objectName)
    {
      return a_module + "/" + a_objectName;
    }

    // Registers (or replaces) a server object; null removes it.
    public static void RegisterObject(string a_module, string a_objectName, object a_object)
    {
      if (a_module == null)
      {
        throw new ArgumentNullException(nameof(a_module));
      }
      if (a_objectName == null)
      {
        throw new ArgumentNullException(nameof(a_objectName));
      }
      lock (s_lock)
      {
        if (a_object == null)
        {
          s_objects.Remove(Key(a_module, a_objectName));
        }
        else
        {
          s_objects[Key(a_module, a_objectName)] = a_object;
        }
      }
    }

    public static object GetObject(string a_module, string a_objectName)
    {
      lock (s_lock)
      {
        object obj;
        if (a_module != null && a_objectName != null && s_objects.TryGetValue(Key(a_module, a_objectName), out obj))
        {
          return obj;
        }
      }
      throw new ATException(string.Format("Object '{0}' of module '{1}' is not loaded.", a_objectName, a_module));
    }

    // Running when the module has a registered object, Disabled otherwise.
    public static ATModuleState GetModuleState(string a_module)
    {
      lock (s_lock)
      {
        string prefix = a_module + "/";
        foreach (string key in s_objects.Keys)
        {
          if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
          {
            return ATModuleState.Running;
          }
        }
        return ATModuleState.Disabled;
      }
    }

    public static void ShutDownServer()
    {
      lock (s_lock)
      {
        ++s_shutDownRequests;
      }
      s_log.LOG_ALERT("ATLoaderServices.ShutDownServer", "A component asked the server to shut down.");
    }

    public static bool ShutDownRequested
    {
      get { return ShutDownRequestCount > 0; }
    }

    public static int ShutDownRequestCount
    {
      get
      {
        lock (s_lock)
        {
          return s_shutDownRequests;
        }
      }
    }
  }
}
