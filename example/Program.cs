using System;

namespace Example
{
  // The host's part: sets up the stand-in server and loads the user manager into it.
  public static class Program
  {
    public static int Main(string[] args)
    {
      Console.WriteLine("stand-in host ready; the user manager is not built yet");
      return 0;
    }
  }
}
