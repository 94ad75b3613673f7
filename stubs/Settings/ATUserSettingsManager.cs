// Stand-in for the host server's user settings manager: saves settings objects as templates in
// the in-memory template store and reads them back by guid.
using System;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.Settings
{
  public sealed class ATUserSettingsManager
  {
    public static readonly ATUserSettingsManager Instance = new ATUserSettingsManager();

    private ATUserSettingsManager()
    {
    }

    // A copy of the stored settings object.
    public T Query<T>(ATGuid a_guid) where T : ATSettingsBase
    {
      T settings = TemplateStore.Get(a_guid) as T;
      if (settings == null)
      {
        throw new InvalidOperationException("Settings " + a_guid + " of type " + typeof(T).Name + " not found.");
      }
      return settings;
    }

    // Stores the object (the first time in its GuidTemplateContainer, with a new guid set on it)
    // and returns its guid.
    public ATGuid Save(ATSettingsBase a_settings)
    {
      if (a_settings == null)
      {
        throw new ArgumentNullException(nameof(a_settings));
      }
      if (!a_settings.Guid.IsEmptyGuid && TemplateStore.Contains(a_settings.Guid))
      {
        TemplateStore.Save(a_settings, a_settings.GuidTemplateContainer);
        return a_settings.Guid;
      }
      return TemplateStore.Create(a_settings, a_settings.GuidTemplateContainer);
    }
  }
}
