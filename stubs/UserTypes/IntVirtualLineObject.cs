// Stand-in for the host server's virtual line object type. The user manager only reads the rights
// declared on it (through the security manager's right-attribute lookup), so it holds just those.
namespace CALBEREL.Atlas
{
  [ATRight("TelephonyConfig.Enumerate", DisplNameIds = "TelephonySrvExport:ids_rightTCEnumerateName", DescriptionStr = "")]
  [ATRight("TelephonyConfig.Read", DisplNameIds = "TelephonySrvExport:ids_rightTCReadName", DescriptionStr = "")]
  [ATRight("VirtualLine.Owner", DisplNameIds = "TelephonySrvExport:ids_rightVLOwnerName", DescriptionStr = "")]
  [ATRight("VirtualLine.Monitor", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorName", DescriptionStr = "")]
  [ATRight("VirtualLine.DialExternal", DisplNameIds = "TelephonySrvExport:ids_rightVLDialExternalName", DescriptionStr = "")]
  [ATRight("VirtualLine.DialInternal", DisplNameIds = "TelephonySrvExport:ids_rightVLDialInternalName", DescriptionStr = "")]
  [ATRight("VirtualLine.Pickup", DisplNameIds = "TelephonySrvExport:ids_rightVLPickupName", DescriptionStr = "")]
  [ATRight("VirtualLine.Drop", DisplNameIds = "TelephonySrvExport:ids_rightVLDropName", DescriptionStr = "")]
  [ATRight("VirtualLine.RedirectExternal", DisplNameIds = "TelephonySrvExport:ids_rightVLRedirectExternalName", DescriptionStr = "")]
  [ATRight("VirtualLine.RedirectInternal", DisplNameIds = "TelephonySrvExport:ids_rightVLRedirectInternalName", DescriptionStr = "")]
  [ATRight("VirtualLine.Transfer", DisplNameIds = "TelephonySrvExport:ids_rightVLTransferName", DescriptionStr = "")]
  [ATRight("VirtualLine.TeamPickup", DisplNameIds = "TelephonySrvExport:ids_rightVLTeamPickupName", DescriptionStr = "")]
  [ATRight("VirtualLine.MonitorLineState", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorLineStateName", DescriptionStr = "")]
  [ATRight("VirtualLine.MonitorCallState", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorCallStateName", DescriptionStr = "")]
  [ATRight("VirtualLine.MonitorNumbers", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorNumbersName", DescriptionStr = "")]
  [ATRight("VirtualLine.MonitorNumbersWhileSignalling", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorNumbersWhileSignallingName", DescriptionStr = "")]
  [ATRight("VirtualLine.MonitorNumbersAfterTeamPickup", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorNumbersAfterTeamPickupName", DescriptionStr = "")]
  [ATRight("VirtualLine.MonitorPartnerCalls", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorPartnerCallsName", DescriptionStr = "")]
  [ATRight("VirtualLine.MonitorForwardingState", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorForwardingStateName", DescriptionStr = "")]
  [ATRight("VirtualLine.MonitorForwardingNumbers", DisplNameIds = "TelephonySrvExport:ids_rightVLMonitorForwardingNumbersName", DescriptionStr = "")]
  [ATRight("VirtualLine.SetForwardingExternal", DisplNameIds = "TelephonySrvExport:ids_rightVLSetForwardingExternalName", DescriptionStr = "")]
  [ATRight("VirtualLine.SetForwardingInternal", DisplNameIds = "TelephonySrvExport:ids_rightVLSetForwardingInternalName", DescriptionStr = "")]
  public sealed class IntVirtualLineObject
  {
    private IntVirtualLineObject()
    {
    }
  }
}
