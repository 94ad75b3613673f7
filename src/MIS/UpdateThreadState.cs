using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Utility;

namespace CALBEREL.Atlas.User.MIS
{
    /// <summary>
    /// Labels used to represent the state of processing.
    /// </summary>
    /// <remarks>
    /// <see cref="None"/>: Useful default.<br/>
    /// </remarks>
    public static class MISState
    {
        public const int None = Udef;
        public const int Udef = 0; // Needed for CLI wizard
        public const int Starting = 1;
        public const int Working = 2;
        public const int Running = Working;
        public const int Error = 3;
        public const int Closing = 4;
        public const int Stopping = Closing;
        public const int Closed = 5;
        public const int Stopped = Closed;
        public const int Disposed = 6;
        public const int Max = 6;
    };
}
