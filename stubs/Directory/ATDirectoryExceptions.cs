// Stand-in for the host server's directory exceptions.
using System;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.Directory
{
  // An object guid, or an RDN below one parent, is already in use.
  public class ATDirectoryNotUniqueException : ATException
  {
    public ATDirectoryNotUniqueException(ATResourceString message)
      : base(message)
    {
    }
  }

  public class ATDirectoryUnknownObjectException : ATException
  {
    public ATDirectoryUnknownObjectException(ATResourceString message)
      : base(message)
    {
    }
  }

  public class ATDirectoryRenameChangedRDNAttributeException : ATException
  {
    public ATDirectoryRenameChangedRDNAttributeException(string a_objectGuid, string a_oldRdn, string a_newRdn)
      : base(new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryRenameChangedRDNAttributeException", a_objectGuid, a_oldRdn, a_newRdn))
    {
    }
  }
}
