using System;
using System.Collections;
using CALBEREL.Atlas;

using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Cryptography;

namespace CALBEREL.Atlas.User
{
	#region class UMNetAuthentication
	internal class UMNetAuthentication
	{
		#region Members

		// ****************************************************************************
		//
		//		M e m b e r s
		//
		// ****************************************************************************
		//
		/// <summary>
		/// Result code for a failed login.
		/// </summary>
		private const int E_LOGIN_INFO = 1538;
		/// <summary>
		/// Result code for success.
		/// </summary>
		private const int S_OK = 0;
		/// <summary>
		/// Collection of session key descriptions.
		/// </summary>
		ATMapStringToObject m_mapSessionKey = new ATMapStringToObject();
		/// <summary>
		/// Collection of announce descriptions.
		/// </summary>
		ATMapGuidToObject m_mapAnnounce = new ATMapGuidToObject();
		#endregion Members


		#region consructors/destructors


		// ****************************************************************************
		//
		//		c o n s t r u c t o r s / d e s t r u c t o r s
		//
		// ****************************************************************************
		//
		/// <summary>
		/// Constructor
		/// </summary>
		internal UMNetAuthentication()
		{
		}
		#endregion consructors/destructors

		#region methods


		// ****************************************************************************
		//
		//		m e t h o d s
		//
		// ****************************************************************************
		//
		#region debug
		/// <summary>
		/// Used for performance debugging. Collects informations about number of element in cache, sesions etc.
		/// </summary>
		/// <returns></returns>
		public string GetCacheDebugInfo()
		{
			try
			{
				return string.Format("Authentication-Cache. MapSessionKey: {0} elements. MapAnnounce: {1} elements.", m_mapSessionKey.Count, m_mapAnnounce.Count);
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}
		#endregion debug

		/// <summary>
		/// Compares a given password with the stored one in time independent of where they differ.
		/// </summary>
		private static bool PasswordMatches(string a_given, string a_stored)
		{
			if (a_given is null || a_stored is null)
			{
				return ReferenceEquals(a_given, a_stored);
			}
			int l_diff = a_given.Length ^ a_stored.Length;
			int l_length = Math.Max(a_given.Length, a_stored.Length);
			for (int i = 0; i < l_length; i++)
			{
				char l_a = i < a_given.Length ? a_given[i] : '\0';
				char l_b = i < a_stored.Length ? a_stored[i] : '\0';
				l_diff |= l_a ^ l_b;
			}
			return l_diff == 0;
		}

		#region Authentication
        //
        //--------------------------------------------------------------------------------
        //	Authentication			***	S i m p l e   a u t h e n t i c a t i o n	***
        //--------------------------------------------------------------------------------
        /// <summary>
        /// Simple authentication by system id
        /// </summary>
        /// <param name="a_systemId"></param>
        /// <returns></returns>
        public ATSecurityAccessToken GetSecurityAccessToken(IUMAuthentication a_um, string a_systemId)
		{
			USRUser l_account = a_um.Auth_UserGetWithSystemId(a_systemId);
			if (l_account is null)
			{
				return null;
			}

			l_account.Auth_CheckUserLockedPermanent();
			l_account.Auth_CheckUserLockedTemporary();
			l_account.Auth_Reset();

			ATSecurityAccessToken l_token = null;
			ATClientIdentity l_clientId = null;
			a_um.Auth_UserGetAccessToken(l_account.ObjectGuid, ATUserIncludeFlag.All, out l_token, out l_clientId);
			return l_token;
		}




		//
		//--------------------------------------------------------------------------------
		//	GetSecurityAccessToken		***	S i m p l e   a u t h e n t i c a t i o n	***
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Returns an access token by type and id of the user's associated system_type
		/// </summary>
		/// <param name="a_systemType"></param>
		/// <param name="a_systemId"></param>
		/// <returns></returns>
		public ATSecurityAccessToken GetSecurityAccessToken(IUMAuthentication a_um, string a_systemType, string a_systemId)
		{
			USRUser l_account = a_um.Auth_UserGetWithSystemId(a_systemType + ":" + a_systemId);
			if (l_account is null)
			{
				return null;
			}

			l_account.Auth_CheckUserLockedPermanent();
			l_account.Auth_CheckUserLockedTemporary();
			l_account.Auth_Reset();

			ATSecurityAccessToken l_token = null;
			ATClientIdentity l_clientId = null;
			a_um.Auth_UserGetAccessToken(l_account.ObjectGuid, ATUserIncludeFlag.All, out l_token, out l_clientId);
			return l_token;
		}




		#endregion Authentication
		#region client identification
		//
		//--------------------------------------------------------------------------------
		//	GetAuthorizationToken	***	G e t   a u t h o r i z a t i o n   t o k e n  ***
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Returns a new authorization string whenever called.
		/// </summary>
		/// <param name="a_userId"></param>
		/// <param name="a_lifetimeMilliseconds"></param>
		/// <returns></returns>
		public string CreateAuthorizationToken(ATGuid a_userId, int a_lifetimeMilliseconds)
		{
			try
			{
				SessionKeyDescr l_descr = new SessionKeyDescr(a_userId, a_lifetimeMilliseconds);
				this.m_mapSessionKey.Add(l_descr.SessionKeyString, l_descr);
				return l_descr.SessionKeyString;
			}
			catch (Exception)
			{
				throw;
			}
		}

        //
        //--------------------------------------------------------------------------------
        //	CreateSessionbasedMessageKey	***	C r e a t e  s e s s i o n b a s e d  s y m m e t r i c  m e s s a g e  k e y ***
        //--------------------------------------------------------------------------------
        /// <summary>
        /// Returns a new symmetric message key of the given session.
        /// </summary>
        /// <param name="a_sessionKey"></param>
        /// <returns></returns>
        public ATKey CreateSessionbasedMessageKey(string a_sessionKey)
		{
			object l_description = this.m_mapSessionKey[a_sessionKey];
			if (l_description is null)
			{
				return null;
			}
			else
			{
				SessionKeyDescr l_sessionKeyDescription = (SessionKeyDescr)l_description;

				// create key:
				ATKey l_key = null;
				ATCryptographyBaseServices.CreateKey4Message(DateTime.Now.ToLongTimeString(), Guid.NewGuid().ToString(), out l_key);
				l_sessionKeyDescription.MessageKey = l_key;

				return l_key;
			}
		}

        //
        //--------------------------------------------------------------------------------
        //	GetSecurityAccessTokenSimple	***		G e t   A S A T  - o r i g i n a l
        //--------------------------------------------------------------------------------
        /// <summary>
        /// Simple authentication by user account and password
        /// </summary>
        /// <param name="a_account"></param>
        /// <param name="a_pwd"></param>
        /// <returns></returns>
        public ATSecurityAccessToken GetSecurityAccessTokenSimple(IUMAuthentication a_um, string a_account, string a_pwd, ATUserIncludeFlag a_userIncludeFlag)
		{
			if (a_account is null)
			{
				UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GetSecurityAccessTokenSimple", "Throw ArgumentNullException (a_account).");
				throw new ArgumentNullException();
			}
			if (a_pwd is null)
			{
				UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GetSecurityAccessTokenSimple", "Throw ArgumentNullException (a_pwd).");
				throw new ArgumentNullException();
			}
			USRUser l_account = a_um.Auth_UserGetAt(a_account, a_userIncludeFlag);
			if (l_account is null)
			{
				UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GetSecurityAccessTokenSimple", "Benutzer nicht gefunden {0}.", a_account);
				return null;
			}

			l_account.Auth_CheckUserLockedPermanent();
			l_account.Auth_CheckUserLockedTemporary();

			if (!PasswordMatches(a_pwd, l_account.Password))
			{
				l_account.Auth_IncrementLoginAttemptCount(a_pwd);
				// set some debug information
				ATResourceString l_message = ResX.Ids_ExceptionUserAnnounceWrongPasswordObj(a_account);
				if (UserLogServices.Instance.IsActive(ATLogLevel.DEBUG))
				{
					UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GetSecurityAccessTokenSimple", "Throw ATUserExceptionPassword {0}.", l_message.Value);
					UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GetSecurityAccessTokenSimple", "Stack: {0}", ATLogHelper.GetStackTraceSafe());
				}
				throw new ATUserExceptionPassword(l_message);
			}
			l_account.Auth_Reset();

			ATSecurityAccessToken l_token = null;
			ATClientIdentity l_clientId = null;
			a_um.Auth_UserGetAccessToken(l_account.ObjectGuid, a_userIncludeFlag, out l_token, out l_clientId);
			return l_token;
		}






		//
		//--------------------------------------------------------------------------------
		//	GetAccessTokenFromAuthorizationToken	***	G e t   A S A T   f r o m   a u t h o r i z a t i o n  t o k e n  ***
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Authenticates a user session by an authorization string and delivers an ASAT.
		/// </summary>
		/// <param name="a_um"></param>
		/// <param name="a_authorizationToken"></param>
		public ATSecurityAccessToken GetSecurityAccessTokenFromAuthorizationToken(IUMAuthentication a_um, string a_authorizationToken)
		{
			try
			{
				object l_description = this.m_mapSessionKey[a_authorizationToken];
				if (l_description is null)
				{
					return null;
				}
				SessionKeyDescr l_sessionKeyDescription = (SessionKeyDescr)l_description;
		
				if (DateTime.Now.Subtract(l_sessionKeyDescription.CreationTime).TotalMilliseconds > l_sessionKeyDescription.LifetimeMilliseconds)
				{
					// remove session descriptor from cache:
					this.m_mapSessionKey.Remove(a_authorizationToken);
					return null;
				}


				// return valid token:
				ATSecurityAccessToken l_token = null;
				ATClientIdentity l_clientId = null;
				a_um.Auth_UserGetAccessToken(l_sessionKeyDescription.UserId, ATUserIncludeFlag.All, out l_token, out l_clientId);
				return l_token;
			}
			catch (Exception)
			{
				throw;
			}
		}



		//
		//--------------------------------------------------------------------------------
		//	GetAccessTokenByAccountAndPassword			***	G e t   A S A T   f o r   W C F  S e r v i c e  ***
		//--------------------------------------------------------------------------------
		/// <param name="aUm"></param>
		/// <param name="aAccount"></param>
		/// <param name="aPwd"></param>
		/// <param name="aToken"></param>
		/// <param name="aIdentity"></param>
		public void WCFAuthenticateByAccountAndPassword(IUMAuthentication aUm, string aAccount, string aPwd, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
		{
			if (aAccount is null)
			{
				throw new ArgumentNullException();
			}
			if (aPwd is null)
			{
				throw new ArgumentNullException();
			}

			USRUser l_account = aUm.Auth_UserGetAt(aAccount, ATUserIncludeFlag.All);
			if (l_account is null)
			{
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}

			bool l_login = (l_account.LoginMode & (int)ATUserAuthenticationMode.Standard) > 0;
			if (!l_login)
			{
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}
			
			l_account.Auth_CheckUserLockedPermanent();
			l_account.Auth_CheckUserLockedTemporary();

			if (!PasswordMatches(aPwd, l_account.Password))
			{
				l_account.Auth_IncrementLoginAttemptCount(aPwd);
				// set some debug information
				if (UserLogServices.Instance.IsActive(ATLogLevel.DEBUG))
				{
					UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.WCFAuthenticateByAccountAndPassword", "Throw ATUserExceptionPassword {0}.", ResX.Ids_ExceptionUserAnnounceWrongPasswordObj(aAccount));
					UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.WCFAuthenticateByAccountAndPassword", "Stack: {0}", ATLogHelper.GetStackTraceSafe());
				}
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}
			l_account.Auth_Reset();
			aUm.Auth_UserGetAccessToken(l_account.ObjectGuid, ATUserIncludeFlag.All, out aToken, out aIdentity);
		}




		//
		//--------------------------------------------------------------------------------
		//	GrpcAuthenticateByAccountAndPassword
		//--------------------------------------------------------------------------------
		/// <summary>
		///		Gets access token for GRPC service.
		/// </summary>
		/// <param name="aAccount">Account</param>
		/// <param name="aPwd">Password</param>
		/// <param name="aToken">Output! The ASAT</param>
		/// <param name="aIdentity">Output! The identity.</param>
		/// <returns>Result code</returns>
		public int GrpcAuthenticateByAccountAndPassword(IUMAuthentication aUm, string aAccount, string aPwd, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
		{
			aToken = null;
			aIdentity = null;
			if (aAccount is null)
			{
				return E_LOGIN_INFO;
			}
			if (aPwd is null)
			{
				return E_LOGIN_INFO;
			}

			USRUser l_account = aUm.Auth_UserGetAt(aAccount, ATUserIncludeFlag.All);
			if (l_account is null)
			{
				return E_LOGIN_INFO;
			}

			bool l_login = (l_account.LoginMode & (int)ATUserAuthenticationMode.Standard) > 0;
			if (!l_login)
			{
				return E_LOGIN_INFO;
			}
			
			try
			{
				l_account.Auth_CheckUserLockedPermanent();
				l_account.Auth_CheckUserLockedTemporary();
			}
			catch (Exception l_ex)
			{
				if (UserLogServices.Instance.IsActive(ATLogLevel.DEBUG))
				{
					UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GrpcAuthenticateByAccountAndPassword", 
                        string.Format("User {0} is locked.\nException: {1}.", aAccount, l_ex));
				}
				return E_LOGIN_INFO;
			}

			try
			{
				if (!PasswordMatches(aPwd, l_account.Password))
				{
					l_account.Auth_IncrementLoginAttemptCount(aPwd);
					// set some debug information
					if (UserLogServices.Instance.IsActive(ATLogLevel.DEBUG))
					{
						UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GrpcAuthenticateByAccountAndPassword", "Wrong password of user " + aAccount + ".");
					}
					return E_LOGIN_INFO;
				}
				l_account.Auth_Reset();
			}
			catch (Exception l_ex)
			{
				if (UserLogServices.Instance.IsActive(ATLogLevel.DEBUG))
				{
					UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GrpcAuthenticateByAccountAndPassword", 
						string.Format("Cannot check password for user {0}.\nException: {1}.", aAccount, l_ex));
				}
				return E_LOGIN_INFO;
			}

			try
			{
				aUm.Auth_UserGetAccessToken(l_account.ObjectGuid, ATUserIncludeFlag.All, out aToken, out aIdentity);
				return S_OK;
			}
			catch (Exception l_ex)
			{
				if (UserLogServices.Instance.IsActive(ATLogLevel.DEBUG))
				{
					UserLogServices.LOG_DEBUGHIGH("UMNetAuthentication.GrpcAuthenticateByAccountAndPassword", 
						string.Format("Cannot get access token for user {0}.\nException: {1}.", aAccount, l_ex));
				}
				return E_LOGIN_INFO;
			}
		}




		//
		//--------------------------------------------------------------------------------
		//	GetAccessTokenByAccount
		//--------------------------------------------------------------------------------
		/// <param name="aAccount"></param>
		/// <param name="aToken"></param>
		/// <param name="aIdentity"></param>
		public void WCFGetAccessTokenByAccount(IUMAuthentication aUm, string aAccount, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
		{
			if (aAccount is null)
			{
				throw new ArgumentNullException();
			}

			USRUser l_account = aUm.Auth_UserGetAt(aAccount, ATUserIncludeFlag.All);
			if (l_account is null)
			{
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}

			bool l_login = (l_account.LoginMode & (int)ATUserAuthenticationMode.Standard) > 0;
			if (!l_login)
			{
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}
			l_account.Auth_CheckUserLockedPermanent();
			
			aUm.Auth_UserGetAccessToken(l_account.ObjectGuid, ATUserIncludeFlag.All, out aToken, out aIdentity);
		}




		//
		//--------------------------------------------------------------------------------
		//	GetAccessTokenByUserGuid		***	Get ASAT by userGuid
		//--------------------------------------------------------------------------------
		internal void WCFGetAccessTokenByUserGuid(UMInternal aUm, ATGuid aUserGuid, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
		{
			if (aUserGuid.IsEmptyGuid)
			{
				throw new ArgumentNullException();
			}

			USRUser l_account = aUm.Auth_UserGetAt(aUserGuid, ATUserIncludeFlag.All);
			if (l_account is null)
			{
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}

			bool l_login = (l_account.LoginMode & (int)ATUserAuthenticationMode.Standard) > 0;
			if (!l_login)
			{
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}
			l_account.Auth_CheckUserLockedPermanent();

			aUm.Auth_UserGetAccessToken(l_account.ObjectGuid, ATUserIncludeFlag.All, out aToken, out aIdentity);
		}




		//
		//--------------------------------------------------------------------------------
		//	GetAccessToken	***	G e t   A S A T   f r o m   S I D  ***
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Authenticates a user by a SID and delivers an ASAT.
		/// </summary>
		/// <param name="aSid"></param>
		/// <param name="aToken"></param>
		/// <param name="aIdentity"></param>
		public void WCFGetAccessTokenBySid(IUMAuthentication aUm, string aSid, out ATSecurityAccessToken aToken, out ATClientIdentity aIdentity)
		{
			USRUser l_account = aUm.Auth_UserGetWithSystemId(aSid);
			if (l_account is null)
			{
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}

			bool l_login = (l_account.LoginMode & (int)ATUserAuthenticationMode.System) > 0;
			if (!l_login)
			{
				ATResourceString l_message = ResX.Ids_ExceptionLoginObj;
				ATUserException l_exception = new ATUserException(l_message);
				l_exception.HResult = new ATHResult(E_LOGIN_INFO);
				throw l_exception;
			}
			
			l_account.Auth_CheckUserLockedPermanent();
			aUm.Auth_UserGetAccessToken(l_account.ObjectGuid, ATUserIncludeFlag.All, out aToken, out aIdentity);
		}
		#endregion client identification

		#region announcing
		//
		//--------------------------------------------------------------------------------
		//	Announce		***	A n n o u n c e m e n t   f o r   w h i t e b o a r d  ***
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Returns a new anonymous announce.
		/// </summary>
		public byte[] Announce
		{
			get
			{
				AnnounceDescr l_descr = new AnnounceDescr();
				this.m_mapAnnounce.Add(l_descr.AnnounceGuid, l_descr);
				return l_descr.AnnounceGuid.ToByteArray();
			}
		}
		#endregion announcing
		#region anonymous session providing
		//
		//--------------------------------------------------------------------------------
		//	GetSecurityAcCessTokenXSSystem	***	Creates ASAT for internal usage
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Returns the system access token.
		/// </summary>
		public ATSecurityAccessToken GetSecurityAccessTokenXSSystem()
		{
			return ATSecurityAccessToken.SystemToken;
		}




		//
		//--------------------------------------------------------------------------------
		//	GetSecurityAccessTokenXSAnonym		***	Creates ASAT for the saved anonymous user
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Returns ATAsat of the anonymous user.
		/// </summary>
		public ATSecurityAccessToken GetSecurityAccessTokenXSAnonym(IUMAuthentication a_um)
		{
			ATSecurityAccessToken l_token = null;
			ATClientIdentity l_clientId = null;
			a_um.Auth_UserGetAccessToken(ATServices.UserXSAnonymGuid, ATUserIncludeFlag.All, out l_token, out l_clientId);
			return l_token;
		}

		#endregion anonymous session providing
		#region purging announces and sessions
		//
		//--------------------------------------------------------------------------------
		//	OnSessionTimer
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Called by user timer manager regularly.
		/// </summary>
		/// <param name="a_announceTimeout"></param>
		internal void OnSessionTimer(int a_announceTimeout)
		{
			DateTime l_now = DateTime.Now;

			#region Announces..
			ArrayList l_list = this.m_mapAnnounce.ValuesDeepCopy;
			foreach (object l_description in l_list)
			{
				if (l_description != null)
				{
					AnnounceDescr l_announceDescription = (AnnounceDescr)l_description;
					TimeSpan l_diff = l_now.Subtract(l_announceDescription.CreationTime);
					if (l_diff.TotalMilliseconds > a_announceTimeout)
					{
						// not used within the announce timeframe => remove from list
						this.m_mapAnnounce.Remove(l_announceDescription.AnnounceGuid);
					}
				}
			}
			#endregion Announces..
			#region Session Keys..
			l_list = this.m_mapSessionKey.ValuesDeepCopy;
			foreach (object l_description in l_list)
			{
				if (l_description != null)
				{
					SessionKeyDescr l_sessionKeyDescription = (SessionKeyDescr)l_description;
					TimeSpan l_diff = l_now.Subtract(l_sessionKeyDescription.CreationTime);
					if (l_diff.TotalMilliseconds > l_sessionKeyDescription.LifetimeMilliseconds)
					{
						// not used within the lifetime => remove from list
						this.m_mapSessionKey.Remove(l_sessionKeyDescription.SessionKeyString);
					}
				}
			}
			#endregion Session Keys..
		}




		//
		//--------------------------------------------------------------------------------
		//	Clear
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Clears all sessions and announces.
		/// </summary>
		internal void Clear()
		{
			try
			{
				this.m_mapSessionKey.Clear();
				this.m_mapAnnounce.Clear();
			}
			catch
			{}
		}
		#endregion purging announces and sessions
		#endregion methods
	}
	#endregion class UMNetAuthentication
}
