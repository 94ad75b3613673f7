// Stand-in for the host server's typed template views: a language template (one language) and a
// workstation template (the functions a workstation offers, and those it inherits). The
// component converts them to and from generic templates itself.
using System.Collections.Specialized;

namespace CALBEREL.Atlas.Template
{
  public class ATLanguageTemplate
  {
    public ATLanguageTemplate(string a_name, string a_description, string a_language)
    {
      Name = a_name;
      Description = a_description;
      Language = a_language;
      GuidTemplateContainer = ATGuid.Empty;
    }

    public string Name { get; set; }
    public string Description { get; set; }
    public string Language { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }
  }

  public class ATWorkstationTemplate
  {
    public ATWorkstationTemplate(string a_name, string a_description, StringCollection a_functions, StringCollection a_functionsInherited)
    {
      Name = a_name;
      Description = a_description;
      Functions = a_functions ?? new StringCollection();
      FunctionsInherited = a_functionsInherited ?? new StringCollection();
      GuidTemplateContainer = ATGuid.Empty;
    }

    public string Name { get; set; }
    public string Description { get; set; }
    public StringCollection Functions { get; set; }
    public StringCollection FunctionsInherited { get; set; }
    public ATGuid GuidTemplateContainer { get; set; }
  }
}
