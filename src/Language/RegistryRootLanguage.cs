using CALBEREL.Atlas.ClientConfig.CachedObjects;
using CALBEREL.Atlas.Registry;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.User.Language
{
    /// <summary>
    /// Registry container.
    /// </summary>
    [ATRegistrySet("RegistryRootLanguage", ATUserLanguageManager.RootPath)]
    public class RegistryRootLanguage : ATRegistrySetRoot
    {
    }
    
}
