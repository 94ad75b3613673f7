using System;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.User.Service.Interface;
using CALBEREL.Atlas.User.ServiceReceiver.Interface;

namespace CALBEREL.Atlas
{
	//***************************************************************
	//class ATCltServices
	//public class representing the services the client provides for 
	//the management server 
	//Generic administration functionality concerning Atlas should be 
	//provided here
	//***************************************************************
	public class ATCltServices : IATCltServices
	{
		private int m_clientVersion;

		//***************************************************************
		//ATCltServices()
		//constructor
		//***************************************************************
		public ATCltServices()
		{
			m_clientVersion = 1;
		}

		//***************************************************************
		//ChangePWD ()
		//ask client to change cleart text password and return possibe errors as string
		//***************************************************************
		public string ChangePWD(string a_cryptValue)
		{
			try
			{

				ATGuid userGuid = CALBEREL.Atlas.Security.ATAuthenticationServices.ClientIdentity.UserGuid;
				User.IATUserManager userManager = Loader.ATLoaderServices.GetObject(Loader.ATLoaderServices.ModuleIdAtlas, Loader.ATLoaderServices.ObjectNameUserManager) as User.IATUserManager;
				userManager.UserChangePassword(userGuid, a_cryptValue);
				return "";
			}
			catch (Exception e)
			{
				return CALBEREL.Atlas.User.ResX.Ids_ChangePWDResult(e.Message);
			}
		}

		//***************************************************************
		//Decrypt()
		//decrypt a value the server has encrypted with the public key
		//***************************************************************
		protected string Decrypt(Cryptography.ATKey key, string a_cryptvalue)
		{
			if (a_cryptvalue == null) { return null; }
			System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
			byte[] aEncValues = enc.GetBytes(a_cryptvalue);

			byte[] aEncbase64;
			Cryptography.ATCryptographyBaseServices.FromBase64(aEncValues, out aEncbase64);

			byte[] aDecBase64;
			Cryptography.ATCryptographyBaseServices.Decrypt(aEncbase64, key, out aDecBase64);

			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(aDecBase64);
			System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("UTF-16LE");
			System.IO.BinaryReader reader = new System.IO.BinaryReader(memoryStream, encoding);
			string decryptedValue = reader.ReadString();
			return decryptedValue;
		}

		//***************************************************************
		//QueryVersion()
		//Input: versions the server can talk to
		//Handle: evaluate the input versions and return the some matching to the server
		//***************************************************************
		public int QueryVersion(int[] a_clientVersions)
		{
			int returnedVersion = 0;
			foreach (int clientVersion in a_clientVersions)
			{
				if ((clientVersion == 1 || clientVersion == 2) && (clientVersion > returnedVersion))
				{
					returnedVersion = clientVersion;
				}
			}

			m_clientVersion = returnedVersion;
			User.UserLogServices.LOG_DEBUG("ATCltServices.QueryVersion", "Client version: {0}", m_clientVersion);

			return returnedVersion;
		}

		/// <summary>
		/// Get the language currently activated for GUI
		/// </summary>
		/// <returns></returns>
		public string GetCurrentUserLanguage()
		{
			try
			{
				return ATUserLanguageManager.Instance.GetCurrentUserLanguage();
			}
			catch(Exception xc)
			{
				User.UserLogServices.LOG_DEBUG("ATCltServices.GetCurrentUserLanguage", "Exception: {0}", xc);
			}
			return "";
		}

		/// <summary>
		/// Set the default language for the GUI, maybe query the server
		/// </summary>
		/// <param name="a_language"></param>
		public void SetCurrentUserLanguage(string a_language)
		{
			try
			{
				ATUserLanguageManager.Instance.SetCurrentUserLanguage(a_language);
			}
			catch (Exception xc)
			{
				User.UserLogServices.LOG_DEBUG("ATCltServices.SetCurrentUserLanguage", "Exception: {0}", xc);
			}
		}

		/// <summary>
		/// Returns all available languages for GUI
		/// </summary>
		/// <returns></returns>
		public string[] GetAvailableLanguages()
		{
			try
			{
				return ATUserLanguageManager.Instance.GetAvailableLanguages();
			}
			catch (Exception xc)
			{
				User.UserLogServices.LOG_DEBUG("ATCltServices.GetAvailableLanguages", "Exception: {0}", xc);
			}
			return null;
		}

		/// <summary>
		/// Returns session information on client side which can be used for 
		/// network authentification. Returns NULL if error occur.
		/// </summary>
		/// <returns></returns>
		public string GetSessionKey()
		{
			try
			{
				Atlas.ATGuid userGuid = Security.ATAuthenticationServices.ClientIdentity.UserGuid;

				Security.IATNetAuthentication netAuthentication = Loader.ATLoaderServices.GetObject(Loader.ATLoaderServices.ModuleIdAtlas, Loader.ATLoaderServices.ObjectNameNetAuthentication) as Security.IATNetAuthentication;

				return netAuthentication.CreateAuthorizationToken(userGuid);

			}
			catch (Exception xc)
			{
				User.UserLogServices.LOG_DEBUG("ATCltServices.GetSessionKey", "Exception: {0}", xc);
				return null;
			}
		}
	}
}
