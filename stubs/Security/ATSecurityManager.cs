// Stand-in for the host server's security manager: the rights that secured classes declare with
// [ATRight], and the security events. Group privilege changes are relayed from the user manager
// (loader object ObjectNameUserManager, IATSecUserManager) once someone listens to them; security
// changes are raised by the directory store when access control entries change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas
{
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
  public class ATRightAttribute : Attribute
  {
    public ATRightAttribute(string name)
    {
      Name = name;
      DisplNameIds = string.Empty;
      DescriptionStr = string.Empty;
    }

    public string Name { get; private set; }

    // "ResourceSet:key" of the display name
    public string DisplNameIds { get; set; }

    public string DescriptionStr { get; set; }
  }

  public delegate void ATDelegateOnGroupPrivilegeChanged(DateTime a_timeNow);
}

namespace CALBEREL.Atlas.Security
{
  public sealed class ATSecurityManager
  {
    public static readonly ATSecurityManager Instance = new ATSecurityManager();

    private readonly object m_lock = new object();
    private readonly Dictionary<Type, Hashtable> m_securedClasses = new Dictionary<Type, Hashtable>();
    private Action<DateTime> m_onGroupPrivilegeChanged;
    private Action<DateTime, ATOnEmptyUserCacheParams> m_onSecurityChanged;
    private IATSecUserManager m_userManager;

    private ATSecurityManager()
    {
    }

    public event Action<DateTime> EventOnGroupPrivilegeChanged
    {
      add
      {
        lock (m_lock)
        {
          m_onGroupPrivilegeChanged += value;
        }
        ConnectUserManager();
      }
      remove
      {
        lock (m_lock)
        {
          m_onGroupPrivilegeChanged -= value;
        }
      }
    }

    public event Action<DateTime, ATOnEmptyUserCacheParams> EventOnSecurityChanged
    {
      add
      {
        lock (m_lock)
        {
          m_onSecurityChanged += value;
        }
      }
      remove
      {
        lock (m_lock)
        {
          m_onSecurityChanged -= value;
        }
      }
    }

    // Registers every class of the calling assembly that declares rights.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RegisterAssembly()
    {
      Assembly assembly = Assembly.GetCallingAssembly();
      Type[] types;
      try
      {
        types = assembly.GetTypes();
      }
      catch (ReflectionTypeLoadException ex)
      {
        types = ex.Types.Where(t => t != null).ToArray();
      }
      foreach (Type type in types)
      {
        if (type.IsDefined(typeof(ATRightAttribute), true))
        {
          RegisterSecuredClass(type);
        }
      }
    }

    public void RegisterSecuredClass(Type a_type)
    {
      if (a_type == null) throw new ArgumentNullException("a_type");
      Hashtable rights = ReadRightAttributes(a_type);
      lock (m_lock)
      {
        m_securedClasses[a_type] = rights;
      }
    }

    // Right name → ATRightAttribute of a_type (declared on it or its base classes); a new table
    // each call, the caller may change it.
    public Hashtable GetRightAttributes(Type a_type)
    {
      if (a_type == null) throw new ArgumentNullException("a_type");
      Hashtable rights;
      lock (m_lock)
      {
        if (m_securedClasses.TryGetValue(a_type, out rights))
        {
          return new Hashtable(rights);
        }
      }
      return ReadRightAttributes(a_type);
    }

    // The same table, for the authorisation lookups.
    public Hashtable Acc_GetRightAttributes(Type a_type)
    {
      return GetRightAttributes(a_type);
    }

    internal void FireOnSecurityChanged(DateTime a_time, ATOnEmptyUserCacheParams a_params)
    {
      Action<DateTime, ATOnEmptyUserCacheParams> handlers;
      lock (m_lock)
      {
        handlers = m_onSecurityChanged;
      }
      if (handlers == null)
      {
        return;
      }
      foreach (Action<DateTime, ATOnEmptyUserCacheParams> handler in handlers.GetInvocationList())
      {
        try
        {
          handler(a_time, a_params);
        }
        catch (Exception ex)
        {
          SecurityLogServices.LOG_WARNING("ATSecurityManager.FireOnSecurityChanged", "ids_EmptyResource", ex);
        }
      }
    }

    internal void FireOnGroupPrivilegeChanged(DateTime a_time)
    {
      Action<DateTime> handlers;
      lock (m_lock)
      {
        handlers = m_onGroupPrivilegeChanged;
      }
      if (handlers == null)
      {
        return;
      }
      foreach (Action<DateTime> handler in handlers.GetInvocationList())
      {
        try
        {
          handler(a_time);
        }
        catch (Exception ex)
        {
          SecurityLogServices.LOG_WARNING("ATSecurityManager.FireOnGroupPrivilegeChanged", "ids_EmptyResource", ex);
        }
      }
    }

    private static Hashtable ReadRightAttributes(Type a_type)
    {
      Hashtable rights = new Hashtable();
      foreach (ATRightAttribute right in a_type.GetCustomAttributes(typeof(ATRightAttribute), true))
      {
        if (!string.IsNullOrEmpty(right.Name) && !rights.ContainsKey(right.Name))
        {
          rights.Add(right.Name, right);
        }
      }
      return rights;
    }

    // Subscribes once to the user manager's group privilege event (when it is registered).
    private void ConnectUserManager()
    {
      lock (m_lock)
      {
        if (m_userManager != null)
        {
          return;
        }
      }
      IATSecUserManager userManager = null;
      try
      {
        userManager = ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as IATSecUserManager;
      }
      catch (Exception ex)
      {
        SecurityLogServices.LOG_DEBUG("ATSecurityManager.ConnectUserManager", "No user manager: {0}", ex.Message);
      }
      if (userManager == null)
      {
        return;
      }
      lock (m_lock)
      {
        if (m_userManager != null)
        {
          return;
        }
        m_userManager = userManager;
      }
      userManager.EventOnGroupPrivilegeChanged += FireOnGroupPrivilegeChanged;
    }
  }

  public interface ISecurityManagerEventClient
  {
    void AddAccessUser(ATGuid a_user);

    void RemoveAccessUser(ATGuid a_user);

    // Stops the delivery of events.
    void CleanUp();
  }

  // Hands the security events on to the listeners of one secured object (its owner) and its
  // accessing users.
  public sealed class ATSecurityManagerEventDistributor
  {
    public static readonly ATSecurityManagerEventDistributor Instance = new ATSecurityManagerEventDistributor();

    private ATSecurityManagerEventDistributor()
    {
    }

    public ISecurityManagerEventClient CreateEventClient(ATGuid a_owner, Action<DateTime, ATOnEmptyUserCacheParams> a_onSecurityChanged,
      Action<DateTime> a_onGroupPrivilegeChanged)
    {
      return new EventClient(a_owner, a_onSecurityChanged, a_onGroupPrivilegeChanged);
    }

    private sealed class EventClient : ISecurityManagerEventClient
    {
      private readonly ATGuid m_owner;
      private readonly HashSet<ATGuid> m_users = new HashSet<ATGuid>();
      private Action<DateTime, ATOnEmptyUserCacheParams> m_onSecurityChanged;
      private Action<DateTime> m_onGroupPrivilegeChanged;

      public EventClient(ATGuid a_owner, Action<DateTime, ATOnEmptyUserCacheParams> a_onSecurityChanged, Action<DateTime> a_onGroupPrivilegeChanged)
      {
        m_owner = a_owner;
        m_onSecurityChanged = a_onSecurityChanged;
        m_onGroupPrivilegeChanged = a_onGroupPrivilegeChanged;
        ATSecurityManager.Instance.EventOnSecurityChanged += OnSecurityChanged;
        ATSecurityManager.Instance.EventOnGroupPrivilegeChanged += OnGroupPrivilegeChanged;
      }

      public void AddAccessUser(ATGuid a_user)
      {
        lock (m_users)
        {
          m_users.Add(a_user);
        }
      }

      public void RemoveAccessUser(ATGuid a_user)
      {
        lock (m_users)
        {
          m_users.Remove(a_user);
        }
      }

      public void CleanUp()
      {
        ATSecurityManager.Instance.EventOnSecurityChanged -= OnSecurityChanged;
        ATSecurityManager.Instance.EventOnGroupPrivilegeChanged -= OnGroupPrivilegeChanged;
        m_onSecurityChanged = null;
        m_onGroupPrivilegeChanged = null;
      }

      // without parameters the change may concern anyone; else only the owner and the accessing users
      private void OnSecurityChanged(DateTime a_time, ATOnEmptyUserCacheParams a_params)
      {
        Action<DateTime, ATOnEmptyUserCacheParams> handler = m_onSecurityChanged;
        if (handler == null)
        {
          return;
        }
        bool concerned = a_params == null || a_params.UserGuid == m_owner || a_params.UserGuid.IsEmptyGuid;
        if (!concerned)
        {
          lock (m_users)
          {
            concerned = m_users.Contains(a_params.UserGuid);
          }
        }
        if (concerned)
        {
          handler(a_time, a_params);
        }
      }

      private void OnGroupPrivilegeChanged(DateTime a_time)
      {
        Action<DateTime> handler = m_onGroupPrivilegeChanged;
        if (handler != null)
        {
          handler(a_time);
        }
      }
    }
  }
}
