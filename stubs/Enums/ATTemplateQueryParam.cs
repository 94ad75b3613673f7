// Stand-in for the host server's template query keys: by category, or by the template's guid.
namespace CALBEREL.Atlas.Template
{
  public enum ATTemplateQueryParam
  {
    Category,
    ATTemplateGuid
  }
}
