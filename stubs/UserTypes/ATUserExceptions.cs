// Stand-in for the host server's user-management exceptions: one type per failure a caller may
// want to tell apart, all carrying a resource text.
using System;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas
{
  [Serializable]
  public class ATUserException : ATException
  {
    public ATUserException(string message)
      : base(message)
    {
    }

    public ATUserException(ATResourceString message)
      : base(message)
    {
    }
  }

  // The object may not be deleted.
  [Serializable]
  public class ATUserExceptionDeleteDenied : ATUserException
  {
    public ATUserExceptionDeleteDenied(ATResourceString message) : base(message) { }
  }

  // The object changed in the directory since the caller read it.
  [Serializable]
  public class ATUserExceptionDirObjectModified : ATUserException
  {
    public ATUserExceptionDirObjectModified(ATResourceString message) : base(message) { }
  }

  [Serializable]
  public class ATUserExceptionGroupExists : ATUserException
  {
    public ATUserExceptionGroupExists(ATResourceString message) : base(message) { }
  }

  [Serializable]
  public class ATUserExceptionGroupNotFound : ATUserException
  {
    public ATUserExceptionGroupNotFound(ATResourceString message) : base(message) { }
  }

  // The user is locked.
  [Serializable]
  public class ATUserExceptionInterlock : ATUserException
  {
    public ATUserExceptionInterlock(ATResourceString message) : base(message) { }
  }

  [Serializable]
  public class ATUserExceptionPassword : ATUserException
  {
    public ATUserExceptionPassword(ATResourceString message) : base(message) { }
  }

  // The password does not reach the required complexity.
  [Serializable]
  public class ATUserExceptionPasswordComplexity : ATUserException
  {
    public ATUserExceptionPasswordComplexity(ATUserPasswordComplexity required)
      : base(new ATResourceString("AtlasClt", "ids_exceptionWrongPasswordComplexity", required))
    {
      RequiredComplexity = required;
    }

    public ATUserPasswordComplexity RequiredComplexity { get; }
  }

  [Serializable]
  public class ATUserExceptionUserExists : ATUserException
  {
    public ATUserExceptionUserExists(ATResourceString message) : base(message) { }
  }

  [Serializable]
  public class ATUserExceptionUserNotFound : ATUserException
  {
    public ATUserExceptionUserNotFound(ATResourceString message) : base(message) { }
  }
}
