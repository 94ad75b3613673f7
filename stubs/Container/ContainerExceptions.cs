// Stand-in for the host server's container exceptions: a container that already exists or is
// not there.
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.Container
{
  public class ATContainerExceptionContainerExists : ATException
  {
    public ATContainerExceptionContainerExists(ATResourceString a_message)
      : base(a_message)
    {
    }
  }

  public class ATContainerExceptionContainerNotFound : ATException
  {
    public ATContainerExceptionContainerNotFound(ATResourceString a_message)
      : base(a_message)
    {
    }
  }
}
