// Stand-in for the host server's client-configuration sections: a set of flags naming the parts of the
// client configuration that changed, sent to the client-config server with FireOnSectionChanged*.
using System;

namespace CALBEREL.Atlas.ClientConfig
{
  [Flags]
  public enum CCServerSectionType
  {
    None = 0,
    Client = 0x1,
    CLIENT_UPDATE = 0x2,
    CONFIG = 0x4,
    SERVICES = 0x8,
    SERVICES_FAX = 0x10,
    SERVICES_SMS = 0x20,
    SERVICES_VOICEMAIL = 0x40,
    EVENT_TELEPHONY = 0x80,
    FEDERATION = 0x100,
    Telephony = 0x200,
    General = 0x400,
    Units = 0x800,
    LanguageId = 0x1000,
    Settings = 0x2000,
    OwnSettings = 0x4000,
    ClientData = 0x8000,
    All = 0xFFFF
  }
}
