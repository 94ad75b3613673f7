/*
 * Bundles the identifiers and manager references needed to set up a branch into one mutable
 * object, so they travel as a single argument. Every ATGuid field starts as ATGuid.EmptyGuid(),
 * and the config-group object and the three manager references start null, so a caller fills in
 * only what it needs.
 */
namespace CALBEREL.Atlas.User
{
	using CALBEREL.Atlas.ClientConfig;
	using CALBEREL.Atlas.Container;
	using CALBEREL.Atlas.Data;
	using CALBEREL.Atlas.Diagnostic;
	using CALBEREL.Atlas.InstantMessaging;
	using CALBEREL.Atlas.Role;
	using CALBEREL.Atlas.Settings;
	using CALBEREL.Atlas.Team;
	using CALBEREL.Atlas.Template;

	internal class CCreateBranchParams
	{
		/// <summary>
		/// The ATGuid fields hold identifiers only; one that is never filled stays the empty guid,
		/// which readers can test with IsEmptyGuid.
		/// </summary>
		internal CALBEREL.Atlas.ATGuid gBranch = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gTemplateContainerBranch = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gUsers = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gAdmins = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gCfgGroup = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gTemplateContainerCfgGroup = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gResContainer = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gResContainerVip = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gRoleHolderCoworker = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gRoleHolderCoworkerOwnBranch = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gRoleHolderExternalPerson = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.ATGuid gRoleHolderUnknownPerson = CALBEREL.Atlas.ATGuid.EmptyGuid();
		/// <summary>
		/// Unlike the guid fields, objCfgGroupStandard and the manager fields below have no
		/// initializer, so they stay null until a caller assigns them.
		/// </summary>
		internal CALBEREL.Atlas.Container.ATConfigGroup objCfgGroupStandard;
		internal CALBEREL.Atlas.ATGuid gUsersCfgGroup = CALBEREL.Atlas.ATGuid.EmptyGuid();
		internal CALBEREL.Atlas.Container.IATContainerManager manContainer;
		internal CALBEREL.Atlas.Role.IATRoleManager manRole;
		internal CALBEREL.Atlas.Role.IATRoleHolderManager manRoleHolder;


		public CCreateBranchParams()
		{
		}
	}

}
