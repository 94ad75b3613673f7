// Stand-in for the host server's directory base classes. The real server maps these objects to
// database tables; here ATDirectoryStore keeps them in memory: the fields marked
// [ATDirectoryClassMember] (on the class and its base classes) are deep-copied in and out by
// reflection, so an object read from the store is independent of the stored copy.
using System;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.Directory
{
  public abstract class ATDirectoryClass
  {
    protected ATDirectoryClass()
    {
      ObjectGuid = ATGuid.Empty;
      ParentObjectGuid = ATGuid.Empty;
    }

    protected ATDirectoryClass(ATGuid objectGuid)
      : this()
    {
      ObjectGuid = objectGuid;
    }

    public ATGuid ObjectGuid { get; protected set; }

    public ATGuid ParentObjectGuid { get; protected set; }

    public string RDN { get; protected set; }

    public string DN { get; protected set; }

    public string ObjectName { get; protected set; }

    public string[] ObjectClass { get; protected set; }

    public DateTime CreateTimeStamp { get; protected set; }

    public DateTime ModifyTimeStamp { get; private set; }

    protected void SetModifyTimeStamp(DateTime value, DateTimeKind kind)
    {
      ModifyTimeStamp = DateTime.SpecifyKind(value, kind);
    }

    public bool IsNullOrEmptyDN()
    {
      return string.IsNullOrEmpty(DN);
    }

    // Fills this object from the stored object; throws ATDirectoryUnknownObjectException if there is none.
    public void Read(ATGuid objectGuid)
    {
      ATDirectoryStore.Read(this, objectGuid);
    }

    // a_rdn is "attribute=value" (value escaped as by ATDirectoryServices.BuildRDN).
    // An empty ObjectGuid gets a new guid.
    public void Insert(string a_rdn, ATGuid a_parentGuid)
    {
      ATDirectoryStore.Insert(this, a_rdn, a_parentGuid);
    }

    public void Insert(string a_rdnAttribute, string a_rdnValue, ATGuid a_parentGuid)
    {
      ATDirectoryStore.Insert(this, ATDirectoryServices.BuildRDN(a_rdnAttribute, a_rdnValue, true), a_parentGuid);
    }

    // Stores the mapped fields (and the security of a secured object) and sets a new ModifyTimeStamp.
    // a_rename = true also takes over a changed RDN / ObjectName of this object (rename in place).
    public void Modify(bool a_rename)
    {
      ATDirectoryStore.Modify(this, a_rename);
    }

    // Removes the object and everything stored below it.
    public virtual void Delete()
    {
      ATDirectoryStore.Delete(this);
    }

    public void Move(ATGuid a_newParentGuid)
    {
      ATDirectoryStore.Move(this, a_newParentGuid);
    }

    // Used by the store to set what the server assigns.
    internal void SetIdentity(ATGuid objectGuid, ATGuid parentGuid, string rdn, string dn, string objectName, string[] objectClass,
      DateTime createTimeStamp, DateTime modifyTimeStamp)
    {
      ObjectGuid = objectGuid;
      ParentObjectGuid = parentGuid;
      RDN = rdn;
      DN = dn;
      ObjectName = objectName;
      ObjectClass = objectClass;
      CreateTimeStamp = createTimeStamp;
      ModifyTimeStamp = modifyTimeStamp;
    }

    internal void SetLocation(ATGuid parentGuid, string rdn, string dn, string objectName, DateTime modifyTimeStamp)
    {
      ParentObjectGuid = parentGuid;
      RDN = rdn;
      DN = dn;
      ObjectName = objectName;
      ModifyTimeStamp = modifyTimeStamp;
    }

    internal void SetStoredModifyTimeStamp(DateTime modifyTimeStamp)
    {
      ModifyTimeStamp = modifyTimeStamp;
    }
  }

  // A secured directory object: owner and access control entries, evaluated against the access
  // token of the current thread (see ATAuthenticationServices).
  public abstract class ATDirectoryClassConfig : ATDirectoryClass, IATSecuredObject
  {
    [ATDirectoryClassMember("description", -1)]
    protected string m_description = string.Empty;

    // Insert: copy the access control entries of the (stored, secured) parent.
    protected bool m_userInheritanceAllowedOnInsert;

    // Insert: take over the owner of the (stored, secured) parent when no owner is set.
    protected bool m_ownerRoleholderInheritanceAllowedOnInsert;

    private ATSecuredObjectImpl m_security = new ATSecuredObjectImpl();

    protected ATDirectoryClassConfig()
    {
    }

    protected ATDirectoryClassConfig(ATGuid objectGuid)
      : base(objectGuid)
    {
    }

    public virtual string Description
    {
      get { return m_description; }
      set { m_description = value ?? string.Empty; }
    }

    public ATGuid Owner
    {
      get { return m_security.Owner; }
      set { m_security.Owner = value; }
    }

    // The object whose child objects hold the role holders of this object.
    public virtual ATGuid GetRoleParentGuid()
    {
      return ParentObjectGuid;
    }

    public void AddACE(string a_right, ATGuid a_principal, bool a_allow)
    {
      m_security.AddAce(a_right, a_principal, a_allow);
    }

    public void RemoveRight(string a_right)
    {
      m_security.RemoveRight(a_right);
    }

    public bool HasAccess(string a_right, ATGuid a_container)
    {
      return HasAccess(a_right, a_container, false);
    }

    // Whether the current thread's token has a_right on this object: own entries, then the role
    // holders below the role parent, then the container (its entries and role holders).
    public bool HasAccess(string a_right, ATGuid a_container, bool a_isPrivateContainer)
    {
      return GetSecurityForCheck().Evaluate(ATAuthenticationServices.CurrentToken, a_right, a_container, a_isPrivateContainer, true);
    }

    public ATSecuredObjectImpl GetSecuredObjectImplDeepCopy()
    {
      return GetSecurityForCheck();
    }

    internal ATSecuredObjectImpl SecurityForStore
    {
      get { return m_security; }
      set { m_security = value ?? new ATSecuredObjectImpl(); }
    }

    internal bool UserInheritanceAllowedOnInsert
    {
      get { return m_userInheritanceAllowedOnInsert; }
    }

    internal bool OwnerRoleholderInheritanceAllowedOnInsert
    {
      get { return m_ownerRoleholderInheritanceAllowedOnInsert; }
    }

    // A copy that knows this object's guid and role parent.
    internal ATSecuredObjectImpl GetSecurityForCheck()
    {
      ATSecuredObjectImpl copy = m_security.Clone();
      copy.ObjectGuid = ObjectGuid;
      copy.RoleParentGuid = GetRoleParentGuid();
      return copy;
    }
  }

  public abstract class ATDirectoryClassConfigWithRoleHolder : ATDirectoryClassConfig
  {
    protected ATDirectoryClassConfigWithRoleHolder()
    {
    }

    protected ATDirectoryClassConfigWithRoleHolder(ATGuid objectGuid)
      : base(objectGuid)
    {
    }

    // Whether the current thread's token has a_right by default, i.e. from the container alone.
    public bool HasDefaultRelationship(string a_right, ATGuid a_container)
    {
      return HasDefaultRelationship(ATAuthenticationServices.CurrentToken, a_right, a_container);
    }

    public bool HasDefaultRelationship(ATSecurityAccessToken a_token, string a_right, ATGuid a_container)
    {
      return GetSecurityForCheck().Evaluate(a_token, a_right, a_container, false, false);
    }
  }
}
