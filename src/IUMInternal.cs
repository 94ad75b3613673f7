using System;

namespace CALBEREL.Atlas.User
{
    /// <summary>Internal user manager functions.</summary>
    internal interface IUMInternal
    {
        void FireOnGroupPrivilegeChanged(DateTime a_timeNow);
    }
}
