using CALBEREL.Atlas.ClientConfig.CachedObjects;
using CALBEREL.Atlas.Connection.CachedObjects;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Registry;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User.CachedObjects;
using CALBEREL.Atlas.User.Mapper;
using CALBEREL.Atlas.User.UMToConfig;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;

namespace CALBEREL.Atlas.User
{
    /// <summary>Authentication access functions.</summary>
    internal interface IUMAuthentication
    {
        /// <summary>Get user with Windows Security Identifier or Windows Identity Guid.</summary>
        USRUser Auth_UserGetWithSystemId(string a_systemId);

        void Auth_UserGetAccessToken(ATGuid aUserGuid, ATUserIncludeFlag a_userIncludeFlag, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity);

        /// <summary>Do not update login date for directory account name or SystemId.</summary>
        USRUser Auth_UserGetAt(string a_accountName, ATUserIncludeFlag a_userIncludeFlag);

        USRUser Auth_UserGetAt(ATGuid a_id, ATUserIncludeFlag a_userIncludeFlag);
    }
}
