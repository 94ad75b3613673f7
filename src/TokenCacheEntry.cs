using CALBEREL.Atlas.Security;

namespace CALBEREL.Atlas.User
{
	/// <summary>
	/// Entry for Token Cache for L2 Gateway Access
	/// </summary>
	class TokenCacheEntry
	{		
		internal ATSecurityAccessToken Token { get; set; }

		internal ATClientIdentity Identity{ get; set; }

		internal TokenCacheEntry()
		{
			Token = null;
			Identity = null;
		}
	}
}
