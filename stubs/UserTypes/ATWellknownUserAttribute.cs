// Stand-in for the host server's declaration of a well-known (built-in) user: an assembly or class
// names the user's guid and display name; the user manager lists such users.
using System;

namespace CALBEREL.Atlas
{
  [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
  public sealed class ATWellknownUserAttribute : Attribute
  {
    public ATWellknownUserAttribute(string id, string name)
    {
      Id = new ATGuid(id);
      Name = name ?? string.Empty;
    }

    public ATGuid Id { get; }
    public string Name { get; }
  }
}
