/*
 * Holds one token string and the UTC time at which it stops being valid.
 */
using System;
namespace CALBEREL.Atlas.User
{
    internal class StringTokenDescription
    {
        internal string Token
        {
            get;
            set;
        }

        internal DateTime ExpirationTimeUtc
        {
            get;
            set;
        }
    }
}
