// Stand-in for the host server's settings templates (telephony general, mobile control, instant
// messaging): settings objects stored as templates of category "Settings.<type name>" in the
// template store, so the template manager can duplicate, delete and read them
// (GetLicenseValueFromTemplate with paths such as "Telephony/CFG/General/SoftphoneEnabled").
using System;
using System.Globalization;
using System.Reflection;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.Settings
{
  public abstract class ATSettingsBase : ITemplateStoreItem
  {
    protected ATSettingsBase(ATGuid a_guid)
    {
      Guid = a_guid;
      Name = string.Empty;
      Description = string.Empty;
      GuidTemplateContainer = ATGuid.Empty;
    }

    // Empty until the settings manager stores the object for the first time.
    public ATGuid Guid { get; internal set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }

    internal string Category
    {
      get { return "Settings." + GetType().Name; }
    }

    protected virtual ATSettingsBase CopyDeep()
    {
      return (ATSettingsBase)MemberwiseClone();
    }

    ATGuid ITemplateStoreItem.StoreGuid
    {
      get { return Guid; }
      set { Guid = value; }
    }

    ATGuid ITemplateStoreItem.StoreOwner
    {
      get { return GuidTemplateContainer; }
      set { GuidTemplateContainer = value; }
    }

    string ITemplateStoreItem.StoreCategory
    {
      get { return Category; }
    }

    ITemplateStoreItem ITemplateStoreItem.StoreCopy()
    {
      return CopyDeep();
    }

    // The path's segments after "CFG" name properties, nested ones for nested settings; leading
    // segments that name no property (the section, e.g. "General") are skipped.
    string ITemplateStoreItem.StoreValue(string a_path)
    {
      if (string.IsNullOrEmpty(a_path))
      {
        return null;
      }
      string[] segments = a_path.Split('/');
      int start = Array.IndexOf(segments, "CFG") + 1;
      object current = this;
      bool matched = false;
      for (int i = start; i < segments.Length; i++)
      {
        PropertyInfo property = current.GetType().GetProperty(segments[i], BindingFlags.Public | BindingFlags.Instance);
        if (property == null)
        {
          if (matched)
          {
            return null;
          }
          continue;
        }
        current = property.GetValue(current, null);
        matched = true;
        if (current == null)
        {
          return null;
        }
      }
      return matched ? Convert.ToString(current, CultureInfo.InvariantCulture) : null;
    }
  }

  public class ATTSettingsGeneral : ATSettingsBase
  {
    public ATTSettingsGeneral(ATGuid a_guid)
      : base(a_guid)
    {
      AnyDeviceEnabled = true;
      SoftphoneEnabled = true;
      ConferencingEnabled = false;
    }

    public bool AnyDeviceEnabled { get; set; }
    public bool ConferencingEnabled { get; set; }
    public bool SoftphoneEnabled { get; set; }
  }

  public class ATTSettingsMXP : ATSettingsBase
  {
    public ATTSettingsMXP(ATGuid a_guid)
      : base(a_guid)
    {
    }
  }

  public class IMSettings : ATSettingsBase
  {
    public IMSettings(ATGuid a_guid)
      : base(a_guid)
    {
    }
  }
}
