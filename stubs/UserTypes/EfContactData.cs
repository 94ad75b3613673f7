// Stand-in for the host server's contact data entities (its contact store): the common contact
// fields and the stored contact entry of a user.
using System;

namespace CALBEREL.Atlas
{
  [Serializable]
  public class EfCommonContactData
  {
    public string DisplayName { get; set; }
    public string FirstName { get; set; }
    public string Name { get; set; }
    public string Title { get; set; }
    public string Position { get; set; }
    public string Salutation { get; set; }
    public DateTime? Birthday { get; set; }
    public string Company { get; set; }
    public string Department { get; set; }
    public string Street { get; set; }
    public string PostalCode { get; set; }
    public string City { get; set; }
    public string Country { get; set; }
    public string CnoCompany { get; set; }
    public string CnoMobile { get; set; }
    public string CnoPrivate { get; set; }
    public string CnoOther { get; set; }
    public string CnoOther2 { get; set; }
    public string CnoFax { get; set; }
    public string CnoFax2 { get; set; }
    public string EMail1 { get; set; }
    public string EMail2 { get; set; }
    public string EMail3 { get; set; }
    public string Web { get; set; }
    public string XmppAddress { get; set; }
    public string Note { get; set; }
  }

  // The stored contact entry of a user: the common contact fields and the user's own.
  [Serializable]
  public class EfUserContact : EfCommonContactData
  {
    public string XmppAccount { get; set; }
    public string SortPrefix { get; set; }
    public string ProviderInfo { get; set; }
    public byte[] Photo { get; set; }
  }
}
