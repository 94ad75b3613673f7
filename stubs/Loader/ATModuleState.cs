// Stand-in for the host server's module states (ATLoaderServices.GetModuleState).
namespace CALBEREL.Atlas
{
  public enum ATModuleState
  {
    Disabled,
    Running
  }
}
