using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
//
using CALBEREL.Atlas;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Configure;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.HealthManagement;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas.Security;
using System.Data;

#pragma warning disable CA1303, CA1305, CA1715

namespace CALBEREL.Atlas.User
{
	public sealed partial class UMMain
	{
		/// <summary>
		/// Query branch object by GUID from database.
		/// Object includes function list.
		/// </summary>
		/// <param name="aGuid">GUID of branch object.</param>
		/// <param name="aUserCount">if 'True' then 'UserCount' property will be set.</param>
		/// <exception cref="CALBEREL.Atlas.User.ATUserException">Branch not found.</exception>
		public ATBranch BranchQuery(ATGuid aGuid, bool aUserCount = false)
		{
			return BranchQuery(aGuid, true, true, aUserCount);
		}


		/// <summary>
		/// Query branch object by GUID from database.
		/// Object includes function list.
		/// </summary>
		/// <param name="aGuid">GUID of branch object.</param>
		/// <param name="aThrowExceptionsIfNotExists">if 'False' then no exception will be thrown</param>
		/// <param name="aUserCount">if 'True' then 'UserCount' property will be set.</param>
		/// <exception cref="CALBEREL.Atlas.User.ATUserException">Branch not found.</exception>
		internal ATBranch BranchQuery(ATGuid aGuid, bool aIncludeFunctions, bool aThrowExceptionsIfNotExists, bool aUserCount)
		{
			UserLogServices.LOG_DEBUG("UserManager.BranchQuery", "Begin '{0}'", aGuid);
			lock (MuxBranch)
			{
				try
				{
					var manContainer = GetContainerManager();
					ATBranch gObj = manContainer.ContainerGet(aGuid) as ATBranch;
					if (gObj == null)
					{
						if (aThrowExceptionsIfNotExists)
						{
							var str = ResX.Ids_ExceptionContainerNotFoundGuidObj(aGuid);
							throw new ATContainerExceptionContainerNotFound(str);
						}
						else
						{
							return null;
						}
					}
					//
					if (aUserCount)
					{
						gObj.UserCount = 0;
						ConcurrentDictionary<ATGuid, int> dictCount = GetConfigGroupUserCount();
						List<ATGuid> config_groups = manContainer.ConfigGroupGetGuidsAll(gObj.GuidConfigGroupDefault);
						config_groups.Add(gObj.GuidConfigGroupDefault);
						foreach (ATGuid cg in config_groups)
						{
							if (dictCount.TryGetValue(cg, out var count))
							{
								gObj.UserCount += count;
							}
						}
					}
					//
					if (aIncludeFunctions)
					{
						gObj.Functions = GetWorkstationTemplateFunctions(gObj, "UserManager.BranchQuery");
					}
					//
					UserLogServices.LOG_DEBUG("UserManager.BranchQuery", "End '{0}'. Object '{1}'", aGuid, gObj.Name);
					return gObj;
				}
				catch (Exception e)
				{
					UserLogServices.LOG_DEBUG("UserManager.BranchQuery", "End {0}. Exception: {1}", aGuid, e.Message);
					throw new ATException(ResX.Ids_ExceptionBranchQueryObj, e);
				}
			}
		}

		/// <summary>
		/// Get Branch object from cache. If not exists query from DB
		/// IMPORTANT: IF HAVE YOU ALREADY BranchCache LOCKED SOMEWHERE - FOLLOWING CODE WOULD DEADLOCK IF IT HAD LOCK MuxDBWrite
		/// REPLACE CALLS BY CALLING ItemLight or ItemFull
		/// </summary>
		/// <param name="aGuid">GUID of administrator</param>
		ATBranch GetBranchFromCacheNoLock(ATGuid aGuid)
		{
			UserLogServices.LOG_DEBUG("UserManager.GetBranchFromCacheNoLock", "Begin '{0}'", aGuid);
			try
			{
				//
				var manContainer = GetContainerManager();
				ATBranch gObj = manContainer.ContainerGet(aGuid) as ATBranch;
				if (gObj == null)
				{
					var str = ResX.Ids_ExceptionContainerNotFoundGuidObj(aGuid);
					throw new ATContainerExceptionContainerNotFound(str);
				}
				//
				gObj.Functions = GetWorkstationTemplateFunctions(gObj, "UserManager.GetBranchFromCacheNoLock");
				UserLogServices.LOG_DEBUG("UserManager.GetBranchFromCacheNoLock", "End '{0}'. Object '{1}'", aGuid, gObj.Name);
				return gObj;
			}
			catch (Exception e)
			{
				UserLogServices.LOG_DEBUG("UserManager.GetBranchFromCacheNoLock", "End {0}. Exception: {1}", aGuid, e.Message);
				throw new ATException(ResX.Ids_ExceptionBranchQueryObj, e);
			}
		}


		/// <summary>
		/// Check if container is a branch
		/// </summary>
		/// <param name="aGuid">GUID of container object.</param>
		/// <exception cref="CALBEREL.Atlas.User.ATUserException">Branch not found.</exception>
		public bool BranchIsBranch(ATGuid aGuid)
		{
			UserLogServices.LOG_DEBUG("UserManager.BranchIsBranch", "Begin '{0}'", aGuid);
			try
			{
				//
				var manContainer = GetContainerManager();
				ATBranch gObj = manContainer.ContainerGet(aGuid) as ATBranch;
				if (gObj == null)
					return false;
				//
				UserLogServices.LOG_DEBUG("UserManager.BranchIsBranch", "End '{0}'. '{1}'", aGuid, gObj.Name);
				return true;
			}
			catch (Exception e)
			{
				UserLogServices.LOG_DEBUG("UserManager.BranchIsBranch", "End {0}. Exception: {1}", aGuid, e.Message);
				return false;
			}
		}


		/// <summary>
		/// Returns a list of all branches and config groups in Atlas.
		/// </summary>
		/// <param name="aUserCount">if True -count all user object of a branch</param>
		/// <exception cref="CALBEREL.Atlas.User.ATUserException">Problem with Atlas database.</exception>
		public void QueryAll(out List<ATBranch> aBranches, out List<ATConfigGroup> aConfigGroups, bool aUserCount = false)
		{
			aBranches = new List<ATBranch>();
			aConfigGroups = new List<ATConfigGroup>();

			lock (MuxBranch)
			{
				try
				{
					//
					var manContainer = GetContainerManager();
					aBranches = manContainer.BranchGetAll(false);
					ConcurrentDictionary<ATGuid, int> dictCount = new ConcurrentDictionary<ATGuid, int>();
					if (aUserCount && aBranches.Count > 0)
					{
						dictCount = GetConfigGroupUserCount();
					}
					//
					foreach (ATBranch branch in aBranches)
					{
						try
						{
							branch.UserCount = 0;
							//
							List<ATConfigGroup> cgs = ConfigGroupQueryAll(branch.ObjectGuid, false, false, true);
							//
							if (cgs != null)
							{
								aConfigGroups.AddRange(cgs);
								if (aUserCount)
								{
									foreach (ATConfigGroup cg in cgs)
									{
										int cgCount = 0;
										if (dictCount.TryGetValue(cg.ObjectGuid, out cgCount))
										{
											cg.UserCount = cgCount;
											branch.UserCount += cgCount;
										}
									}
								}
							}
						}
						catch { /* Containers in mandant container only, no containers for import, ... */ }
					}
				}
				catch (Exception e)
				{
					UserLogServices.LOG_DEBUG("UserManager.QueryAll", "End. Exception: {0}", e.Message);
					throw;
				}
			}
		}


		/// <summary>
		/// Returns a list of branches and list of config groups in branch.
		/// CAUTION: For performance reasons user count will NOT be calculated.
		/// </summary>
		public List<Tuple<ATBranch, List<ATConfigGroup>>> BranchGetTree(ATAdministrator a_admin, bool aIncludeWellKnown = true)
		{
			if (a_admin == null) { throw new ArgumentNullException("a_admin"); }

			var ret = new List<Tuple<ATBranch, List<ATConfigGroup>>>();

			try
			{
				var mgrContainer = GetContainerManager();
				var branches = mgrContainer.BranchGetAll(aIncludeWellKnown);
				if (branches.Count == 0)
				{
					return ret;
				}

				List<ATBranch> branchesAdmin;
				if ((a_admin.AdminRole & ATAdminRoleEnum.Root) == ATAdminRoleEnum.Root)
				{
					branchesAdmin = branches;
				}
				else if (a_admin.ListBranches.Count == 0)
				{
					return ret;
				}
				else
				{
					branchesAdmin = new List<ATBranch>();
					foreach (var branchGuid in a_admin.ListBranches)
					{
						var branchObj = branches.FirstOrDefault(b => b.ObjectGuid == branchGuid);
						if (branchObj != null)
							branchesAdmin.Add(branchObj);
					}

					if (branchesAdmin.Count == 0)
					{
						return ret;
					}
				}

				branchesAdmin.Sort((e1, e2) => { return string.Compare(e1.Name, e2.Name, StringComparison.InvariantCulture); });

				HashSet<ATGuid> config_group_needed = new HashSet<ATGuid>(branchesAdmin.Select(e => e.GuidConfigGroupDefault));
				ConcurrentDictionary<ATGuid, List<ATConfigGroup>> items = mgrContainer.ConfigGroupGetAll(config_group_needed);
				foreach (var branch in branchesAdmin)
				{
					List<ATConfigGroup> cg;
					if (!items.TryGetValue(branch.GuidConfigGroupDefault, out cg))
						cg = new List<ATConfigGroup>();

					if (cg.Count > 0)
					{
						cg.Sort((e1, e2) => { return String.Compare(e1.Name, e2.Name, StringComparison.InvariantCulture); });
					}
					ret.Add(new Tuple<ATBranch, List<ATConfigGroup>>(branch, cg));
				}

				return ret;
			}
			catch (Exception e)
			{
				UserLogServices.LOG_DEBUG("UserManager.BranchGetTree", "End. Exception: {0}", e.Message);
				throw new ATException(ResX.Ids_ExceptionBranchQueryObj, e);
			}
		}


		/// <summary>
		/// Returns a List of all branches in Atlas.
		/// </summary>
		/// <param name="aUserCount">Calculate aUserCount ?</param>
		/// <param name="aFunctions">Include Functions ?</param>
		/// <param name="aIncludeWellKnown">incde well known containers ?</param>
		public List<ATBranch> BranchQueryAll(bool aUserCount, bool aFunctions, bool aIncludeWellKnown = true)
		{
			lock (MuxBranch)
			{
				try
				{
					var mgrContainer = GetContainerManager();
					List<ATBranch> branches = mgrContainer.BranchGetAll(aIncludeWellKnown);
					if (aUserCount)
					{
						ConcurrentDictionary<ATGuid, int> dictCount = GetConfigGroupUserCount();
						ConcurrentDictionary<ATGuid, ATBranch> dictBranches = new ConcurrentDictionary<ATGuid, ATBranch>();
						foreach (var branch in branches)
						{
							AddGroupToBranch(branch, ref dictBranches);
						}

						foreach (var kv in dictCount)
						{
							ATGuid cgGuid = kv.Key;
							int cgCount = kv.Value;
							ATBranch branch;
							if (dictBranches.TryGetValue(cgGuid, out branch))
							{
								branch.UserCount += cgCount;
							}
						}
					}

					if (aFunctions)
					{
						foreach (var branchObj in branches)
							branchObj.Functions = GetWorkstationTemplateFunctions(branchObj, "UserManager.BranchQueryAll");
					}

					return branches;

				}
				catch (Exception e)
				{
					UserLogServices.LOG_DEBUG("UserManager.BranchQueryAll", "End {0}, {1}. Exception: {2}", aUserCount, aFunctions, e.Message);
					throw new ATException(ResX.Ids_ExceptionBranchQueryObj, e);
				}
			}
		}


		/// <summary>
		/// Prepare a new branch object and assign the correct GUID.
		/// </summary>
		/// <param name="aName">Used to set branch name.</param>
		/// <param name="aDescription">Used to set branch description.</param>
		public ATBranch BranchGetNew(string aName, string aDescription)
		{
			if (aName == null) throw new ArgumentNullException("aName");
			if (aDescription == null) throw new ArgumentNullException("aDescription");
			UserLogServices.LOG_DEBUG("UserManager.BranchGetNew", "Begin '{0}'", aName);
			lock (MuxBranch)
			{
				try
				{
					//
					var manContainer = GetContainerManager();
					ATBranch gObj = manContainer.BranchGetNew(ATDirectoryServices.OrganisationRootGuid);
					gObj.Name = aName;
					gObj.Description = aDescription;
					gObj.ObjectGuid = ATGuid.EmptyGuid();
					gObj.Functions = ATWorkstationManager.GetBranchFunctions();
					// do not set CollectorInheritanceMode - can't be calculated here (branch not in database)
					// Default value null is not good, because CollectorInherited means collector use of organisation.
					// This why we used "SetTemplateCollectorInheritance" in full branch object creation.
					UserLogServices.LOG_DEBUG("UserManager.BranchGetNew", "End '{0}' {1}",
						aName, gObj.ObjectGuid);
					return gObj;
				}
				catch (Exception e)
				{
					UserLogServices.LOG_DEBUG("UserManager.BranchGetNew", "End. '{0}'. Exception: {1}",
						aName, e.Message);
					throw new ATException(ResX.Ids_ExceptionBranchCreateObj, e);
				}
			}
		}

		/// <summary>
		/// Add a new branch object to the database.
		/// </summary>
		/// <param name="a_branchObj">Branch object that should be added to the database.</param>
		/// <param name="a_params">The valid and filled 'CCreateBranchParams'</param>
		/// <exception cref="CALBEREL.Atlas.User.ATUserException">A branch with the specified GUID already exists.</exception>
		private void CreateBranch_Step1(ATBranch a_branchObj, ref CCreateBranchParams a_params)
		{
			if (a_branchObj == null) { throw new ArgumentNullException(nameof(a_branchObj)); }
			if (a_params == null) { throw new ArgumentNullException(nameof(a_params)); }

			a_params.gBranch = a_params.manContainer.ContainerCreate(ATDirectoryServices.OrganisationRootGuid, a_branchObj);
			if (a_branchObj.ObjectGuid != a_params.gBranch)
			{
				throw new ArgumentOutOfRangeException("a_branchObj.ObjectGuid");
			}

			// special: set explicit organisation because not found in database!
			SetTemplateCollectorInheritance(a_params.gBranch, false, "UserManager.BranchCreate/Duplicate");

			var gObjTempCont2 = a_params.manContainer.ConfigGroupTemplateContainerGetNew(a_params.gBranch, "_Templates", "");
			a_params.gTemplateContainerBranch = a_params.manContainer.ContainerCreate(a_params.gBranch, gObjTempCont2);
			a_branchObj.GuidTemplateContainer = a_params.gTemplateContainerBranch;

			AddTemplatesToBranch(a_branchObj, a_branchObj.Functions, "UserManager.BranchCreate/Duplicate");
		}



	} // UMMain
} // Atlas.User
