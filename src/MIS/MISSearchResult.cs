/*
 * Declares the naming contexts a directory search can target and two callback contracts: one takes
 * a whole result collection for a context, the other takes single entries.
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Utils;

namespace CALBEREL.Atlas.User.MIS
{
    // naming contexts of a search
    public enum ADNamingContext 
    {
        Default = 0,
        LDAP,
        GC,
    }

    public interface IMISSearchResultCollectionHandler 
    {
        int HandleSearchResults(ADNamingContext a_nc, SearchResultCollection a_searchResults, object a_attr);
    }

    public interface IMISSearchResultHandler
    {
        bool NextEntry(int nEntries, DirectoryEntry a_dirEntry);
    }
}
