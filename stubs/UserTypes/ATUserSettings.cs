// Stand-in for the host server's user settings data objects: the general user-management settings
// and a password complexity template as the administration clients see them.
using System;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATUserGeneralSettingsSerial
  {
    public bool CreateUserByFirstLogin { get; set; }
    public bool AskUserForXServerLoginInformations { get; set; }
    public bool AskUserForWinLoginInformations { get; set; }
    public int DefaultValueLineAssignmentMode { get; set; }
    public ATUserSecurityMode UserSecurityMode { get; set; }
  }

  [Serializable]
  public class ATUserPasswordComplexityTemplate
  {
    private string m_name = string.Empty;
    private string m_description = string.Empty;

    public ATUserPasswordComplexityTemplate()
    {
    }

    public ATUserPasswordComplexityTemplate(ATGuid objectGuid)
    {
      ObjectGuid = objectGuid;
    }

    public ATGuid ObjectGuid { get; }
    public string Name { get => m_name; set => m_name = value ?? string.Empty; }
    public string Description { get => m_description; set => m_description = value ?? string.Empty; }
    public ATUserPasswordComplexity Complexity { get; set; }
    // Container the template is created in; empty for none.
    public ATGuid GuidTemplateContainer { get; set; }
  }
}
