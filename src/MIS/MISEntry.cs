/*
 * Declares the contract for a directory entry (its kind, access-control type, identifying strings,
 * mail addresses and a printing hook), plus the two enums that classify entries.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Utility;
using CALBEREL.Atlas.Utils;
using System;
using System.Collections;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Security.Principal;
using System.Text;

namespace CALBEREL.Atlas.User.MIS
{
    public interface IMISEntry {

        MISEntryType EntryType { get ; }
        MISACEType ACEType { get; }
        string DisplayName { get ; }
        string Name { get ; }
        string Key { get ; }
        string Mail { get ; }
        ArrayList ProxyAddresses { get; }
        bool IsUser();
        MISEntrySearch Search { get; set; }
        void Print(StringBuilder sb);
    }

    /// <summary>
    /// Values count up from zero in declaration order, so WindowsUser is 4; the three Atlas kinds
    /// come before the three Windows kinds.
    /// </summary>
    [Serializable]
    public enum MISACEType 
    { 
        AtlasUnknown = 0, 
        AtlasUser, 
        AtlasGroup, 
        WindowsUnknown, 
        WindowsUser, 
        WindowsGroup ,
    }

    public enum MISEntryType
    {
        None = 0,
        Atlas,
        AD,
    }

}
