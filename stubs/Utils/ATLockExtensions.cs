// Stand-in for the host server's lock helpers: run a delegate inside a ReaderWriterLockSlim's
// read or write lock and release the lock afterwards, also on an exception.
using System;
using System.Threading;

namespace CALBEREL.Atlas
{
  public static class ATLockExtensions
  {
    public static void ProcessInReadLock(this ReaderWriterLockSlim a_lock, Action a_action)
    {
      a_lock.EnterReadLock();
      try
      {
        a_action();
      }
      finally
      {
        a_lock.ExitReadLock();
      }
    }

    public static T ProcessInReadLock<T>(this ReaderWriterLockSlim a_lock, Func<T> a_func)
    {
      a_lock.EnterReadLock();
      try
      {
        return a_func();
      }
      finally
      {
        a_lock.ExitReadLock();
      }
    }

    public static void ProcessInWriteLock(this ReaderWriterLockSlim a_lock, Action a_action)
    {
      a_lock.EnterWriteLock();
      try
      {
        a_action();
      }
      finally
      {
        a_lock.ExitWriteLock();
      }
    }

    public static T ProcessInWriteLock<T>(this ReaderWriterLockSlim a_lock, Func<T> a_func)
    {
      a_lock.EnterWriteLock();
      try
      {
        return a_func();
      }
      finally
      {
        a_lock.ExitWriteLock();
      }
    }
  }
}
