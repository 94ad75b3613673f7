/*
 * Supplies localized text for the user-management module through static members, each naming a
 * resource bundle and a key that matches the Ids entry in the comment above it. The license and
 * connection entries read from "AtlasClt", and the log-handler, rights, module and exception
 * entries read from "AtlasSrv". Most keys come in pairs. The string member asks ATResourceServices
 * for text right away, using GetString when the entry takes no arguments and Format when it does.
 * The Obj member instead builds a new ATResourceString from the same bundle, key and arguments.
 * The class holds no state, so every access does a fresh lookup or allocation, and members can be
 * called in any order.
 */
namespace CALBEREL.Atlas.User
{
    //======================================================================
    
    internal sealed partial class ResX
    {
        //==================================================================
        // Products
        //------------------------------------------------------------------
        // Ids="LICENSE-24-UC-B-CHANNELV1-FORMAT" Text="B-Kanalslot v1: %1"
        public static string LICENSE_24_UC_B_CHANNELV1_FORMAT(object arg0)        

        {
            // Passes the bundle name, the key and arg0 to ATResourceServices.Format and returns
            // whatever string it produces. arg0 is forwarded unchanged, including null. Because
            // the parameter is object, a value type such as an int count is boxed on the way in.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-24-UC-B-CHANNELV1-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-24-UC-B-CHANNELV1-FORMAT" Text="B-Kanalslot v1: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_24_UC_B_CHANNELV1_FORMATObj(object arg0)        

        {
            // Builds a fresh ATResourceString from the same three values the string variant above
            // passes to Format. The two members must keep identical bundle and key literals, or
            // the eager form and the object form of this entry would read different resources.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-24-UC-B-CHANNELV1-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-26-UC-FAX-FORMAT" Text="Faxslot: %1"
        public static string LICENSE_26_UC_FAX_FORMAT(object arg0)        

        {
            // Uses the same one-argument Format path as the other license entries, with one
            // argument for the single %1 slot in the listed text. The key literal decides which
            // entry is read, not the method name, so renaming the method changes nothing at lookup
            // while editing the string does.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-26-UC-FAX-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-26-UC-FAX-FORMAT" Text="Faxslot: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_26_UC_FAX_FORMATObj(object arg0)        

        {
            // Each call allocates a separate ATResourceString, so two calls with equal arguments
            // give two distinct objects. Whether those compare equal is up to ATResourceString,
            // not to anything here.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-26-UC-FAX-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-27-UC-VOICEMAIL-FORMAT" Text="Voicemail-Slot v1: %1"
        public static string LICENSE_27_UC_VOICEMAIL_FORMAT(object arg0)        

        {
            // A C# identifier cannot contain hyphens, so the method name uses underscores. The
            // lookup uses the hyphenated upper-case literal exactly as it appears in the Ids
            // entry.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-27-UC-VOICEMAIL-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-27-UC-VOICEMAIL-FORMAT" Text="Voicemail-Slot v1: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_27_UC_VOICEMAIL_FORMATObj(object arg0)        

        {
            // Returns the wrapper instead of a string, so the caller gets the bundle, the key and
            // the argument together in one value it can pass along.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-27-UC-VOICEMAIL-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-36-UC-AUTOATTENDANT-FORMAT" Text="Auto-Attendant-Slot: %1"
        public static string LICENSE_36_UC_AUTOATTENDANT_FORMAT(object arg0)        

        {
            // The signature fixes the argument count at one, matching the one %1 slot in the
            // listed auto-attendant text. A caller cannot supply a second value through this
            // member.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-36-UC-AUTOATTENDANT-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-36-UC-AUTOATTENDANT-FORMAT" Text="Auto-Attendant-Slot: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_36_UC_AUTOATTENDANT_FORMATObj(object arg0)        

        {
            // The constructor receives its values in the same order Format gets them in the string
            // variant: bundle, key, then the format argument.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-36-UC-AUTOATTENDANT-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-37-VDIR-ADVANCED-ADDITIONAL-DB-FORMAT" Text="Zusatzdatenbank: %1"
        public static string LICENSE_37_VDIR_ADVANCED_ADDITIONAL_DB_FORMAT(object arg0)        

        {
            // Reads from "AtlasClt" like the other license entries. The bundle literal selects the
            // resource set, not the key prefix, so the VDIR part of the key has no effect on where
            // the text comes from.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-37-VDIR-ADVANCED-ADDITIONAL-DB-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-37-VDIR-ADVANCED-ADDITIONAL-DB-FORMAT" Text="Zusatzdatenbank: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_37_VDIR_ADVANCED_ADDITIONAL_DB_FORMATObj(object arg0)        

        {
            // Mirrors the Format call above. When either member's bundle or key changes, the other
            // has to change with it.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-37-VDIR-ADVANCED-ADDITIONAL-DB-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-42-ANALYTICS-FORMAT" Text="Analytics: %1"
        public static string LICENSE_42_ANALYTICS_FORMAT(object arg0)        

        {
            // The analytics entry forwards its single object argument to Format as received. No
            // conversion or check happens in this class.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-42-ANALYTICS-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-42-ANALYTICS-FORMAT" Text="Analytics: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_42_ANALYTICS_FORMATObj(object arg0)        

        {
            // Object form of the analytics key. Nothing is cached, so a new instance is created on
            // every call.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-42-ANALYTICS-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-44-FOUNDATION-FEATURE-PACK-FORMAT" Text="Foundation Feature Pack: %1"
        public static string LICENSE_44_FOUNDATION_FEATURE_PACK_FORMAT(object arg0)        

        {
            // Resolved eagerly through Format. The class stores no result, so every call asks
            // ATResourceServices again, and a change to the active resources shows up on the next
            // call.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-44-FOUNDATION-FEATURE-PACK-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-44-FOUNDATION-FEATURE-PACK-FORMAT" Text="Foundation Feature Pack: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_44_FOUNDATION_FEATURE_PACK_FORMATObj(object arg0)        

        {
            // Wrapper for the foundation feature pack key. A caller that needs the text as a
            // string right away uses the method above instead.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-44-FOUNDATION-FEATURE-PACK-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-45-APPLINK-FORMAT" Text="Applink: %1"
        public static string LICENSE_45_APPLINK_FORMAT(object arg0)        

        {
            // This applink key has no PLUS part and is looked up separately from the LICENSE-47
            // keys further down, even though their listed texts begin the same way.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-45-APPLINK-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-45-APPLINK-FORMAT" Text="Applink: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_45_APPLINK_FORMATObj(object arg0)        

        {
            // Uses the same bundle and key literals as the applink Format call above, with the
            // argument passed in third position.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-45-APPLINK-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-46-IP-CHANNEL-FORMAT" Text="IPDienstmerkmal v1: %1"
        public static string LICENSE_46_IP_CHANNEL_FORMAT(object arg0)        

        {
            // The number inside the key is a fixed part of the literal and is not computed from
            // anything in this class.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-46-IP-CHANNEL-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-46-IP-CHANNEL-FORMAT" Text="IPDienstmerkmal v1: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_46_IP_CHANNEL_FORMATObj(object arg0)        

        {
            // Wrapper for the IP channel key, built from the same three values as the Format call
            // above it.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-46-IP-CHANNEL-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-47-APPLINK-PLUS-PACK" Text="Applink-Plus Pack: "
        public static string LICENSE_47_APPLINK_PLUS_PACK
        {
            // This entry has no slot to fill, so it is a get-only property backed by GetString
            // instead of a method taking arg0.
            get
            {
                // The listed text ends in a colon and a space with no slot, so a caller that
                // appends a value itself depends on that trailing space. The -FORMAT key below
                // holds the same label with a %1 slot.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasClt",
                    "LICENSE-47-APPLINK-PLUS-PACK"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-47-APPLINK-PLUS-PACK" Text="Applink-Plus Pack: "
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_47_APPLINK_PLUS_PACKObj
        {
            // A property here still creates an object on each read, unlike a static field, which
            // would hand out one shared instance.
            get
            {
                // Only the bundle and key are passed, the two-value constructor form, because this
                // entry has nothing to substitute.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasClt",
                    "LICENSE-47-APPLINK-PLUS-PACK"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-47-APPLINK-PLUS-PACK-FORMAT" Text="Applink-Plus Pack: %1"
        public static string LICENSE_47_APPLINK_PLUS_PACK_FORMAT(object arg0)        

        {
            // This key ends in -FORMAT and is separate from the property above. The two are looked
            // up independently, so editing one text leaves the other as it was.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-47-APPLINK-PLUS-PACK-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-47-APPLINK-PLUS-PACK-FORMAT" Text="Applink-Plus Pack: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_47_APPLINK_PLUS_PACK_FORMATObj(object arg0)        

        {
            // Object form of the -FORMAT key, carrying one argument.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-47-APPLINK-PLUS-PACK-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-9-SERVER-FORMAT" Text="Server: %1"
        public static string LICENSE_9_SERVER_FORMAT(object arg0)        

        {
            // The server entry sits after LICENSE-47 in the file although its number is lower.
            // Member order in the class has no effect on lookup.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "LICENSE-9-SERVER-FORMAT",
                arg0
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="LICENSE-9-SERVER-FORMAT" Text="Server: %1"
        public static CALBEREL.Atlas.Resource.ATResourceString LICENSE_9_SERVER_FORMATObj(object arg0)        

        {
            // Wrapper for the server key, with literals identical to the Format call above.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "LICENSE-9-SERVER-FORMAT",
                arg0
                ); 
        }
        
        //==============================================================================
        // CLIENT
        //------------------------------------------------------------------------------
        // Ids="ids_Connection_NoPing" Text="Ping-Statistiken konnten nicht abgerufen werden."
        public static string Ids_Connection_NoPing
        {
            // The CLIENT section header is only a comment. These connection entries still read
            // from "AtlasClt", the same bundle as the license entries.
            get
            {
                // The literal keeps the lower-case ids_ spelling of the entry, and only the member
                // name is capitalised. Changing the literal's case to match the member name would
                // change the key that is looked up.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasClt",
                    "ids_Connection_NoPing"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_Connection_NoPing" Text="Ping-Statistiken konnten nicht abgerufen werden."
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_NoPingObj
        {
            get
            {
                // Two-value constructor, because the no-ping text has no slot.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasClt",
                    "ids_Connection_NoPing"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_Connection_TimeDifference" Text="Zeitdifferenz vom aktuellen Server\r\ndes Users (%1:%2) auf diesem PC ist %3 Sekunden."
        public static string Ids_Connection_TimeDifference(object arg0, object arg1, object arg2)        

        {
            // The three arguments go to Format as arg0, arg1, arg2, one for each of the %1, %2 and
            // %3 slots in the listed text. Every parameter is object, so the compiler cannot catch
            // values passed in the wrong order at a call site.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasClt",
                "ids_Connection_TimeDifference",
                arg0,
                arg1,
                arg2
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="ids_Connection_TimeDifference" Text="Zeitdifferenz vom aktuellen Server\r\ndes Users (%1:%2) auf diesem PC ist %3 Sekunden."
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_TimeDifferenceObj(object arg0, object arg1, object arg2)        

        {
            // Same three arguments in the same order as the Format call. The listed text contains
            // a \r\n pair, so the message breaks onto a second line wherever it is shown
            // unchanged.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasClt",
                "ids_Connection_TimeDifference",
                arg0,
                arg1,
                arg2
                ); 
        }
        
        //------------------------------------------------------------------
        // Ids="ids_Connection_TooBusy" Text="Server is too busy."
        public static string Ids_Connection_TooBusy
        {
            get
            {
                // GetString with no arguments, because the too-busy text has no slot to fill.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasClt",
                    "ids_Connection_TooBusy"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_Connection_TooBusy" Text="Server is too busy."
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_Connection_TooBusyObj
        {
            get
            {
                // Object form of the too-busy entry, carrying only the bundle and the key.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasClt",
                    "ids_Connection_TooBusy"
                    );
            }
        }
        
        //==============================================================================
        // SERVER
        //------------------------------------------------------------------------------
        // Ids="ids_LogEventHandlerDatabase" Text="{0}: {1}"
        public static string Ids_LogEventHandlerDatabase
        {
            // Getter for the first entry in the SERVER section, which switches every lookup that
            // follows to the "AtlasSrv" bundle.
            get
            {
                // Moving an entry between the CLIENT and SERVER sections means changing this
                // bundle literal as well as its position. The listed text has {0} and {1} markers,
                // but no arguments are passed here, so anything that fills them has to act on the
                // returned value.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_LogEventHandlerDatabase"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_LogEventHandlerDatabase" Text="{0}: {1}"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogEventHandlerDatabaseObj
        {
            get
            {
                // The wrapper also carries no values for {0} and {1}, since only the bundle and
                // the key go into the constructor.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_LogEventHandlerDatabase"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_LogEventHandlerMail" Text="{0}: {1}"
        public static string Ids_LogEventHandlerMail
        {
            get
            {
                // Same "{0}: {1}" shape as the database handler entry but under its own key, so
                // each text can be localized on its own.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_LogEventHandlerMail"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_LogEventHandlerMail" Text="{0}: {1}"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogEventHandlerMailObj
        {
            get
            {
                // Object form of the mail handler key, without arguments.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_LogEventHandlerMail"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_LogEventHandlerWinEvent" Text="{0}: {1}"
        public static string Ids_LogEventHandlerWinEvent
        {
            get
            {
                // WinEvent handler text read with GetString. Like the other handler entries, its
                // markers are left for whoever uses the result.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_LogEventHandlerWinEvent"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_LogEventHandlerWinEvent" Text="{0}: {1}"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogEventHandlerWinEventObj
        {
            get
            {
                // Object form of the WinEvent key, with bundle and key only.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_LogEventHandlerWinEvent"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_LogEventHandlerUserdef" Text="{0}: {1}"
        public static string Ids_LogEventHandlerUserdef
        {
            get
            {
                // Userdef handler entry, read as a whole string with no substitution at this
                // point.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_LogEventHandlerUserdef"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_LogEventHandlerUserdef" Text="{0}: {1}"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogEventHandlerUserdefObj
        {
            get
            {
                // Wrapper for the Userdef key. A new instance is produced on every read.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_LogEventHandlerUserdef"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_LogEventHandlerFile" Text="{0}: {1}"
        public static string Ids_LogEventHandlerFile
        {
            get
            {
                // File handler entry, the last of the five handler keys sharing the "{0}: {1}"
                // text.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_LogEventHandlerFile"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_LogEventHandlerFile" Text="{0}: {1}"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_LogEventHandlerFileObj
        {
            get
            {
                // Object form of the file handler key.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_LogEventHandlerFile"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameSetAcl" Text="ACL setzen"
        public static string Ids_RightDisplNameSetAcl
        {
            get
            {
                // Display name of a right. Its description is read under the separate key
                // ids_rightDescrSetAcl further down, and the two are never combined in this class.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameSetAcl"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameSetAcl" Text="ACL setzen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameSetAclObj
        {
            get
            {
                // Wrapper for the SetAcl display name. It uses the "AtlasSrv" bundle like every
                // other member after the SERVER header.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameSetAcl"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameSetOwner" Text="Besitzer setzen"
        public static string Ids_RightDisplNameSetOwner
        {
            get
            {
                // Display name for the owner-setting right, paired by key with
                // ids_rightDescrSetOwner below.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameSetOwner"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameSetOwner" Text="Besitzer setzen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameSetOwnerObj
        {
            get
            {
                // Object form of the SetOwner display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameSetOwner"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_ModuleDisplayName" Text="User Verwaltung"
        public static string Ids_ModuleDisplayName
        {
            get
            {
                // Module display name, read fresh from "AtlasSrv" on every get.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_ModuleDisplayName"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_ModuleDisplayName" Text="User Verwaltung"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ModuleDisplayNameObj
        {
            get
            {
                // Wrapper for the module display name. Anything that needs the name as a string
                // uses the property above instead.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_ModuleDisplayName"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_ModuleDescription" Text="Stellt Grundfunktionen für ATLAS User zur Verfügung"
        public static string Ids_ModuleDescription
        {
            get
            {
                // Module description text. It takes no argument, so GetString is used.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_ModuleDescription"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_ModuleDescription" Text="Stellt Grundfunktionen für ATLAS User zur Verfügung"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ModuleDescriptionObj
        {
            get
            {
                // Object form of the module description key.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_ModuleDescription"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrSetAcl" Text="Darf es den AccessControlList-Sicherheitsdescriptor für bestimmte User- und Group-Objekte setzen?"
        public static string Ids_RightDescrSetAcl
        {
            get
            {
                // Description counterpart of ids_rightDisplNameSetAcl. Keeping the two keys' names
                // in step is what ties a right's name to its description.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrSetAcl"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrSetAcl" Text="Darf es den AccessControlList-Sicherheitsdescriptor für bestimmte User- und Group-Objekte setzen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrSetAclObj
        {
            get
            {
                // Wrapper for the SetAcl description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrSetAcl"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrSetOwner" Text="Darf es den Besitzerverweis für bestimmte User- und Group-Objekte setzen?"
        public static string Ids_RightDescrSetOwner
        {
            get
            {
                // Description counterpart of the SetOwner display name.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrSetOwner"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrSetOwner" Text="Darf es den Besitzerverweis für bestimmte User- und Group-Objekte setzen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrSetOwnerObj
        {
            get
            {
                // Object form of the SetOwner description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrSetOwner"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameEnumerate" Text="Ermittlung von Benutzern / Gruppen"
        public static string Ids_RightDisplNameEnumerate
        {
            get
            {
                // This general enumerate key is distinct from ids_rightDisplNameUserEnumerate and
                // ids_rightDisplNameGroupEnumerate further down. Each of the three is looked up on
                // its own.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameEnumerate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameEnumerate" Text="Ermittlung von Benutzern / Gruppen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameEnumerateObj
        {
            get
            {
                // Wrapper for the general enumerate display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameEnumerate"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDescrEnumerate" Text="Darf es Benutzer-/Gruppenlisten frei einsehen?"
        public static string Ids_RightDescrEnumerate
        {
            get
            {
                // Description counterpart of the general enumerate right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrEnumerate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrEnumerate" Text="Darf es Benutzer-/Gruppenlisten frei einsehen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrEnumerateObj
        {
            get
            {
                // Object form of the general enumerate description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrEnumerate"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserWrite" Text="User schreiben"
        public static string Ids_RightDisplNameUserWrite
        {
            get
            {
                // Display name for the user-write right. Its description is
                // ids_rightDescrUserWrite below.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserWrite"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserWrite" Text="User schreiben"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameUserWriteObj
        {
            get
            {
                // Wrapper for the user-write display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserWrite"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserRead" Text="User lesen"
        public static string Ids_RightDisplNameUserRead
        {
            get
            {
                // Display name for the user-read right, described by ids_rightDescrUserRead below.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserRead"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserRead" Text="User lesen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameUserReadObj
        {
            get
            {
                // Object form of the user-read display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserRead"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserResetPassword" Text="User Passwortrücksetzen"
        public static string Ids_RightDisplNameUserResetPassword
        {
            get
            {
                // Password-reset display name. Its description key is
                // ids_rightDescrUserResetPassword.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserResetPassword"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserResetPassword" Text="User Passwortrücksetzen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameUserResetPasswordObj
        {
            get
            {
                // Wrapper for the password-reset display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserResetPassword"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserWrite" Text="Darf es die User-Objekte schreiben und löschen?"
        public static string Ids_RightDescrUserWrite
        {
            get
            {
                // Description for the user-write right, read with no arguments.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrUserWrite"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserWrite" Text="Darf es die User-Objekte schreiben und löschen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrUserWriteObj
        {
            get
            {
                // Object form of the user-write description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrUserWrite"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameLogDataRead" Text="Logdaten eines Users lesen (ADM/LOG/*)"
        public static string Ids_RightDisplNameLogDataRead
        {
            get
            {
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameLogDataRead"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameLogDataRead" Text="Logdaten eines Users lesen (ADM/LOG/*)"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameLogDataReadObj
        {
            get
            {
                // Wrapper for the log-read display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameLogDataRead"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameLogDataChange" Text="Logdaten ändern (ADM/LOG/*)"
        public static string Ids_RightDisplNameLogDataChange
        {
            get
            {
                // Display name for changing log data, described by ids_rightDescrLogDataChange
                // below.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameLogDataChange"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameLogDataChange" Text="Logdaten ändern (ADM/LOG/*)"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameLogDataChangeObj
        {
            get
            {
                // Object form of the log-change display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameLogDataChange"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameLogDataEnumerate" Text="Logdaten-Pfade ermitteln (ADM/LOG/*)"
        public static string Ids_RightDisplNameLogDataEnumerate
        {
            get
            {
                // Display name for enumerating log data paths.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameLogDataEnumerate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameLogDataEnumerate" Text="Logdaten-Pfade ermitteln (ADM/LOG/*)"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameLogDataEnumerateObj
        {
            get
            {
                // Wrapper for the log-enumerate display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameLogDataEnumerate"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrLogDataRead" Text="Darf es die Logdaten eines Users lesen? ADM/LOG/*"
        public static string Ids_RightDescrLogDataRead
        {
            get
            {
                // Description for the log-read right, counterpart of
                // ids_rightDisplNameLogDataRead.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrLogDataRead"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrLogDataRead" Text="Darf es die Logdaten eines Users lesen? ADM/LOG/*"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrLogDataReadObj
        {
            get
            {
                // Object form of the log-read description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrLogDataRead"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrLogDataChange" Text="Darf es Logdaten ändern?ADM/LOG/*"
        public static string Ids_RightDescrLogDataChange
        {
            get
            {
                // Description for the log-change right. Its listed text is returned exactly as the
                // resource holds it.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrLogDataChange"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrLogDataChange" Text="Darf es Logdaten ändern?ADM/LOG/*"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrLogDataChangeObj
        {
            get
            {
                // Wrapper for the log-change description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrLogDataChange"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrLogDataEnumerate" Text="Darf es Logdaten-Pfade ermitteln?ADM/LOG/*"
        public static string Ids_RightDescrLogDataEnumerate
        {
            get
            {
                // Description for the log-enumerate right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrLogDataEnumerate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrLogDataEnumerate" Text="Darf es Logdaten-Pfade ermitteln?ADM/LOG/*"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrLogDataEnumerateObj
        {
            get
            {
                // Object form of the log-enumerate description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrLogDataEnumerate"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserRead" Text="Darf es die User-Objekte lesen?"
        public static string Ids_RightDescrUserRead
        {
            get
            {
                // Description for the user-read right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrUserRead"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserRead" Text="Darf es die User-Objekte lesen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrUserReadObj
        {
            get
            {
                // Wrapper for the user-read description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrUserRead"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserResetPassword" Text="Darf es User-Passswörter zurücksetzen?"
        public static string Ids_RightDescrUserResetPassword
        {
            get
            {
                // Description for the password-reset right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrUserResetPassword"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserResetPassword" Text="Darf es User-Passswörter zurücksetzen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrUserResetPasswordObj
        {
            get
            {
                // Object form of the password-reset description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrUserResetPassword"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserEnumerate" Text="Darf es das Enumerieren der lokalen User-Objekte durchführen?"
        public static string Ids_RightDescrUserEnumerate
        {
            get
            {
                // Description for enumerating user objects. It is a separate key from the general
                // ids_rightDescrEnumerate entry above.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrUserEnumerate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserEnumerate" Text="Darf es das Enumerieren der lokalen User-Objekte durchführen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrUserEnumerateObj
        {
            get
            {
                // Wrapper for the user-enumerate description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrUserEnumerate"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserEnumerate" Text="User ermitteln"
        public static string Ids_RightDisplNameUserEnumerate
        {
            get
            {
                // Display name for enumerating users, next to the general and group enumerate
                // keys.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserEnumerate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserEnumerate" Text="User ermitteln"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameUserEnumerateObj
        {
            get
            {
                // Object form of the user-enumerate display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserEnumerate"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionUserExistsAccount" Text="Der Benutzer '%1' existiert bereits"
        public static string Ids_ExceptionUserExistsAccount(object arg0)
        {
            // Exception texts that take a value are methods using Format rather than properties.
            // Here arg0 fills the %1 slot, which the listed text wraps in single quotes.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionUserExistsAccount",
                arg0
                );
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionUserExistsAccount" Text="Der Benutzer '%1' existiert bereits"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUserExistsAccountObj(object arg0)
        {
            // Wrapper for the user-exists message, keeping arg0 with the bundle and key.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasSrv",
                "ids_exceptionUserExistsAccount",
                arg0
                );
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionUserExistsWindowsSid" Text="Der Windows-Benutzer '%1' existiert bereits"
        public static string Ids_ExceptionUserExistsWindowsSid(object arg0)
        {
            // Same one-argument pattern as the account variant, under a separate key, so an
            // existing Windows user and an existing account name get distinct messages.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionUserExistsWindowsSid",
                arg0
                );
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionUserExistsWindowsSid" Text="Der Windows-Benutzer '%1' existiert bereits"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUserExistsWindowsSidObj(object arg0)
        {
            // Object form of the Windows-user-exists message.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasSrv",
                "ids_exceptionUserExistsWindowsSid",
                arg0
                );
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionUserExistsGuid" Text="Der Benutzer mit der ID '%1' existiert bereits"
        public static string Ids_ExceptionUserExistsGuid(object arg0)
        {
            // Variant keyed by ID instead of name. Whatever value identifies the user is passed as
            // arg0 as received.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionUserExistsGuid",
                arg0
                );
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionUserExistsGuid" Text="Der Benutzer mit der ID '%1' existiert bereits"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUserExistsGuidObj(object arg0)
        {
            // Wrapper for the ID-based user-exists message.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasSrv",
                "ids_exceptionUserExistsGuid",
                arg0
                );
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionGroupExistsName" Text="Die Gruppe '%1' existiert bereits"
        public static string Ids_ExceptionGroupExistsName(object arg0)
        {
            // Group counterpart of the user-exists messages, with the group name as its only
            // argument.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionGroupExistsName",
                arg0
                );
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionGroupExistsName" Text="Die Gruppe '%1' existiert bereits"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionGroupExistsNameObj(object arg0)
        {
            // Object form of the group-name-exists message.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasSrv",
                "ids_exceptionGroupExistsName",
                arg0
                );
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionGroupExistsGuid" Text="Die Gruppe mit der ID '%1' existiert bereits"
        public static string Ids_ExceptionGroupExistsGuid(object arg0)
        {
            // ID-based group-exists message, with one argument.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionGroupExistsGuid",
                arg0
                );
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionGroupExistsGuid" Text="Die Gruppe mit der ID '%1' existiert bereits"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionGroupExistsGuidObj(object arg0)
        {
            // Wrapper for the ID-based group-exists message.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasSrv",
                "ids_exceptionGroupExistsGuid",
                arg0
                );
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupEnumerate" Text="Darf es das Enumerieren der lokalen Group-Objekte durchführen?"
        public static string Ids_RightDescrGroupEnumerate
        {
            get
            {
                // Description for enumerating group objects. It parallels
                // ids_rightDescrUserEnumerate under its own key.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrGroupEnumerate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupEnumerate" Text="Darf es das Enumerieren der lokalen Group-Objekte durchführen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrGroupEnumerateObj
        {
            get
            {
                // Object form of the group-enumerate description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrGroupEnumerate"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupRead" Text="Darf es die Group-Objekte lesen?"
        public static string Ids_RightDescrGroupRead
        {
            get
            {
                // Description for the group-read right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrGroupRead"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupRead" Text="Darf es die Group-Objekte lesen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrGroupReadObj
        {
            get
            {
                // Wrapper for the group-read description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrGroupRead"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupWrite" Text="Darf es die Group-Objekte schreiben und löschen?"
        public static string Ids_RightDescrGroupWrite
        {
            get
            {
                // Description for the group-write right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrGroupWrite"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupWrite" Text="Darf es die Group-Objekte schreiben und löschen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrGroupWriteObj
        {
            get
            {
                // Object form of the group-write description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrGroupWrite"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupEnumerate" Text="Gruppen ermitteln"
        public static string Ids_RightDisplNameGroupEnumerate
        {
            get
            {
                // Display name for enumerating groups.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupEnumerate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupEnumerate" Text="Gruppen ermitteln"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameGroupEnumerateObj
        {
            get
            {
                // Wrapper for the group-enumerate display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupEnumerate"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupRead" Text="Gruppe lesen"
        public static string Ids_RightDisplNameGroupRead
        {
            get
            {
                // Display name for the group-read right, described by ids_rightDescrGroupRead
                // above.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupRead"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupRead" Text="Gruppe lesen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameGroupReadObj
        {
            get
            {
                // Object form of the group-read display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupRead"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupWrite" Text="Gruppe schreiben"
        public static string Ids_RightDisplNameGroupWrite
        {
            get
            {
                // Display name for the group-write right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupWrite"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupWrite" Text="Gruppe schreiben"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameGroupWriteObj
        {
            get
            {
                // Wrapper for the group-write display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupWrite"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserCreate" Text="Benutzer anlegen"
        public static string Ids_RightDisplNameUserCreate
        {
            get
            {
                // Display name for creating users. Its description is ids_rightDescrUserCreate
                // below.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserCreate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserCreate" Text="Benutzer anlegen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameUserCreateObj
        {
            get
            {
                // Object form of the user-create display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserCreate"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserMove" Text="Benutzer verschieben"
        public static string Ids_RightDisplNameUserMove
        {
            get
            {
                // Display name for moving users.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserMove"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserMove" Text="Benutzer verschieben"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameUserMoveObj
        {
            get
            {
                // Wrapper for the user-move display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserMove"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserDelete" Text="Benutzer löschen"
        public static string Ids_RightDisplNameUserDelete
        {
            get
            {
                // Display name for deleting users, a separate key from the user-write right even
                // though that right's description also mentions deleting.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserDelete"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameUserDelete" Text="Benutzer löschen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameUserDeleteObj
        {
            get
            {
                // Object form of the user-delete display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameUserDelete"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserCreate" Text="Darf es Benutzer anlegen?"
        public static string Ids_RightDescrUserCreate
        {
            get
            {
                // Description for the user-create right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrUserCreate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserCreate" Text="Darf es Benutzer anlegen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrUserCreateObj
        {
            get
            {
                // Wrapper for the user-create description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrUserCreate"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserMove" Text="Darf es Benutzer verschieben?"
        public static string Ids_RightDescrUserMove
        {
            get
            {
                // Description for the user-move right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrUserMove"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserMove" Text="Darf es Benutzer verschieben?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrUserMoveObj
        {
            get
            {
                // Object form of the user-move description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrUserMove"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserDelete" Text="Darf es Benutzer löschen?"
        public static string Ids_RightDescrUserDelete
        {
            get
            {
                // Description for the user-delete right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrUserDelete"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrUserDelete" Text="Darf es Benutzer löschen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrUserDeleteObj
        {
            get
            {
                // Wrapper for the user-delete description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrUserDelete"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupDelete" Text="Gruppe löschen"
        public static string Ids_RightDisplNameGroupDelete
        {
            get
            {
                // Display name for deleting groups, described by ids_rightDescrGroupDelete below.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupDelete"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupDelete" Text="Gruppe löschen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameGroupDeleteObj
        {
            get
            {
                // Object form of the group-delete display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupDelete"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupCreate" Text="Gruppe anlegen"
        public static string Ids_RightDisplNameGroupCreate
        {
            get
            {
                // Display name for creating groups.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupCreate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDisplNameGroupCreate" Text="Gruppe anlegen"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDisplNameGroupCreateObj
        {
            get
            {
                // Wrapper for the group-create display name.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDisplNameGroupCreate"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupCreate" Text="Darf es Groups anlegen?"
        public static string Ids_RightDescrGroupCreate
        {
            get
            {
                // Description for the group-create right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrGroupCreate"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupCreate" Text="Darf es Groups anlegen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrGroupCreateObj
        {
            get
            {
                // Object form of the group-create description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrGroupCreate"
                    );
            }
        }
        
        //------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupDelete" Text="Darf es Groups löschen?"
        public static string Ids_RightDescrGroupDelete
        {
            get
            {
                // Description for the group-delete right.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_rightDescrGroupDelete"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_rightDescrGroupDelete" Text="Darf es Groups löschen?"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_RightDescrGroupDeleteObj
        {
            get
            {
                // Wrapper for the group-delete description.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_rightDescrGroupDelete"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionUserNotFoundGuid" Text="Der Benutzer mit der ID '%1' wurde nicht gefunden"
        public static string Ids_ExceptionUserNotFoundGuid(object arg0)
        {
            // Not-found message keyed by ID, with the identifying value as arg0.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionUserNotFoundGuid",
                arg0
                );
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionUserNotFoundGuid" Text="Der Benutzer mit der ID '%1' wurde nicht gefunden"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUserNotFoundGuidObj(object arg0)
        {
            // Object form of the ID-based not-found message.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasSrv",
                "ids_exceptionUserNotFoundGuid",
                arg0
                );
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionUserNotFound" Text="Der Benutzer '%1' wurde nicht gefunden"
        public static string Ids_ExceptionUserNotFound(object arg0)
        {
            // Not-found message by name. It is a separate key from the ID form above, so a caller
            // picks one according to what it looked up.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionUserNotFound",
                arg0
                );
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionUserNotFound" Text="Der Benutzer '%1' wurde nicht gefunden"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUserNotFoundObj(object arg0)
        {
            // Wrapper for the name-based not-found message.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasSrv",
                "ids_exceptionUserNotFound",
                arg0
                );
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionUserLockedAccount" Text="Das Benutzerkonto '%1' wurde für %2 Minuten gesperrt, da es "+"wiederholt unter falschem Passwort angemeldet wurde. Nach Ablauf der Sperrzeit kann das "+"Konto wieder genutzt werden."
        public static string Ids_ExceptionUserLockedAccount(object arg0, object arg1)
        {
            // Two arguments go to Format in the order arg0, arg1, matching by count the %1 and %2
            // slots of the listed text. Neither is checked here, so a minutes value passed first
            // and the account name second would not be caught.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionUserLockedAccount",
                arg0,
                arg1
                );
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionUserLockedAccount" Text="Das Benutzerkonto '%1' wurde für %2 Minuten gesperrt, da es "+"wiederholt unter falschem Passwort angemeldet wurde. Nach Ablauf der Sperrzeit kann das "+"Konto wieder genutzt werden."
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionUserLockedAccountObj(object arg0, object arg1)
        {
            // Object form of the lockout message, carrying both arguments in the same order as the
            // Format call.
            return new CALBEREL.Atlas.Resource.ATResourceString(
                "AtlasSrv",
                "ids_exceptionUserLockedAccount",
                arg0,
                arg1
                );
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionInternInvalidAnnounce" Text="Der interne Command (Announce-Telegramm) war ungültig"
        public static string Ids_ExceptionInternInvalidAnnounce
        {
            get
            {
                // No-argument exception text read with GetString, like the rights entries rather
                // than the other exception messages.
                return CALBEREL.Atlas.Resource.ATResourceServices.GetString(
                    "AtlasSrv",
                    "ids_exceptionInternInvalidAnnounce"
                    );
            }
        }
        
        //-------------------------------------------------------------------------------------
        // Ids="ids_exceptionInternInvalidAnnounce" Text="Der interne Command (Announce-Telegramm) war ungültig"
        public static CALBEREL.Atlas.Resource.ATResourceString Ids_ExceptionInternInvalidAnnounceObj
        {
            get
            {
                // Wrapper for the invalid-announce message, built from bundle and key only.
                return new CALBEREL.Atlas.Resource.ATResourceString(
                    "AtlasSrv",
                    "ids_exceptionInternInvalidAnnounce"
                    );
            }
        }
        
        //------------------------------------------------------------------
        // Ids="ids_exceptionUserNotAnnouncedTableNull" Text="Der Benutzer '%1' ist nicht mehr vorhanden"
        public static string Ids_ExceptionUserNotAnnouncedTableNull(object arg0)
        {
            // The key literal mentions a null table, while the listed text only says the user no
            // longer exists. Format receives arg0 for the %1 slot and returns the resulting
            // string.
            return CALBEREL.Atlas.Resource.ATResourceServices.Format(
                "AtlasSrv",
                "ids_exceptionUserNotAnnouncedTableNull",
                arg0
                );
        }
    }
}
