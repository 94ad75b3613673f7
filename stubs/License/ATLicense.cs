// Stand-in for the host server's licence server. It grants NOTHING: every licence request is
// refused when it is committed (CommitRequestAndRelease throws ATLicenseRefusedException, which the
// component catches and logs as a licence warning). No key, setting or hook changes that. It keeps
// in memory the branch contingents it is told and counts the refused requests, and maps features
// to product codes with a fixed table (a lookup, not a grant).
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.License
{
  public enum ATFeature
  {
    Telephony,
    DesktopClient,
    MobileClient,
    Dashboard,
    TeamPanel,
    Presence,
    InstantMessaging,
    Conferencing,
    AnyDevice,
    Softphone,
    Collaboration,
    Federation,
    Voicemail,
    Fax,
    Sms
  }

  // A product the licence server counts, identified by its code.
  public class ATLicenseProduct
  {
    public ATLicenseProduct(int code, string name)
    {
      Code = code;
      Name = name;
    }

    public int Code { get; private set; }
    public string Name { get; private set; }

    public override string ToString()
    {
      return Name + " (" + Code + ")";
    }
  }

  public class ATLicenseRefusedException : ATException
  {
    public ATLicenseRefusedException(string message) : base(message)
    {
    }
  }

  // The licence server's state, shared by all clients.
  internal static class ATLicenseStore
  {
    internal class BranchContingent
    {
      public string Timestamp;
      public Dictionary<int, int> Counts;
    }

    internal static readonly object Sync = new object();
    internal static readonly Dictionary<ATGuid, BranchContingent> Branches = new Dictionary<ATGuid, BranchContingent>();
    internal static int RefusedRequests;
  }

  // Branch contingents collected before they are handed to the server with Enable.
  public class ATLicenseContingent
  {
    private readonly Dictionary<ATGuid, ATLicenseStore.BranchContingent> m_branches =
      new Dictionary<ATGuid, ATLicenseStore.BranchContingent>();

    public void AddOrReplace(ATGuid a_branch, string a_timestamp, Dictionary<int, int> a_counts)
    {
      m_branches[a_branch] = new ATLicenseStore.BranchContingent
      {
        Timestamp = a_timestamp,
        Counts = new Dictionary<int, int>(a_counts ?? new Dictionary<int, int>())
      };
    }

    internal Dictionary<ATGuid, ATLicenseStore.BranchContingent> Branches
    {
      get { return m_branches; }
    }
  }

  public class ATLicenseConfigurationClient
  {
    private readonly List<Tuple<List<int>, ATGuid, ATGuid, string>> m_requests =
      new List<Tuple<List<int>, ATGuid, ATGuid, string>>();

    public void Request(IEnumerable<int> a_codes, ATGuid a_branch, ATGuid a_user, string a_timestamp)
    {
      m_requests.Add(Tuple.Create(new List<int>(a_codes ?? Enumerable.Empty<int>()), a_branch, a_user, a_timestamp));
    }

    // Nothing is ever held, so a release frees nothing.
    public void Release(IEnumerable<int> a_codes, ATGuid a_branch, ATGuid a_user, string a_timestamp)
    {
    }

    public void ReleaseAll(ATGuid a_branch, ATGuid a_user, string a_timestamp)
    {
    }

    // Refuses every pending request.
    public void CommitRequestAndRelease()
    {
      int refused = m_requests.Count;
      string codes = string.Join(", ", m_requests.SelectMany(r => r.Item1).Distinct());
      lock (ATLicenseStore.Sync)
      {
        ATLicenseStore.RefusedRequests += refused;
      }
      m_requests.Clear();
      if (refused > 0)
      {
        throw new ATLicenseRefusedException(string.Format(
          "Licence request refused: no licence is available ({0} request(s), product codes {1}).", refused, codes));
      }
    }

    // Forgets all branch contingents.
    public void Reset()
    {
      lock (ATLicenseStore.Sync)
      {
        ATLicenseStore.Branches.Clear();
      }
      m_requests.Clear();
    }

    public void Enable(ATLicenseContingent a_contingent)
    {
      if (a_contingent == null)
      {
        throw new ArgumentNullException("a_contingent");
      }
      lock (ATLicenseStore.Sync)
      {
        foreach (KeyValuePair<ATGuid, ATLicenseStore.BranchContingent> kv in a_contingent.Branches)
        {
          ATLicenseStore.Branches[kv.Key] = kv.Value;
        }
      }
    }

    // The contingents stay as they are: nothing is granted from them.
    public void Disable()
    {
    }

    public void Add(ATGuid a_branch, Dictionary<int, int> a_counts, string a_timestamp)
    {
      SetBranch(a_branch, a_counts, a_timestamp);
    }

    public void Update(ATGuid a_branch, Dictionary<int, int> a_counts, string a_timestamp)
    {
      SetBranch(a_branch, a_counts, a_timestamp);
    }

    public void Remove(ATGuid a_branch)
    {
      lock (ATLicenseStore.Sync)
      {
        ATLicenseStore.Branches.Remove(a_branch);
      }
    }

    private static void SetBranch(ATGuid a_branch, Dictionary<int, int> a_counts, string a_timestamp)
    {
      lock (ATLicenseStore.Sync)
      {
        ATLicenseStore.Branches[a_branch] = new ATLicenseStore.BranchContingent
        {
          Timestamp = a_timestamp,
          Counts = new Dictionary<int, int>(a_counts ?? new Dictionary<int, int>())
        };
      }
    }
  }

  public class ATLicenseServer
  {
    public const int CodeFoundation = 0;
    public const int CodeFax = 26;
    public const int CodeVoicemail = 27;
    public const int CodeSms = 28;
    public const int CodeFeature = 0x30000;

    private static readonly ATLicenseProduct m_foundation = new ATLicenseProduct(CodeFoundation, "Foundation");
    private static readonly ATLicenseProduct m_feature = new ATLicenseProduct(CodeFeature, "Feature");
    private static readonly ATLicenseProduct m_fax = new ATLicenseProduct(CodeFax, "Fax");
    private static readonly ATLicenseProduct m_voicemail = new ATLicenseProduct(CodeVoicemail, "Voicemail");
    private static readonly ATLicenseProduct m_sms = new ATLicenseProduct(CodeSms, "Sms");

    // Which products a feature needs.
    private static readonly Dictionary<ATFeature, ATLicenseProduct[]> m_productsOfFeature = new Dictionary<ATFeature, ATLicenseProduct[]>
    {
      { ATFeature.Telephony, new[] { m_foundation } },
      { ATFeature.DesktopClient, new[] { m_foundation } },
      { ATFeature.MobileClient, new[] { m_foundation } },
      { ATFeature.Dashboard, new[] { m_foundation } },
      { ATFeature.TeamPanel, new[] { m_foundation } },
      { ATFeature.Presence, new[] { m_foundation } },
      { ATFeature.InstantMessaging, new[] { m_foundation } },
      { ATFeature.Conferencing, new[] { m_feature } },
      { ATFeature.AnyDevice, new[] { m_feature } },
      { ATFeature.Softphone, new[] { m_feature } },
      { ATFeature.Collaboration, new[] { m_feature } },
      { ATFeature.Federation, new[] { m_feature } },
      { ATFeature.Voicemail, new[] { m_voicemail } },
      { ATFeature.Fax, new[] { m_fax } },
      { ATFeature.Sms, new[] { m_sms } }
    };

    public Dictionary<ATFeature, List<ATLicenseProduct>> GetRequiredProductsForFeatures(IEnumerable<ATFeature> a_features)
    {
      Dictionary<ATFeature, List<ATLicenseProduct>> result = new Dictionary<ATFeature, List<ATLicenseProduct>>();
      if (a_features == null)
      {
        return result;
      }
      foreach (ATFeature feature in a_features.Distinct())
      {
        ATLicenseProduct[] products;
        result[feature] = m_productsOfFeature.TryGetValue(feature, out products)
          ? new List<ATLicenseProduct>(products)
          : new List<ATLicenseProduct>();
      }
      return result;
    }

    // How many requests were refused so far (every request is).
    public int RefusedRequestCount
    {
      get
      {
        lock (ATLicenseStore.Sync)
        {
          return ATLicenseStore.RefusedRequests;
        }
      }
    }
  }

  public static class ATLicenseServices
  {
    private static readonly ATLicenseServer m_server = new ATLicenseServer();

    public static ATLicenseServer GetLicenseServer2()
    {
      return m_server;
    }
  }
}
