// Stand-in for the host server's container objects: branches, config groups and the template
// containers below them, as the container manager keeps them. Each one knows its place in the
// tree (parent, DN); the manager hands out and keeps independent copies.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Container
{
  public abstract class ATContainer
  {
    protected ATContainer()
    {
      ObjectGuid = ATGuid.Empty;
      ParentObjectGuid = ATGuid.Empty;
      Name = string.Empty;
      Description = string.Empty;
      ObjectName = string.Empty;
      DN = string.Empty;
    }

    public ATGuid ObjectGuid { get; set; }
    public ATGuid ParentObjectGuid { get; internal set; }
    public string ObjectName { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string DN { get; internal set; }

    // The kind name the container manager's ContainerExists compares with,
    // e.g. "ATContainerServices.Branch".
    internal abstract string ContainerType { get; }

    internal virtual ATContainer Copy()
    {
      return (ATContainer)MemberwiseClone();
    }
  }

  public class ATBranch : ATContainer
  {
    // Product codes of the licence contingents a branch carries (the same codes
    // UpdateLicenseCountConfigured/Assigned use).
    private const int CodeFoundation = 0;
    private const int CodeFeature = 0x30000;
    private const int CodeFax = 26;
    private const int CodeVoicemail = 27;

    public ATBranch()
    {
      Functions = new List<string>();
      GuidConfigGroupDefault = ATGuid.Empty;
      GuidSecGroupAdmins = ATGuid.Empty;
      GuidSecGroupUsers = ATGuid.Empty;
      GuidTemplateContainer = ATGuid.Empty;
      GuidWorkstation = ATGuid.Empty;
      LicenseTimestamp = string.Empty;
    }

    internal override string ContainerType
    {
      get { return "ATContainerServices.Branch"; }
    }

    public List<string> Functions { get; set; }
    public ATGuid GuidConfigGroupDefault { get; set; }
    public ATGuid GuidSecGroupAdmins { get; set; }
    public ATGuid GuidSecGroupUsers { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }
    public ATGuid GuidWorkstation { get; set; }
    public int LicenseCountFax { get; set; }
    public int LicenseCountFaxAssigned { get; set; }
    public int LicenseCountFeature { get; set; }
    public int LicenseCountFeatureAssigned { get; set; }
    public int LicenseCountFoundation { get; set; }
    public int LicenseCountFoundationAssigned { get; set; }
    public int LicenseCountVoicemail { get; set; }
    public int LicenseCountVoicemailAssigned { get; set; }
    public string LicenseTimestamp { get; set; }
    public int UserCount { get; set; }

    public int GetLicenseContingentConfigured(int a_productCode)
    {
      switch (a_productCode)
      {
        case CodeFoundation: return LicenseCountFoundation;
        case CodeFeature: return LicenseCountFeature;
        case CodeFax: return LicenseCountFax;
        case CodeVoicemail: return LicenseCountVoicemail;
        default: return 0;
      }
    }

    internal override ATContainer Copy()
    {
      var copy = (ATBranch)base.Copy();
      copy.Functions = Functions == null ? new List<string>() : new List<string>(Functions);
      return copy;
    }
  }

  public class ATConfigGroup : ATContainer
  {
    public ATConfigGroup()
    {
      Type = string.Empty;
      Functions = new List<string>();
      FunctionsAllowed = new List<string>();
      FunctionsIndividual = new List<string>();
      FunctionsDefaultGroup = new List<string>();
      LicenceProductCodes = new List<int>();
      GuidBranch = ATGuid.Empty;
      GuidTemplateContainer = ATGuid.Empty;
      ClearSecurityGuids();
      ClearTemplatesGuids();
    }

    public static ATConfigGroup CreateInstance(ATGuid a_objectGuid, ATGuid a_parentGuid, DateTime a_createTime)
    {
      // The creation time has no place in this store.
      var group = new ATConfigGroup();
      group.ObjectGuid = a_objectGuid;
      group.ParentObjectGuid = a_parentGuid;
      return group;
    }

    internal override string ContainerType
    {
      get { return "ATContainerServices.ConfigGroup"; }
    }

    // "default" for the branch's standard config group, empty for the others.
    public string Type { get; set; }
    public int UserCount { get; set; }
    public ATGuid GuidBranch { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }

    // Function lists the component computes from the workstation templates.
    public List<string> Functions { get; set; }
    public List<string> FunctionsAllowed { get; set; }
    public List<string> FunctionsIndividual { get; set; }
    public List<string> FunctionsDefaultGroup { get; set; }
    public ATConfigGroup ConfigGroupDefault { get; set; }
    public List<int> LicenceProductCodes { get; set; }

    // Security objects of the group.
    public ATGuid GuidSecGroupUsers { get; set; }
    public ATGuid GuidSecGroupBranchUsers { get; set; }
    public ATGuid GuidResContainer { get; set; }
    public ATGuid GuidResContainerVip { get; set; }
    public ATGuid GuidRoleHolderCoworker { get; set; }
    public ATGuid GuidRoleHolderCoworkerOwnBranch { get; set; }
    public ATGuid GuidRoleHolderExternalPerson { get; set; }
    public ATGuid GuidRoleHolderUnknownPerson { get; set; }

    // Templates of the group, one per function.
    public ATGuid GuidAnnouncement { get; set; }
    public ATGuid GuidClient { get; set; }
    public ATGuid GuidCollaboration { get; set; }
    public ATGuid GuidContactList { get; set; }
    public ATGuid GuidFax { get; set; }
    public ATGuid GuidFederation { get; set; }
    public ATGuid GuidInstantMessaging { get; set; }
    public ATGuid GuidLanguage { get; set; }
    public ATGuid GuidMobileControl { get; set; }
    public ATGuid GuidPasswordComplexity { get; set; }
    public ATGuid GuidPresence { get; set; }
    public ATGuid GuidSms { get; set; }
    public ATGuid GuidTelephony { get; set; }
    public ATGuid GuidVoicemail { get; set; }
    public ATGuid GuidWorkstation { get; set; }

    public void ClearSecurityGuids()
    {
      GuidSecGroupUsers = ATGuid.Empty;
      GuidSecGroupBranchUsers = ATGuid.Empty;
      GuidResContainer = ATGuid.Empty;
      GuidResContainerVip = ATGuid.Empty;
      GuidRoleHolderCoworker = ATGuid.Empty;
      GuidRoleHolderCoworkerOwnBranch = ATGuid.Empty;
      GuidRoleHolderExternalPerson = ATGuid.Empty;
      GuidRoleHolderUnknownPerson = ATGuid.Empty;
    }

    public void ClearTemplatesGuids()
    {
      GuidAnnouncement = ATGuid.Empty;
      GuidClient = ATGuid.Empty;
      GuidCollaboration = ATGuid.Empty;
      GuidContactList = ATGuid.Empty;
      GuidFax = ATGuid.Empty;
      GuidFederation = ATGuid.Empty;
      GuidInstantMessaging = ATGuid.Empty;
      GuidLanguage = ATGuid.Empty;
      GuidMobileControl = ATGuid.Empty;
      GuidPasswordComplexity = ATGuid.Empty;
      GuidPresence = ATGuid.Empty;
      GuidSms = ATGuid.Empty;
      GuidTelephony = ATGuid.Empty;
      GuidVoicemail = ATGuid.Empty;
      GuidWorkstation = ATGuid.Empty;
    }

    public void CopyTemplatesGuidsFrom(ATConfigGroup a_source)
    {
      if (a_source == null)
      {
        throw new ArgumentNullException(nameof(a_source));
      }
      GuidAnnouncement = a_source.GuidAnnouncement;
      GuidClient = a_source.GuidClient;
      GuidCollaboration = a_source.GuidCollaboration;
      GuidContactList = a_source.GuidContactList;
      GuidFax = a_source.GuidFax;
      GuidFederation = a_source.GuidFederation;
      GuidInstantMessaging = a_source.GuidInstantMessaging;
      GuidLanguage = a_source.GuidLanguage;
      GuidMobileControl = a_source.GuidMobileControl;
      GuidPasswordComplexity = a_source.GuidPasswordComplexity;
      GuidPresence = a_source.GuidPresence;
      GuidSms = a_source.GuidSms;
      GuidTelephony = a_source.GuidTelephony;
      GuidVoicemail = a_source.GuidVoicemail;
      GuidWorkstation = a_source.GuidWorkstation;
    }

    // The template of a function (the function names of the workstation templates); empty when
    // the function has none.
    public ATGuid GetTemplateGuid(string a_function)
    {
      switch (a_function)
      {
        case "Announcement": return GuidAnnouncement;
        case "Client": return GuidClient;
        case "Collaboration": return GuidCollaboration;
        case "ContactList": return GuidContactList;
        case "Fax": return GuidFax;
        case "Federation": return GuidFederation;
        case "InstantMessaging": return GuidInstantMessaging;
        case "Language": return GuidLanguage;
        case "MobileControl": return GuidMobileControl;
        case "PasswordComplexity": return GuidPasswordComplexity;
        case "Presence": return GuidPresence;
        case "Sms": return GuidSms;
        case "Telephony": return GuidTelephony;
        case "Voicemail": return GuidVoicemail;
        case "Workstation": return GuidWorkstation;
        default: return ATGuid.Empty;
      }
    }

    internal override ATContainer Copy()
    {
      var copy = (ATConfigGroup)base.Copy();
      copy.Functions = CopyList(Functions);
      copy.FunctionsAllowed = CopyList(FunctionsAllowed);
      copy.FunctionsIndividual = CopyList(FunctionsIndividual);
      copy.FunctionsDefaultGroup = CopyList(FunctionsDefaultGroup);
      copy.LicenceProductCodes = LicenceProductCodes == null ? new List<int>() : new List<int>(LicenceProductCodes);
      // The default group is a view the component fills in on each query, not part of the object.
      copy.ConfigGroupDefault = null;
      return copy;
    }

    private static List<string> CopyList(List<string> a_list)
    {
      return a_list == null ? new List<string>() : new List<string>(a_list);
    }
  }

  public class ATConfigGroupTemplateContainer : ATContainer
  {
    internal override string ContainerType
    {
      get { return "ATContainerServices.TemplateContainer"; }
    }
  }
}
