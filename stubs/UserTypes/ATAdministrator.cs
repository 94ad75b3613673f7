// Stand-in for the host server's administrator objects: the short form read from the directory
// and the full form the administration clients edit, which maps onto a user serial.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Base
{
  [Serializable]
  public class ATAdministratorBase
  {
    private string m_accountName = string.Empty;
    private string m_description = string.Empty;
    private string m_firstName = string.Empty;
    private string m_lastName = string.Empty;

    public ATAdministratorBase(ATGuid objectGuid)
    {
      ObjectGuid = objectGuid;
    }

    public ATGuid ObjectGuid { get; set; }
    public string AccountName { get => m_accountName; set => m_accountName = value ?? string.Empty; }
    public string Description { get => m_description; set => m_description = value ?? string.Empty; }
    public string FirstName { get => m_firstName; set => m_firstName = value ?? string.Empty; }
    public string LastName { get => m_lastName; set => m_lastName = value ?? string.Empty; }
    public bool Locked { get; set; }
  }
}

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATAdministrator : Base.ATAdministratorBase
  {
    private string m_password = string.Empty;
    private List<ATGuid> m_listBranches = new List<ATGuid>();

    public ATAdministrator(ATGuid objectGuid)
      : base(objectGuid)
    {
    }

    public ATAdminRoleEnum AdminRole { get; set; }
    // New password; empty means "leave the password unchanged".
    public string Password { get => m_password; set => m_password = value ?? string.Empty; }
    // Branches the administrator administers.
    public List<ATGuid> ListBranches { get => m_listBranches; set => m_listBranches = value ?? new List<ATGuid>(); }

    public void CopyMembersFrom(ATUserSerial a_user)
    {
      if (a_user == null)
      {
        throw new ArgumentNullException(nameof(a_user));
      }
      ObjectGuid = a_user.ObjectGuid;
      AccountName = a_user.AccountName;
      FirstName = a_user.FirstName;
      LastName = a_user.LastName;
      Description = a_user.Description;
      Locked = a_user.Interlock;
      AdminRole = a_user.AdminRole;
    }

    public void CopyMembersTo(ATUserSerial a_user)
    {
      if (a_user == null)
      {
        throw new ArgumentNullException(nameof(a_user));
      }
      a_user.ObjectGuid = ObjectGuid;
      a_user.AccountName = AccountName;
      a_user.FirstName = FirstName;
      a_user.LastName = LastName;
      a_user.Description = Description;
      a_user.Interlock = Locked;
      a_user.IsAdmin = true;
      a_user.AdminRole = AdminRole;
      if (Password.Length > 0)
      {
        a_user.Password = Password;
      }
    }
  }
}
