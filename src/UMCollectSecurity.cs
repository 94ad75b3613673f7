/*
 * Declares an internal class with only an empty constructor, holding no state and offering no
 * members.
 */
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.User
{
    //-------------------------------------------------------------------------
    //-------------------------------------------------------------------------
    internal class UMCollectSecurity
    {
        internal UMCollectSecurity()
        {
        }        
     
    }

}
