// Stand-in for the host server's group serial: the plain, serialisable copy of a group that travels
// between the server and its clients, and the interface through which a server-side group object
// fills it (the component's group class implements the iif_* members).
using System;
using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas
{
  // Read-only view of a group for ATGroupSerial.CreateInstance. ObjectGuid, ParentObjectGuid,
  // ObjectName, Description and ModifyTimeStamp come from the directory base class.
  public interface IGroupSerialInit
  {
    ATGuid ObjectGuid { get; }
    ATGuid ParentObjectGuid { get; }
    string ObjectName { get; }
    string Description { get; }
    DateTime ModifyTimeStamp { get; }

    ATPrivilegeBits iif_PrivilegeBits { get; }
    bool iif_AllowDelete { get; }
    string iif_GroupType { get; }
    string iif_Name { get; }
    bool iif_InternalGroup { get; }
    string iif_ReadableDN { get; }
    string iif_DN { get; }
  }

  [Serializable]
  public class ATGroupSerial
  {
    private string m_objectName = string.Empty;
    private string m_readableDN = string.Empty;
    private string m_description = string.Empty;
    private string m_name = string.Empty;
    private string m_type = string.Empty;

    public ATGuid ObjectGuid { get; set; }
    public ATGuid ParentObjectGuid { get; set; }
    public string ObjectName { get => m_objectName; set => m_objectName = value ?? string.Empty; }
    public string ReadableDN { get => m_readableDN; set => m_readableDN = value ?? string.Empty; }
    public DateTime ModifyTimeStamp { get; set; }
    public string Description { get => m_description; set => m_description = value ?? string.Empty; }
    public string Name { get => m_name; set => m_name = value ?? string.Empty; }
    // Group type, e.g. "XSGroupTypeTeam".
    public string Type { get => m_type; set => m_type = value ?? string.Empty; }
    public ATPrivilegeBits PrivilegeBits { get; set; }

    public static ATGroupSerial CreateInstance(IGroupSerialInit a_group)
    {
      if (a_group == null)
      {
        throw new ArgumentNullException(nameof(a_group));
      }
      var s = new ATGroupSerial();
      s.ObjectGuid = a_group.ObjectGuid;
      s.ParentObjectGuid = a_group.ParentObjectGuid;
      s.ObjectName = a_group.ObjectName;
      s.ReadableDN = a_group.iif_ReadableDN;
      s.ModifyTimeStamp = a_group.ModifyTimeStamp;
      s.Description = a_group.Description;
      s.Name = a_group.iif_Name;
      s.Type = a_group.iif_GroupType;
      s.PrivilegeBits = a_group.iif_PrivilegeBits;
      return s;
    }
  }
}
