using System;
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

    // worker exception error
    public enum MISError
    {
        // these are normal termination reasons
        Success = 0,
        Unknown,
        Disposed,
        Exception,

        InvalidArg,					// invalid argument
        NotInitialized,				// MIS is not initialized

        MessageAddFailed,	
        MessageDeleteFailed,	
        InstanceAlreadyRunning,		// a message processor is already running
        InstanceStartupFailed,		// unable to start the instance
        InstanceShutdownTimeout,	// timeout when trying to close instance
    };
}
