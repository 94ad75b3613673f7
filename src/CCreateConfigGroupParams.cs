/*
 * Holds the identifiers and manager references for setting up a config group as one mutable
 * object, passed in place of a long argument list. Each ATGuid field starts as the empty guid, and
 * the three manager references start null until assigned.
 */
namespace CALBEREL.Atlas.User
{
	using CALBEREL.Atlas.ClientConfig;
	using CALBEREL.Atlas.Container;
	using CALBEREL.Atlas.ContactList;
	using CALBEREL.Atlas.Data;
	using CALBEREL.Atlas.InstantMessaging;
	using CALBEREL.Atlas.Role;
	using CALBEREL.Atlas.Template;
	using CALBEREL.Atlas.UserMessaging;

	internal class CCreateConfigGroupParams
	{
		internal CALBEREL.Atlas.ATGuid gCfgGroup = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gTemplateContainer = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gUsersCfgGroup = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gResContainer = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gResContainerVip = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gRoleHolderCoworker = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gRoleHolderCoworkerOwnBranch = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gRoleHolderExternalPerson = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gRoleHolderUnknownPerson = CALBEREL.Atlas.ATGuid.EmptyGuid();
		/// <summary>
		/// These managers have no initializer; code reading this object gets null unless a caller
		/// has set them.
		/// </summary>
		internal CALBEREL.Atlas.Container.IATContainerManager manContainer;
		internal CALBEREL.Atlas.Role.IATRoleManager manRole;
		internal CALBEREL.Atlas.Role.IATRoleHolderManager manRoleHolder;


		public CCreateConfigGroupParams()
		{
		}
	}

}
