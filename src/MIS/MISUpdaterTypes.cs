/*
 * Declares result codes for transforming proxy addresses and parsing SIP values, and the updater
 * contract that queues messages, adds users and starts a user check, each returning an MISError.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.ClientConfig;
using CALBEREL.Atlas.Connection;
using CALBEREL.Atlas.Interfaces;
using CALBEREL.Atlas.Interfaces.Contacts;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Telephony;
using CALBEREL.Atlas.User.MIS.ActiveDirectory;
using CALBEREL.Atlas.Utils;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;


namespace CALBEREL.Atlas.User.MIS
{
    public enum MISProxyAddressesTransformResult
    {
        NoChange,
        SetSipMail,
        SetAddrs,
    }

    /// <summary>
    /// Internal, so it stays inside this assembly; None is zero and is the default value.
    /// </summary>
    internal enum ParseSipResult
    {
        None = 0,
        SipOther,
        SipEmail,
    }

    public interface IMISUpdater
    {
        MISError AddMessage(IMISMessage a_message);
        MISError AddUser(ATGuid a_guid, bool DoSignal);
        MISError StartUserCheck();
    }
}
