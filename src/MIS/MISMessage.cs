using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Security.Principal;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Utils;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Utility;

namespace CALBEREL.Atlas.User.MIS
{
    // message types
    // these states have to be sorted by priority
    public enum MISMessageType
    {
        UserCheck = 0,
        User,
        UserAdded,
        UserChanged,
        Debug,
    }

    // message priorities
    public enum MISMessagePriority 
    {
        Normal,
        High
    }

    // signals sent to a running message
    public enum MISSignal
    {
        None = 0,
        Close,
        CancelMessage,
        CancelTask,
    }

    public interface IMISMessage
    {
        MISMessageType MessageType { get; }
        MISMessagePriority Priority { get; }
        int Count { get; }
        int Execute(MISSignalMessage a_signal);
        void Cleanup();
    }
}
