// Stand-in for the host server's object factory: ServerObjects is one Unity container for the
// whole process, into which the start registers server services (e.g. an IConnectedClientsService:
// ATObjectFactory.Instance.ServerObjects.RegisterInstance<IConnectedClientsService>(service)).
// Resolving a service nobody registered throws (Unity's ResolutionFailedException).
// Also: the connected-clients service contract and a stand-in for it that records what it is told.
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;

namespace CALBEREL.Atlas
{
  public class ATObjectFactory
  {
    private static readonly ATObjectFactory s_instance = new ATObjectFactory();
    private readonly IUnityContainer m_serverObjects = new UnityContainer();

    public static ATObjectFactory Instance
    {
      get { return s_instance; }
    }

    public IUnityContainer ServerObjects
    {
      get { return m_serverObjects; }
    }
  }

  // The server's view of the connected clients.
  public interface IConnectedClientsService
  {
    // Tells the user's other connections that the user's language changed.
    void ReportNewUserLanguage(ATGuid a_userGuid, string a_language);
  }

  // There are no client connections here: the reports are kept in memory (and logged).
  public class ConnectedClientsService : IConnectedClientsService
  {
    private static readonly ATLogging s_log = new ATLogging("Atlas", "ConnectedClients");
    private readonly List<KeyValuePair<ATGuid, string>> m_languageReports = new List<KeyValuePair<ATGuid, string>>();

    public void ReportNewUserLanguage(ATGuid a_userGuid, string a_language)
    {
      lock (m_languageReports)
      {
        m_languageReports.Add(new KeyValuePair<ATGuid, string>(a_userGuid, a_language));
      }
      s_log.LOG_INFO("ConnectedClientsService.ReportNewUserLanguage", "User {0}: new language '{1}'.", a_userGuid, a_language);
    }

    // The reports so far, oldest first.
    public List<KeyValuePair<ATGuid, string>> LanguageReports
    {
      get
      {
        lock (m_languageReports)
        {
          return new List<KeyValuePair<ATGuid, string>>(m_languageReports);
        }
      }
    }
  }
}
