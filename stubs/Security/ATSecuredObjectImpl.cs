// Stand-in for the host server's secured-object data: owner, role parent and access control entries
// (right, principal, allow/deny) of a directory object, with a text form stored in the directory
// property "calberelAtlasDirectoryClassSecured_securedObject".
// Access check for a token: the object's own entries, then the entries of the secured objects
// stored directly below the role parent (role holders) and the role manager's role holders of the
// role parent (their members get the rights of the holder's role), then the container's own entries
// and the role holders below it. At each step a matching deny wins over a matching allow; the first step
// with a matching entry decides. The system token has every right.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas
{
  public interface IATSecuredObject
  {
    ATGuid Owner { get; }

    bool HasAccess(string a_right, ATGuid a_container, bool a_isPrivateContainer);
  }

  [Serializable]
  public class ATSecuredObjectImpl
  {
    private struct Ace
    {
      public string Right;
      public ATGuid Principal;
      public bool Allow;
    }

    private readonly List<Ace> m_aces = new List<Ace>();

    public ATSecuredObjectImpl()
    {
      ObjectGuid = ATGuid.Empty;
      Owner = ATGuid.Empty;
      RoleParentGuid = ATGuid.Empty;
    }

    internal ATGuid ObjectGuid { get; set; }

    internal ATGuid Owner { get; set; }

    internal ATGuid RoleParentGuid { get; set; }

    internal bool HasAces
    {
      get { lock (m_aces) { return m_aces.Count > 0; } }
    }

    public static ATSecuredObjectImpl Parse(string a_text)
    {
      if (a_text == null) throw new ArgumentNullException("a_text");
      ATSecuredObjectImpl result = new ATSecuredObjectImpl();
      foreach (string part in a_text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
      {
        int eq = part.IndexOf('=');
        if (eq <= 0) throw new FormatException("Invalid secured object: " + a_text);
        string key = part.Substring(0, eq);
        string value = part.Substring(eq + 1);
        switch (key)
        {
          case "object": result.ObjectGuid = ATGuid.Parse(value); break;
          case "owner": result.Owner = ATGuid.Parse(value); break;
          case "roleParent": result.RoleParentGuid = ATGuid.Parse(value); break;
          case "ace":
            string[] fields = value.Split('|');
            if (fields.Length != 3 || (fields[0] != "+" && fields[0] != "-")) throw new FormatException("Invalid entry: " + value);
            result.m_aces.Add(new Ace { Allow = fields[0] == "+", Principal = ATGuid.Parse(fields[1]), Right = Uri.UnescapeDataString(fields[2]) });
            break;
          default: throw new FormatException("Invalid secured object: " + a_text);
        }
      }
      return result;
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("object=").Append(ObjectGuid).Append(";owner=").Append(Owner).Append(";roleParent=").Append(RoleParentGuid);
      lock (m_aces)
      {
        foreach (Ace ace in m_aces)
        {
          sb.Append(";ace=").Append(ace.Allow ? "+" : "-").Append('|').Append(ace.Principal).Append('|').Append(Uri.EscapeDataString(ace.Right));
        }
      }
      return sb.ToString();
    }

    // a_allRights: the rights defined for the object's class (right name → ATRightAttribute); an
    // unknown right is never granted.
    public bool HasAccess(string a_right, Hashtable a_allRights, ATGuid a_container)
    {
      return HasAccess(a_right, a_allRights, a_container, false);
    }

    public bool HasAccess(string a_right, Hashtable a_allRights, ATGuid a_container, bool a_isPrivateContainer)
    {
      if (a_allRights != null && !a_allRights.ContainsKey(a_right))
      {
        return false;
      }
      return Evaluate(ATAuthenticationServices.CurrentToken, a_right, a_container, a_isPrivateContainer, true);
    }

    internal ATSecuredObjectImpl Clone()
    {
      ATSecuredObjectImpl copy = new ATSecuredObjectImpl { ObjectGuid = ObjectGuid, Owner = Owner, RoleParentGuid = RoleParentGuid };
      lock (m_aces)
      {
        copy.m_aces.AddRange(m_aces);
      }
      return copy;
    }

    internal void AddAce(string a_right, ATGuid a_principal, bool a_allow)
    {
      if (string.IsNullOrEmpty(a_right)) throw new ArgumentNullException("a_right");
      lock (m_aces)
      {
        m_aces.RemoveAll(a => a.Right == a_right && a.Principal == a_principal);
        m_aces.Add(new Ace { Right = a_right, Principal = a_principal, Allow = a_allow });
      }
    }

    internal void AddAcesFrom(ATSecuredObjectImpl a_other)
    {
      List<Ace> others;
      lock (a_other.m_aces)
      {
        others = new List<Ace>(a_other.m_aces);
      }
      foreach (Ace ace in others)
      {
        lock (m_aces)
        {
          if (m_aces.Any(a => a.Right == ace.Right && a.Principal == ace.Principal))
          {
            continue;
          }
        }
        AddAce(ace.Right, ace.Principal, ace.Allow);
      }
    }

    internal void RemoveRight(string a_right)
    {
      lock (m_aces)
      {
        m_aces.RemoveAll(a => a.Right == a_right);
      }
    }

    // true/false from this object's entries, null when none matches.
    internal bool? Decide(ICollection<ATGuid> a_principals, string a_right)
    {
      bool allowed = false;
      lock (m_aces)
      {
        foreach (Ace ace in m_aces)
        {
          if (ace.Right == a_right && a_principals.Contains(ace.Principal))
          {
            if (!ace.Allow)
            {
              return false;
            }
            allowed = true;
          }
        }
      }
      return allowed ? true : (bool?)null;
    }

    // a_own = false: only the container decides (default relationships). A private container is
    // consulted for the owner only.
    internal bool Evaluate(ATSecurityAccessToken a_token, string a_right, ATGuid a_container, bool a_isPrivateContainer, bool a_own)
    {
      if (a_token == null || string.IsNullOrEmpty(a_right))
      {
        return false;
      }
      if (a_token.IsSystem)
      {
        return true;
      }
      HashSet<ATGuid> principals = a_token.GetPrincipals();
      bool? result = null;
      if (a_own)
      {
        result = Decide(principals, a_right);
        if (result == null && !RoleParentGuid.IsEmptyGuid)
        {
          result = ATDirectoryStore.Decide(RoleParentGuid, ObjectGuid, false, principals, a_right)
            ?? Role.RoleManager.Decide(RoleParentGuid, principals, a_right);
        }
      }
      if (result == null && !a_container.IsEmptyGuid && (!a_isPrivateContainer || a_token.UserGuid == Owner))
      {
        result = ATDirectoryStore.Decide(a_container, ObjectGuid, true, principals, a_right);
      }
      return result == true;
    }
  }
}
