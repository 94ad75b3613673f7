// Stand-in for the host server's event helpers: SaveInvoke raises an event safely. Every handler
// is called in turn; an exception from a handler is caught and logged, never passed on.
using System;

namespace CALBEREL.Atlas
{
  public static class ATCSServices
  {
    private static readonly ATLogging s_log = new ATLogging("Atlas", "Events");

    // Raises a_handler with sender null and the given arguments.
    public static bool SaveInvoke<T>(this EventHandler<T> a_handler, T a_args)
    {
      return SaveInvoke(a_handler, null, () => a_args, true);
    }

    // Raises a_handler with the arguments a_args makes (only called when there is a handler).
    // a_continueOnError: true calls the remaining handlers after one threw; false stops there.
    // Returns true when every handler ran without an exception (also when there is none).
    public static bool SaveInvoke<T>(this EventHandler<T> a_handler, object a_sender, Func<T> a_args, bool a_continueOnError = false)
    {
      if (a_handler == null)
      {
        return true;
      }
      T args;
      try
      {
        args = a_args == null ? default(T) : a_args();
      }
      catch (Exception ex)
      {
        s_log.LOG_WARNING("ATCSServices.SaveInvoke", "Cannot create the event arguments of {0}: {1}", typeof(T).Name, ex.Message);
        return false;
      }
      bool ok = true;
      foreach (Delegate d in a_handler.GetInvocationList())
      {
        try
        {
          ((EventHandler<T>)d)(a_sender, args);
        }
        catch (Exception ex)
        {
          ok = false;
          s_log.LOG_WARNING("ATCSServices.SaveInvoke", "Handler {0}.{1} of {2} threw: {3}",
            d.Method.DeclaringType == null ? "?" : d.Method.DeclaringType.Name, d.Method.Name, typeof(T).Name, ex.Message);
          if (!a_continueOnError)
          {
            break;
          }
        }
      }
      return ok;
    }
  }
}
