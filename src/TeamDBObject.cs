/*
 * Maps a team to a directory entry and table row through the member attributes, and manages its
 * life: GetNewAdminTeam builds an unsaved team, ReadFromDatabase loads one by guid,
 * InsertToDatabase stores it with its security groups and role holders, and Remove deletes them
 * again. Whether a team is symmetric depends only on SecGroup2 being empty. InsertToDatabase
 * inserts the entry first, then creates one or two groups with role holders, then writes their
 * guids with Modify. On failure it undoes what it created and rethrows. Insert and Remove both
 * hold the UMMain.MuxBranch lock.
 */
using System;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Role;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.User
{
  [ATDirectoryClass(new[] {"calberelAtlasTeam"}, TableName = "t_team")]
  public class TeamDBObject : ATDirectoryClassConfig
  {
    [ATDirectoryClassMember("calberelAtlasTeam_name", 256)]
    string m_Name = String.Empty;

    [ATDirectoryClassMember("calberelAtlasTeam_category", 256)]
    private string m_category = "AdminTeam";

    public string Name
    {
      get { return m_Name; }
      // Null becomes empty, so GetRDNValue then uses the guid alone.
      set { m_Name = value ?? string.Empty;}
    }

    public override string Description
    {
      get { return m_description; }
      set { m_description = value ?? string.Empty; }
    }

    // No setter; the only shown assignment is the two-argument constructor, otherwise the default
    // "AdminTeam" stays.
    public string Category
    { 
      get { return m_category; }
    }

    [ATDirectoryClassMember("calberelAtlasTeam_secGroup1")]
    private ATGuid m_secGroup1 = ATGuid.EmptyGuid();
    public ATGuid SecGroup1
    {
      get { return m_secGroup1; }
      private set { m_secGroup1 = value; }
    }

    // Before insert, GetNewAdminTeam puts a random guid in SecGroup2 only to choose the asymmetric
    // path; InsertToDatabase then overwrites it with the created group's guid.
    public bool IsSymmetricTeam
    {
      get { return SecGroup2.IsEmptyGuid; }
    }

    [ATDirectoryClassMember("calberelAtlasTeam_secGroup2")]
    private ATGuid m_secGroup2 = ATGuid.EmptyGuid();
    public ATGuid SecGroup2
    {
      get { return m_secGroup2; }
      private set { m_secGroup2 = value; }
    }

    [ATDirectoryClassMember("calberelAtlasTeam_roleHolder1")]
    private ATGuid m_roleHolder1 = ATGuid.EmptyGuid();
    public ATGuid RoleHolder1
    {
      get { return m_roleHolder1; }
      private set { m_roleHolder1 = value; }
    }

    [ATDirectoryClassMember("calberelAtlasTeam_roleHolder2")]
    private ATGuid m_roleHolder2 = ATGuid.EmptyGuid();
    public ATGuid RoleHolder2
    {
      get { return m_roleHolder2; }
      private set { m_roleHolder2 = value; }
    }

    private TeamDBObject(ATGuid a_objGuid) : base(a_objGuid)
    {
    }

    private TeamDBObject(ATGuid a_objGuid, String a_category)
      : base(a_objGuid)
    {
      m_category = a_category;
    }

    public override ATGuid GetRoleParentGuid()
    {
      return ObjectGuid;
    }

    #region Primary methods

    internal static TeamDBObject GetNewAdminTeam(ATGuid a_objectGuid, bool a_isSymmetric, string a_displName)
    {
      // For example, a null or empty display name gives "Team-" followed by the guid text.
      string adminTeamName = ! String.IsNullOrEmpty(a_displName) ? a_displName : ("Team-" + a_objectGuid.ToString());
      
      var newTeam = new TeamDBObject(a_objectGuid, "AdminTeam")
                    {
                      Name = adminTeamName
                    };

      if ( ! a_isSymmetric )
      {
        newTeam.SecGroup2 = ATGuid.NewGuid();
      }
      return newTeam;
    }

    internal static TeamDBObject ReadFromDatabase(ATGuid a_objGuid)
    {
      // Rejects the empty guid before any object is built or read.
      if ( a_objGuid.IsEmptyGuid )
      {
        throw new ArgumentNullException();
      }

      var newTeam = new TeamDBObject(a_objGuid);
      newTeam.Read(a_objGuid);

      return newTeam;
    }

    internal void InsertToDatabase()
    {
      UserLogServices.LOG_DEBUG("TeamDBObject.InsertToDatabase", "Begin {0}, {1}", Name, ObjectGuid);

      ATGuid newSecGroup1 = ATGuid.EmptyGuid();
      ATGuid newSecGroup2 = ATGuid.EmptyGuid();
      ATGuid newRoleHolder1 = ATGuid.EmptyGuid();
      ATGuid newRoleHolder2 = ATGuid.EmptyGuid();
      // Lets the catch block delete the directory entry only if Insert succeeded.
      bool objectIsCreated = false;

      // Insert and Remove share this lock, so their group and entry changes do not interleave.
      lock ( UMMain.MuxBranch )
      {
        try
        {
          Insert("cn", GetRDNValue(), ATServices.ContainerXSTeamGuid);
          objectIsCreated = true;

          // The ref arguments are assigned as soon as each group or role holder exists, so the
          // catch block sees groups created before a later step failed.
          if ( IsSymmetricTeam )
            InsertSymmetricToDatabase(ref newSecGroup1, ref newRoleHolder1);
          else
            InsertAsymmetricToDatabase(ref newSecGroup1, ref newRoleHolder1, ref newSecGroup2, ref newRoleHolder2);

          // Properties change only after the helpers finish; for a symmetric team newSecGroup2 is
          // still empty, so IsSymmetricTeam stays true.
          SecGroup1 = newSecGroup1;
          SecGroup2 = newSecGroup2;
          RoleHolder1 = newRoleHolder1;
          RoleHolder2 = newRoleHolder2;

          // Insert ran before the group guids existed, so this second write stores them.
          Modify(false);

          UserLogServices.LOG_DEBUG("TeamDBObject.InsertToDatabase", "Successfully inserted. End {0}, {1}", Name, ObjectGuid);
        }
        catch ( Exception ex )
        {
          // Each cleanup step has its own try so a failing delete does not stop the others; the
          // original exception is kept.
          try
          {
            if ( newSecGroup1 != ATGuid.EmptyGuid() )
            {
              UMMain.Instance.Priv_GroupDelete(newSecGroup1, false);
            }
          }
          catch
          {
          }
          try
          {
            if ( newSecGroup2 != ATGuid.EmptyGuid() )
            {
              UMMain.Instance.Priv_GroupDelete(newSecGroup2, false);
            }
          }
          catch
          {
          }

          try
          {
            if ( objectIsCreated )
            {
              Delete();
            }
          }
          catch
          {
          }
          UserLogServices.LOG_DEBUG("TeamDBObject.InsertToDatabase", "End {0}, {1}. Exception: {2}", Name, ObjectGuid, ex.Message);
          // A bare throw keeps the original stack trace.
          throw;
        }
      }
    }
    
    void InsertSymmetricToDatabase(ref ATGuid gSecGroup1, ref ATGuid gRoleHolder1)
    {
      IATRoleHolderManager roleH = UMMain.Instance.GetRoleHolderManager();

      ATGroupSerial gs = UMMain.Instance.GroupGetNew(ObjectGuid, "TSG1", string.Empty);
      gs.Type = "XSGroupTypeTeam";
      gSecGroup1 = UMMain.Instance.Priv_GroupCreate(ObjectGuid, gs, false);

      gRoleHolder1 = ATGuid.NewGuid();
      // The role holder lists its own group, whereas the asymmetric variant links each holder to
      // the other group.
      roleH.CreateRoleHolder(gSecGroup1, gRoleHolder1, "RoleHolder1", ATServices.RoleCoworker, new ATSearchListGuid { gSecGroup1 });

    }

    /// <summary>
    /// Create NEW SecGroup + RoleHolder for Team
    /// </summary>
    /// <remarks>
    /// Creates a new Team SecGroup and individual RoleHolder for the Team
    /// </remarks>
    void InsertAsymmetricToDatabase(ref ATGuid gSecGroup1, ref ATGuid gRoleHolder1, ref ATGuid gSecGroup2, ref ATGuid gRoleHolder2)
    {
      IATRoleHolderManager roleH = UMMain.Instance.GetRoleHolderManager();

      ATGroupSerial gs = UMMain.Instance.GroupGetNew(ObjectGuid, "TSG1", string.Empty);
      gs.Type = "XSGroupTypeTeam";
      gSecGroup1 = UMMain.Instance.Priv_GroupCreate(ObjectGuid, gs, false);

      gs = UMMain.Instance.GroupGetNew(ObjectGuid, "TSG2", string.Empty);
      gs.Type = "XSGroupTypeTeam";
      gSecGroup2 = UMMain.Instance.Priv_GroupCreate(ObjectGuid, gs, false);


      gRoleHolder1 = ATGuid.NewGuid();
      // Cross-linked: holder 1 sits on group 1 but lists group 2, and holder 2 the reverse.
      roleH.CreateRoleHolder(gSecGroup1, gRoleHolder1, "RoleHolder1", ATServices.RoleCoworker, new ATSearchListGuid { gSecGroup2 });

      gRoleHolder2 = ATGuid.NewGuid();
      roleH.CreateRoleHolder(gSecGroup2, gRoleHolder2, "RoleHolder2", ATServices.RoleCoworker, new ATSearchListGuid { gSecGroup1 });
    }
   

    // Group deletions are best effort and their errors are swallowed; an error from Delete reaches
    // the caller. a_bUpdateAuthMap is only passed on to the group deletes.
    internal void Remove(bool a_bUpdateAuthMap)
    {
      UserLogServices.LOG_DEBUG("TeamDBObject.Delete", "End {0}", ObjectGuid);
      lock ( UMMain.MuxBranch )
      {
        try
        {
          if ( SecGroup1 != ATGuid.EmptyGuid() )
          {
            UMMain.Instance.Priv_GroupDelete(SecGroup1, a_bUpdateAuthMap);
          }
        }
        catch
        {
        }

        try
        {
          if ( SecGroup2 != ATGuid.EmptyGuid() )
          {
            UMMain.Instance.Priv_GroupDelete(SecGroup2, a_bUpdateAuthMap);
          }
        }
        catch
        {
        }

        try
        {
          Delete();
        }
        catch
        {
          throw;
        }
      }
    }

    #endregion

    #region Helper methods

    private string GetRDNValue()
    {
      // For example, Name "Sales" gives "Sales " plus the guid text; a blank or whitespace name
      // gives the guid alone.
      return string.IsNullOrWhiteSpace(Name) ? ObjectGuid.ToString() : (Name + " " + ObjectGuid.ToString());
    }
    #endregion
  }
}
