/*
 * Wraps the entries of the "AtlasSrv" resource set in static members of one class, so callers
 * never spell resource keys themselves. Each message comes as a pair under one key. The plain
 * member calls ATResourceServices and returns a string at once, using GetString for fixed texts
 * and Format with an argument array for templates. The member whose name ends in "Obj" only passes
 * the same set name, key and arguments to an ATResourceString constructor. No member shares state
 * with another and nothing is cached, so every call or property read repeats its work and members
 * can be used in any order.
 */
namespace CALBEREL.Atlas.User
{
    using CALBEREL.Atlas;
    using CALBEREL.Atlas.Resource;
    
    
    /// <summary>
    /// Helperclass for accessing resources.
    /// </summary>
    internal sealed partial class ResX
    {
        
        #region Message methods ...
        /// <summary>
        /// ids_exceptionUserNotAnnouncedTableNull
        ///  = User with id '{0}' was not announced. {0} attempted to retrieve an empty table for {1}.
        ///  Long: This is a severe programming error.
        ///  
        /// Call to ObjectLoader.GetDataTable() returned an empty table.
        /// </summary>
        public static ATResourceString Ids_ExceptionUserNotAnnouncedTableNullObj(object arg0) {
            // Passes the set name, the key and a one-element array to the ATResourceString
            // constructor; this method calls no ATResourceServices member, so it resolves no text
            // itself. A new array and object are built on every call; an int passed as arg0, for
            // example, is boxed into the array's single slot.
            return new ATResourceString("AtlasSrv", "ids_exceptionUserNotAnnouncedTableNull", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_exceptionUserNotAnnounced
        ///  = User with id '{0}' was not announced. {0} cannot be used.
        ///  Long: For security a user has to be announced using the method Announce(bool,
        ///  string, string). Afterwards the new user is present.
        /// </summary>
        public static string Ids_ExceptionUserNotAnnounced(object arg0) {
            // Calls ATResourceServices.Format on every invocation, so the string returned reflects
            // whatever that service resolves at the moment of the call. arg0 is the only array
            // element, at index 0, which is the position the summary's {0} names; the template
            // names {0} twice, so this one value serves both places.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionUserNotAnnounced", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_exceptionUserNotAnnounced
        ///  = User with id '{0}' was not announced. {0} cannot be used.
        ///  Long: For security a user has to be announced using the method Announce(bool,
        ///  string, string). Afterwards the new user is present.
        /// </summary>
        public static ATResourceString Ids_ExceptionUserNotAnnouncedObj(object arg0) {
            // Uses the same key literal as the string member above; the two literals must stay
            // identical, or the string and object forms of this message would read different
            // resource entries.
            return new ATResourceString("AtlasSrv", "ids_exceptionUserNotAnnounced", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_exceptionUserAnnounceWrongPassword
        ///  = User with id '{0}' could not be announced. Wrong password.
        ///  Long: When announcing a user wrong password leads to use deny.
        /// </summary>
        public static string Ids_ExceptionUserAnnounceWrongPassword(object arg0) {
            // Builds the array from arg0 alone; a null arg0 still yields a one-element array
            // holding null, and how that is rendered is left to ATResourceServices.Format.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionUserAnnounceWrongPassword", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_exceptionUserAnnounceWrongPassword
        ///  = User with id '{0}' could not be announced. Wrong password.
        ///  Long: When announcing a user wrong password leads to use deny.
        /// </summary>
        public static ATResourceString Ids_ExceptionUserAnnounceWrongPasswordObj(object arg0) {
            // The constructor receives arg0 itself inside the array, not text made from it,
            // because no ToString or Format call happens here.
            return new ATResourceString("AtlasSrv", "ids_exceptionUserAnnounceWrongPassword", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATCantGetObjectLoaderException
        ///  = Cannot get object loader of type <{0}>. Check configuration of <{1}>.
        ///  Long: Check the configuration of the object loader.
        /// </summary>
        public static string Ids_ATCantGetObjectLoaderException(object arg0, object arg1) {
            // Both arguments go into the array in parameter order, arg0 then arg1, so they land at
            // index 0 and index 1 for {0} and {1}. Swapping them at a call site swaps the two
            // values in the text, and nothing here can detect that.
            return ATResourceServices.Format("AtlasSrv", "ids_ATCantGetObjectLoaderException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ATCantGetObjectLoaderException
        ///  = Cannot get object loader of type <{0}>. Check configuration of <{1}>.
        ///  Long: Check the configuration of the object loader.
        /// </summary>
        public static ATResourceString Ids_ATCantGetObjectLoaderExceptionObj(object arg0, object arg1) {
            // Object form with the same two-element array; the key literal and the argument order
            // must track the string member above exactly.
            return new ATResourceString("AtlasSrv", "ids_ATCantGetObjectLoaderException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ATDataConfigurationFailureException
        ///  = Cannot get node or attribute '{0}' for the training {1}.
        ///  Long: Check your configuration.
        /// </summary>
        public static string Ids_ATDataConfigurationFailureException(object arg0, object arg1) {
            // The array always has length two. A call with ("Nodes", 3) builds { "Nodes", 3 },
            // with the int boxed: "Nodes" sits at index 0 for {0} and 3 at index 1 for {1}.
            return ATResourceServices.Format("AtlasSrv", "ids_ATDataConfigurationFailureException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ATDataConfigurationFailureException
        ///  = Cannot get node or attribute '{0}' for the training {1}.
        ///  Long: Check your configuration.
        /// </summary>
        public static ATResourceString Ids_ATDataConfigurationFailureExceptionObj(object arg0, object arg1) {
            // Builds an object carrying the same key and the same two-slot array as the string
            // member above, without resolving any text in this method.
            return new ATResourceString("AtlasSrv", "ids_ATDataConfigurationFailureException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ATDataDatabaseConnectionException
        ///  = Cannot connect to the database (ServerName={0}, User={1}, Db={2}, Scope={3}).
        ///  Long: Check the connection to the database and the entry in the configuration
        /// file.
        /// Either there is no database connection or the database name is not correct.
        /// </summary>
        public static string Ids_ATDataDatabaseConnectionException(object arg0, object arg1, object arg2, object arg3) {
            // Four arguments map by position to the template indices: arg0 to ServerName, arg1 to
            // User, arg2 to Db and arg3 to Scope. A call (srv, usr, db, scope) therefore builds a
            // four-element array in exactly that order, and {3} has a value only because the array
            // keeps all four slots.
            return ATResourceServices.Format("AtlasSrv", "ids_ATDataDatabaseConnectionException", new object[] {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        /// ids_ATDataDatabaseConnectionException
        ///  = Cannot connect to the database (ServerName={0}, User={1}, Db={2}, Scope={3}).
        ///  Long: Check the connection to the database and the entry in the configuration
        /// file.
        /// Either there is no database connection or the database name is not correct.
        /// </summary>
        public static ATResourceString Ids_ATDataDatabaseConnectionExceptionObj(object arg0, object arg1, object arg2, object arg3) {
            // Object form of the connection message; it passes the four arguments in the same
            // order as the string member, so both forms show the same value at each position.
            return new ATResourceString("AtlasSrv", "ids_ATDataDatabaseConnectionException", new object[] {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        /// ids_ATDataDatabaseCreationException
        ///  = Cannot create database with name='{0}' (ServerName={1}, User={2}, Scope={3}).
        ///  Long: Check the entry in the configuration file and the security properties of
        /// the database server.
        /// Check the existing of the database and security rights for account/user in the
        /// configuration file.
        /// </summary>
        public static string Ids_ATDataDatabaseCreationException(object arg0, object arg1, object arg2, object arg3) {
            // The order differs from the connection message: index 0 holds the database name and
            // the server name moves to index 1. Values reused from a connection call must
            // therefore be passed as (db, srv, usr, scope), not as (srv, usr, db, scope).
            return ATResourceServices.Format("AtlasSrv", "ids_ATDataDatabaseCreationException", new object[] {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        /// ids_ATDataDatabaseCreationException
        ///  = Cannot create database with name='{0}' (ServerName={1}, User={2}, Scope={3}).
        ///  Long: Check the entry in the configuration file and the security properties of
        /// the database server.
        /// Check the existing of the database and security rights for account/user in the
        /// configuration file.
        /// </summary>
        public static ATResourceString Ids_ATDataDatabaseCreationExceptionObj(object arg0, object arg1, object arg2, object arg3) {
            // Shares the key and the four-argument order of the string member above; if either
            // changes, both members must change together.
            return new ATResourceString("AtlasSrv", "ids_ATDataDatabaseCreationException", new object[] {
                        arg0,
                        arg1,
                        arg2,
                        arg3});
        }
        
        /// <summary>
        /// ids_ATDataDBAccessException
        ///  = Cannot create table for object loader {0}.
        ///  Long: AT cannot create a table for the requested object.
        /// </summary>
        public static string Ids_ATDataDBAccessException(object arg0) {
            // One argument fills {0}; the array is rebuilt on every call, so repeated failures
            // allocate a new array each time.
            return ATResourceServices.Format("AtlasSrv", "ids_ATDataDBAccessException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATDataDBAccessException
        ///  = Cannot create table for object loader {0}.
        ///  Long: AT cannot create a table for the requested object.
        /// </summary>
        public static ATResourceString Ids_ATDataDBAccessExceptionObj(object arg0) {
            // Object form for the same key; the constructor gets the one-element array exactly as
            // the string member would pass it to Format.
            return new ATResourceString("AtlasSrv", "ids_ATDataDBAccessException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATDataTableCreationException
        ///  = Cannot create table {0}.
        ///  Long: Check table description and the database persitence layer.
        /// </summary>
        public static string Ids_ATDataTableCreationException(object arg0) {
            // Formats the one-argument template immediately; whatever object is passed as arg0
            // goes into the array unchanged, and converting it to text is up to Format.
            return ATResourceServices.Format("AtlasSrv", "ids_ATDataTableCreationException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATDataTableCreationException
        ///  = Cannot create table {0}.
        ///  Long: Check table description and the database persitence layer.
        /// </summary>
        public static ATResourceString Ids_ATDataTableCreationExceptionObj(object arg0) {
            // Object form with the same key and array shape as the string member above, without
            // resolving any text in this method.
            return new ATResourceString("AtlasSrv", "ids_ATDataTableCreationException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ObjectTableCreationException
        ///  = Data row could not be created ({0}). {1}
        ///  Long: This is a severe programming error.
        /// </summary>
        public static string Ids_ObjectTableCreationException(object arg0, object arg1) {
            // Two arguments map to {0} and {1}, in that order; the second is placed in the
            // template after the parenthesised first value.
            return ATResourceServices.Format("AtlasSrv", "ids_ObjectTableCreationException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ObjectTableCreationException
        ///  = Data row could not be created ({0}). {1}
        ///  Long: This is a severe programming error.
        /// </summary>
        public static ATResourceString Ids_ObjectTableCreationExceptionObj(object arg0, object arg1) {
            // Passes the same two-slot array to ATResourceString; no text is built in this method.
            return new ATResourceString("AtlasSrv", "ids_ObjectTableCreationException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ATDataTypeNotSupportedException
        ///  = The type {0} of column {1} is not supported.
        ///  Long: Check the data source (database) or the internal data types.
        /// </summary>
        public static string Ids_ATDataTypeNotSupportedException(object arg0, object arg1) {
            // arg0 fills {0} and arg1 fills {1}. With (typeof(Guid), "Id") the array becomes {
            // typeof(Guid), "Id" }, so the type name comes first and the column name second.
            return ATResourceServices.Format("AtlasSrv", "ids_ATDataTypeNotSupportedException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ATDataTypeNotSupportedException
        ///  = The type {0} of column {1} is not supported.
        ///  Long: Check the data source (database) or the internal data types.
        /// </summary>
        public static ATResourceString Ids_ATDataTypeNotSupportedExceptionObj(object arg0, object arg1) {
            // Object form of the unsupported-type message; the argument order must match the
            // string member, or the two forms would name the type and the column the other way
            // round.
            return new ATResourceString("AtlasSrv", "ids_ATDataTypeNotSupportedException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryDBAccessException
        ///  = Directory data base was not accessible, transaction failed ({0}).
        ///  Long: Check time out properties of the database.
        ///  See application event log for SQL error message.
        /// </summary>
        public static string Ids_Ex_ATDirectoryDBAccessException(object arg0) {
            // The key literal here carries the "ids_ex_" prefix, unlike the keys of the data
            // messages above; member names and key literals differ in case and prefix, so a key
            // can't be derived from its member name and must be copied as written.
            return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryDBAccessException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryDBAccessException
        ///  = Directory data base was not accessible, transaction failed ({0}).
        ///  Long: Check time out properties of the database.
        ///  See application event log for SQL error message.
        /// </summary>
        public static ATResourceString Ids_Ex_ATDirectoryDBAccessExceptionObj(object arg0) {
            // Same prefixed key and single argument as the string member above.
            return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryDBAccessException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryDuplicateObjectException
        ///  = Create of '{0}' failed, object exists already.
        ///  Long: Check arguments or rename request.
        /// Try another name or let the system choose the name by using
        /// static AtDirectory.CreateString(...)
        /// </summary>
        public static string Ids_Ex_ATDirectoryDuplicateObjectException(object arg0) {
            // One argument fills {0}; an empty string is still passed as an element, so the text
            // then shows an empty pair of quotes around it.
            return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryDuplicateObjectException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryDuplicateObjectException
        ///  = Create of '{0}' failed, object exists already.
        ///  Long: Check arguments or rename request.
        /// Try another name or let the system choose the name by using
        /// static AtDirectory.CreateString(...)
        /// </summary>
        public static ATResourceString Ids_Ex_ATDirectoryDuplicateObjectExceptionObj(object arg0) {
            // Object form; the constructor receives the same one-element array that Format
            // receives in the string member.
            return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryDuplicateObjectException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryNotUniqueException
        ///  = object of type <{0}> not found for selector <{1}>.
        ///  Long: Check your arguments.
        ///  
        ///  The exception occurs when searching the person (User) of a role result by interested
        /// Team id
        ///  &gt; Check your arguments
        /// </summary>
        public static string Ids_Ex_ATDirectoryNotUniqueException(object arg0, object arg1) {
            // Two arguments go in order: arg0 for {0} and arg1 for {1}. The summary's template
            // puts {0} and {1} inside angle brackets, so those brackets surround the values as
            // Format places them.
            return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryNotUniqueException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryNotUniqueException
        ///  = object of type <{0}> not found for selector <{1}>.
        ///  Long: Check your arguments.
        ///  
        ///  The exception occurs when searching the person (User) of a role result by interested
        /// Team id
        ///  &gt; Check your arguments
        /// </summary>
        public static ATResourceString Ids_Ex_ATDirectoryNotUniqueExceptionObj(object arg0, object arg1) {
            // Keeps the two-element order of the string member so that both forms place the type
            // and the selector in the same positions.
            return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryNotUniqueException", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryUnknownObjectException
        ///  = Object '{0}' not found.
        ///  Long: Check your arguments.
        /// </summary>
        public static string Ids_Ex_ATDirectoryUnknownObjectException(object arg0) {
            // A single argument fills {0}; the array is built on each call and not kept by this
            // class.
            return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryUnknownObjectException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryUnknownObjectException
        ///  = Object '{0}' not found.
        ///  Long: Check your arguments.
        /// </summary>
        public static ATResourceString Ids_Ex_ATDirectoryUnknownObjectExceptionObj(object arg0) {
            // Object form for the same key, with the argument handed over unchanged.
            return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryUnknownObjectException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryUnknownParentException
        ///  = Parent '{0}' not found in directory.
        ///  Long: Check your arguments.
        /// </summary>
        public static string Ids_Ex_ATDirectoryUnknownParentException(object arg0) {
            // Formats at call time with one argument at index 0.
            return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryUnknownParentException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryUnknownParentException
        ///  = Parent '{0}' not found in directory.
        ///  Long: Check your arguments.
        /// </summary>
        public static ATResourceString Ids_Ex_ATDirectoryUnknownParentExceptionObj(object arg0) {
            // Passes set name, key and a one-element array; this member and the one above differ
            // only in return type.
            return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryUnknownParentException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATClassFactoryNotSetLoaderException
        ///  = Class factory was not set. Configuration file lacks an entry.
        ///  Long: Check the configuration file of your application.
        /// Data loader is mandatory in every AT application. Check the existence of the
        /// loader configuration entry.
        /// </summary>
        public static string Ids_ATClassFactoryNotSetLoaderException {
            // A property getter has no parameters, so this message has no argument array and every
            // read repeats the lookup.
            get {
                // GetString takes only the set name and key, so this text gets no placeholders
                // filled; reading the property twice makes two calls to ATResourceServices.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATClassFactoryNotSetLoaderException");
            }
        }
        
        /// <summary>
        /// ids_ATClassFactoryNotSetLoaderException
        ///  = Class factory was not set. Configuration file lacks an entry.
        ///  Long: Check the configuration file of your application.
        /// Data loader is mandatory in every AT application. Check the existence of the
        /// loader configuration entry.
        /// </summary>
        public static ATResourceString Ids_ATClassFactoryNotSetLoaderExceptionObj {
            // Runs the constructor on every read; callers that hold the result keep their own
            // instance.
            get {
                // Uses the two-argument ATResourceString constructor, the one every parameterless
                // message here uses, as opposed to the three-argument form that takes an array.
                return new ATResourceString("AtlasSrv", "ids_ATClassFactoryNotSetLoaderException");
            }
        }
        
        /// <summary>
        /// ids_ATDirectoryClassMemberAttribute
        ///  = The type that could not be created
        /// </summary>
        public static string Ids_ATDirectoryClassMemberAttribute {
            get {
                // Returns the resolved text for this key on each read; nothing in the class keeps
                // the result between reads.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATDirectoryClassMemberAttribute");
            }
        }
        
        /// <summary>
        /// ids_ATDirectoryClassMemberAttribute
        ///  = The type that could not be created
        /// </summary>
        public static ATResourceString Ids_ATDirectoryClassMemberAttributeObj {
            get {
                // Object form built from the set name and key alone; a new instance is constructed
                // on each read.
                return new ATResourceString("AtlasSrv", "ids_ATDirectoryClassMemberAttribute");
            }
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryTypeNotSupportedException
        ///  = Type {0} not supported.
        ///  Long: Ensure that the type is implemented.
        /// </summary>
        public static string Ids_Ex_ATDirectoryTypeNotSupportedException(object arg0) {
            // One argument fills {0}; passing a Type object puts that Type itself into the array,
            // not its name.
            return ATResourceServices.Format("AtlasSrv", "ids_ex_ATDirectoryTypeNotSupportedException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ex_ATDirectoryTypeNotSupportedException
        ///  = Type {0} not supported.
        ///  Long: Ensure that the type is implemented.
        /// </summary>
        public static ATResourceString Ids_Ex_ATDirectoryTypeNotSupportedExceptionObj(object arg0) {
            // Same key and array shape as the string member above, with no resolution in this
            // method.
            return new ATResourceString("AtlasSrv", "ids_ex_ATDirectoryTypeNotSupportedException", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATMpxHelperNotFoundException
        ///  = No MpxHelper online.
        ///  Long: The application checked if the presence server is being initialized.
        ///  
        ///  AT applications cannot start up until the presence server is running.
        ///  &gt; Ensure that the application starts the presence server component as part
        ///  of its startup. A communication problem between the Presence Server and the
        /// AT Server prevents the application from starting up.
        /// </summary>
        public static string Ids_ATMpxHelperNotFoundException {
            get {
                // A parameterless text resolved through GetString on each read of the property.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATMpxHelperNotFoundException");
            }
        }
        
        /// <summary>
        /// ids_ATMpxHelperNotFoundException
        ///  = No MpxHelper online.
        ///  Long: The application checked if the presence server is being initialized.
        ///  
        ///  AT applications cannot start up until the presence server is running.
        ///  &gt; Ensure that the application starts the presence server component as part
        ///  of its startup. A communication problem between the Presence Server and the
        /// AT Server prevents the application from starting up.
        /// </summary>
        public static ATResourceString Ids_ATMpxHelperNotFoundExceptionObj {
            get {
                // Object form of the same key; constructing it calls no ATResourceServices member.
                return new ATResourceString("AtlasSrv", "ids_ATMpxHelperNotFoundException");
            }
        }
        
        /// <summary>
        /// ids_ATMpxSrvDspSendSinkNotFoundException
        ///  = The instance of the class atMpxDispatcher could not be found.
        /// </summary>
        public static string Ids_ATMpxSrvDspSendSinkNotFoundException {
            get {
                // The documented text of this key matches that of the next key, but the two stay
                // separate entries, so changing one resource leaves the other as it was.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATMpxSrvDspSendSinkNotFoundException");
            }
        }
        
        /// <summary>
        /// ids_ATMpxSrvDspSendSinkNotFoundException
        ///  = The instance of the class atMpxDispatcher could not be found.
        /// </summary>
        public static ATResourceString Ids_ATMpxSrvDspSendSinkNotFoundExceptionObj {
            get {
                // Object form for the send-sink key; it must not be swapped with the object form
                // of the sink key that follows, since the keys differ.
                return new ATResourceString("AtlasSrv", "ids_ATMpxSrvDspSendSinkNotFoundException");
            }
        }
        
        /// <summary>
        /// ids_ATMpxSrvDspSinkNotFoundException
        ///  = The instance of the class atMpxDispatcher could not be found.
        ///  Long: Only at runtime of AT it is possible to create the instance and register
        /// it.
        /// If the instance could not be found there is no Network connection at startup,
        ///  maybe because of a temporary network error. Introduce wait loop.
        /// </summary>
        public static string Ids_ATMpxSrvDspSinkNotFoundException {
            get {
                // Resolves the sink key with GetString; its summary gives the same short text as
                // the send-sink key, so the key literal is the only thing that tells the two apart
                // here.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATMpxSrvDspSinkNotFoundException");
            }
        }
        
        /// <summary>
        /// ids_ATMpxSrvDspSinkNotFoundException
        ///  = The instance of the class atMpxDispatcher could not be found.
        ///  Long: Only at runtime of AT it is possible to create the instance and register
        /// it.
        /// If the instance could not be found there is no Network connection at startup,
        ///  maybe because of a temporary network error. Introduce wait loop.
        /// </summary>
        public static ATResourceString Ids_ATMpxSrvDspSinkNotFoundExceptionObj {
            get {
                // A new ATResourceString for the sink key is created on each read.
                return new ATResourceString("AtlasSrv", "ids_ATMpxSrvDspSinkNotFoundException");
            }
        }
        
        /// <summary>
        /// ids_ATMSSQLDataServices_NoSqlConnection
        ///  = The key for SQL connection object cannot be found.
        /// Long: The requested SQL Connection key was not found
        /// </summary>
        public static string Ids_ATMSSQLDataServices_NoSqlConnection {
            get {
                // The key contains an underscore-separated prefix; it is passed exactly as
                // written, because a key in another form would not match this entry.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATMSSQLDataServices_NoSqlConnection");
            }
        }
        
        /// <summary>
        /// ids_ATMSSQLDataServices_NoSqlConnection
        ///  = The key for SQL connection object cannot be found.
        /// Long: The requested SQL Connection key was not found
        /// </summary>
        public static ATResourceString Ids_ATMSSQLDataServices_NoSqlConnectionObj {
            get {
                // Object form of the SQL connection key, built from set name and key only.
                return new ATResourceString("AtlasSrv", "ids_ATMSSQLDataServices_NoSqlConnection");
            }
        }
        
        /// <summary>
        /// ids_ATMSSQLDataServices_NoVersion
        ///  = The version numer is not supported by AT.
        /// </summary>
        public static string Ids_ATMSSQLDataServices_NoVersion {
            get {
                // No arguments are passed, so this text can't carry a version value; a caller who
                // needs one must add it outside this call.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATMSSQLDataServices_NoVersion");
            }
        }
        
        /// <summary>
        /// ids_ATMSSQLDataServices_NoVersion
        ///  = The version numer is not supported by AT.
        /// </summary>
        public static ATResourceString Ids_ATMSSQLDataServices_NoVersionObj {
            get {
                // Object form of the version key; reading it repeatedly constructs separate
                // instances.
                return new ATResourceString("AtlasSrv", "ids_ATMSSQLDataServices_NoVersion");
            }
        }
        
        /// <summary>
        /// ids_ATMSSQLDataServices_NoServerInfo
        ///  = The key for SQL Server Information object cannot be found.
        /// Long: the requested SQL Server Information key was not found
        /// </summary>
        public static string Ids_ATMSSQLDataServices_NoServerInfo {
            get {
                // Parameterless text for the server information key, resolved on every read.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATMSSQLDataServices_NoServerInfo");
            }
        }
        
        /// <summary>
        /// ids_ATMSSQLDataServices_NoServerInfo
        ///  = The key for SQL Server Information object cannot be found.
        /// Long: the requested SQL Server Information key was not found
        /// </summary>
        public static ATResourceString Ids_ATMSSQLDataServices_NoServerInfoObj {
            get {
                // Object form for the same key as the property above.
                return new ATResourceString("AtlasSrv", "ids_ATMSSQLDataServices_NoServerInfo");
            }
        }
        
        /// <summary>
        /// ids_ATMSSQLDataServices_NoDBInfo
        ///  = The key for Database Information object cannot be found.
        /// Long: the requested Database Information key was not found
        /// </summary>
        public static string Ids_ATMSSQLDataServices_NoDBInfo {
            get {
                // Resolves the database information key; it belongs to the same key family as the
                // two SQL keys above and differs from them only in its last segment.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATMSSQLDataServices_NoDBInfo");
            }
        }
        
        /// <summary>
        /// ids_ATMSSQLDataServices_NoDBInfo
        ///  = The key for Database Information object cannot be found.
        /// Long: the requested Database Information key was not found
        /// </summary>
        public static ATResourceString Ids_ATMSSQLDataServices_NoDBInfoObj {
            get {
                // Object form for the database information key, constructed without arguments.
                return new ATResourceString("AtlasSrv", "ids_ATMSSQLDataServices_NoDBInfo");
            }
        }
        
        /// <summary>
        /// ids_ATSecurityExceptionAuthentication
        ///  = Authentication of id and password failed.
        ///  Long: The announce operation failed in validating the id and/or the password.
        /// </summary>
        public static string Ids_ATSecurityExceptionAuthentication {
            get {
                // Authentication failure text with no placeholders; no id or password value passes
                // through this call, so none of them can reach the resolved text from here.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATSecurityExceptionAuthentication");
            }
        }
        
        /// <summary>
        /// ids_ATSecurityExceptionAuthentication
        ///  = Authentication of id and password failed.
        ///  Long: The announce operation failed in validating the id and/or the password.
        /// </summary>
        public static ATResourceString Ids_ATSecurityExceptionAuthenticationObj {
            get {
                // Object form of the authentication key, made from set name and key only.
                return new ATResourceString("AtlasSrv", "ids_ATSecurityExceptionAuthentication");
            }
        }
        
        /// <summary>
        /// ids_ATLogExceptionWrongAttributeParameters
        ///  = There are parameters supplied for this LogDispatcher instance.
        ///  Long: Check your configuration file and the application configuration. There are
        /// parameters specified in the log handler section, but this log handler type is not
        /// supporting any parameters.
        /// </summary>
        public static string Ids_ATLogExceptionWrongAttributeParameters {
            get {
                // Parameterless log-configuration text resolved through GetString on each read.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATLogExceptionWrongAttributeParameters");
            }
        }
        
        /// <summary>
        /// ids_ATLogExceptionWrongAttributeParameters
        ///  = There are parameters supplied for this LogDispatcher instance.
        ///  Long: Check your configuration file and the application configuration. There are
        /// parameters specified in the log handler section, but this log handler type is not
        /// supporting any parameters.
        /// </summary>
        public static ATResourceString Ids_ATLogExceptionWrongAttributeParametersObj {
            get {
                // Object form of the same key; a separate instance on every read.
                return new ATResourceString("AtlasSrv", "ids_ATLogExceptionWrongAttributeParameters");
            }
        }
        
        /// <summary>
        /// ids_ATLogExceptionEmptyHandlerParameter
        ///  = Handler parameter is empty.
        ///  Long: Parameter in configuration is empty, this is not allowed for the parameter
        /// &apos;{0}&apos;.
        /// </summary>
        public static string Ids_ATLogExceptionEmptyHandlerParameter(object arg0) {
            // One argument goes into the array for {0}; the summary places {0} only in its long
            // text, so the short text holds no placeholder.
            return ATResourceServices.Format("AtlasSrv", "ids_ATLogExceptionEmptyHandlerParameter", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATLogExceptionEmptyHandlerParameter
        ///  = Handler parameter is empty.
        ///  Long: Parameter in configuration is empty, this is not allowed for the parameter
        /// &apos;{0}&apos;.
        /// </summary>
        public static ATResourceString Ids_ATLogExceptionEmptyHandlerParameterObj(object arg0) {
            // Object form with the same single argument as the string member above.
            return new ATResourceString("AtlasSrv", "ids_ATLogExceptionEmptyHandlerParameter", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATLogExceptionWrongDBHandlerParameter
        ///  = Handler parameter is wrong.
        ///  Long: Parameter in configuration is wrong, this is not allowed for the parameter
        /// &apos;{0}&apos;.
        ///  The parameter has to be associated with an configured error message channel tick
        /// in the configuration file.
        /// </summary>
        public static string Ids_ATLogExceptionWrongDBHandlerParameter(object arg0) {
            // One argument at index 0; as with the empty-parameter message above, {0} appears only
            // in the long text of the summary.
            return ATResourceServices.Format("AtlasSrv", "ids_ATLogExceptionWrongDBHandlerParameter", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATLogExceptionWrongDBHandlerParameter
        ///  = Handler parameter is wrong.
        ///  Long: Parameter in configuration is wrong, this is not allowed for the parameter
        /// &apos;{0}&apos;.
        ///  The parameter has to be associated with an configured error message channel tick
        /// in the configuration file.
        /// </summary>
        public static ATResourceString Ids_ATLogExceptionWrongDBHandlerParameterObj(object arg0) {
            // Object form for the wrong-parameter key, with the same one-element array.
            return new ATResourceString("AtlasSrv", "ids_ATLogExceptionWrongDBHandlerParameter", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATLogExceptionWrongFileHandlerParameter
        ///  = File at location {0} does not exist.
        ///  Long: The configuration file file list does not evaluate to an existing
        ///  configuration file.
        /// </summary>
        public static string Ids_ATLogExceptionWrongFileHandlerParameter(object arg0) {
            // arg0 fills {0}; passing a path string puts that string into the array unchanged, and
            // no file system call happens here.
            return ATResourceServices.Format("AtlasSrv", "ids_ATLogExceptionWrongFileHandlerParameter", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATLogExceptionWrongFileHandlerParameter
        ///  = File at location {0} does not exist.
        ///  Long: The configuration file file list does not evaluate to an existing
        ///  configuration file.
        /// </summary>
        public static ATResourceString Ids_ATLogExceptionWrongFileHandlerParameterObj(object arg0) {
            // Object form of the file-handler key, constructed with the same array shape.
            return new ATResourceString("AtlasSrv", "ids_ATLogExceptionWrongFileHandlerParameter", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATLogExceptionMailHandlerParameters
        ///  = Operation not valid with this kind of LogDispatcher.
        ///  Long: There are still mail error message channel descriptions left off.
        /// </summary>
        public static string Ids_ATLogExceptionMailHandlerParameters(object arg0) {
            // Takes one argument and always builds a one-element array for Format, whatever the
            // resolved template contains.
            return ATResourceServices.Format("AtlasSrv", "ids_ATLogExceptionMailHandlerParameters", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATLogExceptionMailHandlerParameters
        ///  = Operation not valid with this kind of LogDispatcher.
        ///  Long: There are still mail error message channel descriptions left off.
        /// </summary>
        public static ATResourceString Ids_ATLogExceptionMailHandlerParametersObj(object arg0) {
            // Object form with the same key and single argument as the string member above.
            return new ATResourceString("AtlasSrv", "ids_ATLogExceptionMailHandlerParameters", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_LogMessageMail
        ///  = ***NOLOC*** Error submission from {0} to: {1}*** because of missing mail
        /// target in dispatcher***
        /// </summary>
        public static string Ids_LogMessageMail(object arg0, object arg1) {
            // Two arguments in order: arg0 fills {0} and arg1 fills {1}, the first appearing after
            // "from" and the second after "to:".
            return ATResourceServices.Format("AtlasSrv", "ids_LogMessageMail", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_LogMessageMail
        ///  = ***NOLOC*** Error submission from {0} to: {1}*** because of missing mail
        /// target in dispatcher***
        /// </summary>
        public static ATResourceString Ids_LogMessageMailObj(object arg0, object arg1) {
            // Object form of the mail log message; both arguments are passed in the same order as
            // in the string member.
            return new ATResourceString("AtlasSrv", "ids_LogMessageMail", new object[] {
                        arg0,
                        arg1});
        }
        
        /// <summary>
        /// ids_ATLogExceptionWinEventHandlerParameters
        ///  = Operation not valid with this kind of LogDispatcher.
        ///  Long: There are still WinEvent error message channel descriptions left off.
        /// </summary>
        public static string Ids_ATLogExceptionWinEventHandlerParameters(object arg0) {
            // One argument, formatted immediately; this member mirrors the mail-handler message
            // above for a different key.
            return ATResourceServices.Format("AtlasSrv", "ids_ATLogExceptionWinEventHandlerParameters", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATLogExceptionWinEventHandlerParameters
        ///  = Operation not valid with this kind of LogDispatcher.
        ///  Long: There are still WinEvent error message channel descriptions left off.
        /// </summary>
        public static ATResourceString Ids_ATLogExceptionWinEventHandlerParametersObj(object arg0) {
            // Object form for the WinEvent key, with one argument.
            return new ATResourceString("AtlasSrv", "ids_ATLogExceptionWinEventHandlerParameters", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_LogMessageWinEvent
        ///  = ***NOLOC*** Error submission from {0} Event Type {2}: {1}*** because of
        /// missing WinEvent target in dispatcher***
        /// </summary>
        public static string Ids_LogMessageWinEvent(object arg0, object arg1, object arg2) {
            // The array order is arg0, arg1, arg2, but the template places {2} before {1}. A call
            // ("Svc", "disk full", "Error") therefore puts "Error" in the text ahead of "disk
            // full", though it is passed last.
            return ATResourceServices.Format("AtlasSrv", "ids_LogMessageWinEvent", new object[] {
                        arg0,
                        arg1,
                        arg2});
        }
        
        /// <summary>
        /// ids_LogMessageWinEvent
        ///  = ***NOLOC*** Error submission from {0} Event Type {2}: {1}*** because of
        /// missing WinEvent target in dispatcher***
        /// </summary>
        public static ATResourceString Ids_LogMessageWinEventObj(object arg0, object arg1, object arg2) {
            // Object form with the same three-element order as the string member above; reordering
            // the parameters here would desynchronise it from that member.
            return new ATResourceString("AtlasSrv", "ids_LogMessageWinEvent", new object[] {
                        arg0,
                        arg1,
                        arg2});
        }
        
        /// <summary>
        /// ids_exceptionContainerExistsGuid
        ///  = Container with guid '{0}' already exists.
        ///  Long: Generate a new container ...
        ///  
        /// This exception in thrown in the function AtUnitMemberContainer.Create(bool, Guid)
        /// </summary>
        public static string Ids_ExceptionContainerExistsGuid(object arg0) {
            // One argument fills {0}; a Guid passed here is boxed into the array, and its text
            // form is left to Format.
            return ATResourceServices.Format("AtlasSrv", "ids_exceptionContainerExistsGuid", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_exceptionContainerExistsGuid
        ///  = Container with guid '{0}' already exists.
        ///  Long: Generate a new container ...
        ///  
        /// This exception in thrown in the function AtUnitMemberContainer.Create(bool, Guid)
        /// </summary>
        public static ATResourceString Ids_ExceptionContainerExistsGuidObj(object arg0) {
            // Object form for the existing-container key, with the Guid or other value handed over
            // as is.
            return new ATResourceString("AtlasSrv", "ids_exceptionContainerExistsGuid", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerEnumerate
        ///  = Enumerate members of container
        /// </summary>
        public static string Ids_RightDisplNameContainerEnumerate {
            get {
                // Display name of the enumerate right; it is paired with the description key of
                // the same verb below, and the two are resolved separately.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameContainerEnumerate");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerEnumerate
        ///  = Enumerate members of container
        /// </summary>
        public static ATResourceString Ids_RightDisplNameContainerEnumerateObj {
            get {
                // Object form of the enumerate display name; a new instance on each read.
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameContainerEnumerate");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerEnumerate
        ///  = Allows display of container members, or of other directory content.
        /// </summary>
        public static string Ids_RightDescrContainerEnumerate {
            get {
                // Description of the enumerate right, a separate key from its display name, so
                // each can be changed without touching the other.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrContainerEnumerate");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerEnumerate
        ///  = Allows display of container members, or of other directory content.
        /// </summary>
        public static ATResourceString Ids_RightDescrContainerEnumerateObj {
            get {
                // Object form of the enumerate description.
                return new ATResourceString("AtlasSrv", "ids_rightDescrContainerEnumerate");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerRead
        ///  = Read container
        /// </summary>
        public static string Ids_RightDisplNameContainerRead {
            get {
                // Display name of the read right, resolved on each read of the property.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameContainerRead");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerRead
        ///  = Read container
        /// </summary>
        public static ATResourceString Ids_RightDisplNameContainerReadObj {
            get {
                // Object form for the read display name, made from set name and key only.
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameContainerRead");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerRead
        ///  = Read the properties of the container.
        ///  This does not include the read access permission on mambers.
        /// </summary>
        public static string Ids_RightDescrContainerRead {
            get {
                // Description of the read right; each right has one display-name key and one
                // description key, and the member names keep the verbs matched.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrContainerRead");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerRead
        ///  = Read the properties of the container.
        ///  This does not include the read access permission on mambers.
        /// </summary>
        public static ATResourceString Ids_RightDescrContainerReadObj {
            get {
                // Object form of the read description.
                return new ATResourceString("AtlasSrv", "ids_rightDescrContainerRead");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerWrite
        ///  = Write container
        /// </summary>
        public static string Ids_RightDisplNameContainerWrite {
            get {
                // Display name of the write right, resolved through GetString without arguments.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameContainerWrite");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerWrite
        ///  = Write container
        /// </summary>
        public static ATResourceString Ids_RightDisplNameContainerWriteObj {
            get {
                // Object form of the write display name.
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameContainerWrite");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerWrite
        ///  = Change the properties of the container.
        ///  This does not include the write access permission on mambers.
        /// </summary>
        public static string Ids_RightDescrContainerWrite {
            get {
                // Description of the write right; it and the read description follow the same
                // pattern under different keys.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrContainerWrite");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerWrite
        ///  = Change the properties of the container.
        ///  This does not include the write access permission on mambers.
        /// </summary>
        public static ATResourceString Ids_RightDescrContainerWriteObj {
            get {
                // Object form of the write description.
                return new ATResourceString("AtlasSrv", "ids_rightDescrContainerWrite");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerCreate
        ///  = Create container
        /// </summary>
        public static string Ids_RightDisplNameContainerCreate {
            get {
                // Display name of the create right.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameContainerCreate");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerCreate
        ///  = Create container
        /// </summary>
        public static ATResourceString Ids_RightDisplNameContainerCreateObj {
            get {
                // Object form of the create display name; a new instance on each read.
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameContainerCreate");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerCreate
        ///  = Create a new unit member container
        /// </summary>
        public static string Ids_RightDescrContainerCreate {
            get {
                // Description of the create right, a key separate from its display name.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrContainerCreate");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerCreate
        ///  = Create a new unit member container
        /// </summary>
        public static ATResourceString Ids_RightDescrContainerCreateObj {
            get {
                // Object form of the create description.
                return new ATResourceString("AtlasSrv", "ids_rightDescrContainerCreate");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerDelete
        ///  = Delete container
        /// </summary>
        public static string Ids_RightDisplNameContainerDelete {
            get {
                // Display name of the delete right, the last of the five right verbs handled here.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDisplNameContainerDelete");
            }
        }
        
        /// <summary>
        /// ids_rightDisplNameContainerDelete
        ///  = Delete container
        /// </summary>
        public static ATResourceString Ids_RightDisplNameContainerDeleteObj {
            get {
                // Object form of the delete display name.
                return new ATResourceString("AtlasSrv", "ids_rightDisplNameContainerDelete");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerDelete
        ///  = Deletes the container. Members are always deleted.
        /// </summary>
        public static string Ids_RightDescrContainerDelete {
            get {
                // Description of the delete right, resolved on each read.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrContainerDelete");
            }
        }
        
        /// <summary>
        /// ids_rightDescrContainerDelete
        ///  = Deletes the container. Members are always deleted.
        /// </summary>
        public static ATResourceString Ids_RightDescrContainerDeleteObj {
            get {
                // Object form of the delete description.
                return new ATResourceString("AtlasSrv", "ids_rightDescrContainerDelete");
            }
        }
        
        /// <summary>
        /// ids_nameBuiltinContainer
        ///  = BuiltIn
        /// </summary>
        public static string Ids_NameBuiltinContainer {
            get {
                // Name of the builtin container, under a key separate from its display name; the
                // two documented values differ in letter case, so the name and the display name
                // cannot be swapped for each other.
                return ATResourceServices.GetString("AtlasSrv", "ids_nameBuiltinContainer");
            }
        }
        
        /// <summary>
        /// ids_nameBuiltinContainer
        ///  = BuiltIn
        /// </summary>
        public static ATResourceString Ids_NameBuiltinContainerObj {
            get {
                // Object form of the builtin container name.
                return new ATResourceString("AtlasSrv", "ids_nameBuiltinContainer");
            }
        }
        
        /// <summary>
        /// ids_displNameBuiltinContainer
        ///  = Builtin
        /// </summary>
        public static string Ids_DisplNameBuiltinContainer {
            get {
                // Display name of the builtin container, read from its own key rather than derived
                // from the name above.
                return ATResourceServices.GetString("AtlasSrv", "ids_displNameBuiltinContainer");
            }
        }
        
        /// <summary>
        /// ids_displNameBuiltinContainer
        ///  = Builtin
        /// </summary>
        public static ATResourceString Ids_DisplNameBuiltinContainerObj {
            get {
                // Object form of the builtin display name.
                return new ATResourceString("AtlasSrv", "ids_displNameBuiltinContainer");
            }
        }
        
        /// <summary>
        /// ids_descriptionBuiltinContainer
        ///  = Default container for system defined users (Administrator) &amp; groups.
        /// </summary>
        public static string Ids_DescriptionBuiltinContainer {
            get {
                // Description of the builtin container, the third key of the name, display name
                // and description set for this container.
                return ATResourceServices.GetString("AtlasSrv", "ids_descriptionBuiltinContainer");
            }
        }
        
        /// <summary>
        /// ids_descriptionBuiltinContainer
        ///  = Default container for system defined users (Administrator) &amp; groups.
        /// </summary>
        public static ATResourceString Ids_DescriptionBuiltinContainerObj {
            get {
                // Object form of the builtin description.
                return new ATResourceString("AtlasSrv", "ids_descriptionBuiltinContainer");
            }
        }
        
        /// <summary>
        /// ids_nameUsersContainer
        ///  = Users
        /// </summary>
        public static string Ids_NameUsersContainer {
            get {
                // Name of the users container; its documented value equals the display name below,
                // but the keys stay separate, so the two can differ once either resource changes.
                return ATResourceServices.GetString("AtlasSrv", "ids_nameUsersContainer");
            }
        }
        
        /// <summary>
        /// ids_nameUsersContainer
        ///  = Users
        /// </summary>
        public static ATResourceString Ids_NameUsersContainerObj {
            get {
                // Object form of the users container name.
                return new ATResourceString("AtlasSrv", "ids_nameUsersContainer");
            }
        }
        
        /// <summary>
        /// ids_displNameUsersContainer
        ///  = Users
        /// </summary>
        public static string Ids_DisplNameUsersContainer {
            get {
                // Display name of the users container, resolved independently of the name key.
                return ATResourceServices.GetString("AtlasSrv", "ids_displNameUsersContainer");
            }
        }
        
        /// <summary>
        /// ids_displNameUsersContainer
        ///  = Users
        /// </summary>
        public static ATResourceString Ids_DisplNameUsersContainerObj {
            get {
                // Object form of the users display name.
                return new ATResourceString("AtlasSrv", "ids_displNameUsersContainer");
            }
        }
        
        /// <summary>
        /// ids_descriptionUsersContainer
        ///  = Default container for users and groups
        /// </summary>
        public static string Ids_DescriptionUsersContainer {
            get {
                // Description of the users container, the counterpart of the builtin description
                // above.
                return ATResourceServices.GetString("AtlasSrv", "ids_descriptionUsersContainer");
            }
        }
        
        /// <summary>
        /// ids_descriptionUsersContainer
        ///  = Default container for users and groups
        /// </summary>
        public static ATResourceString Ids_DescriptionUsersContainerObj {
            get {
                // Object form of the users description.
                return new ATResourceString("AtlasSrv", "ids_descriptionUsersContainer");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNoReadBeforeWrite
        ///  = ATRegistry write failed.
        ///  Long: Before AtRegistry.Write(...) retrieve this object with AtRegistry.Read(...)
        /// </summary>
        public static string Ids_ATRegistryNoReadBeforeWrite {
            get {
                // Registry text with no placeholders, resolved on each read.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATRegistryNoReadBeforeWrite");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNoReadBeforeWrite
        ///  = ATRegistry write failed.
        ///  Long: Before AtRegistry.Write(...) retrieve this object with AtRegistry.Read(...)
        /// </summary>
        public static ATResourceString Ids_ATRegistryNoReadBeforeWriteObj {
            get {
                // Object form of the read-before-write key.
                return new ATResourceString("AtlasSrv", "ids_ATRegistryNoReadBeforeWrite");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNoReadBeforeDelete
        ///  = Delete operation can not be executed.
        ///  Long: Perform Read(parentPath, true, BuildSinkDescription) before call.
        ///  
        /// The object has not been read before.
        /// </summary>
        public static string Ids_ATRegistryNoReadBeforeDelete {
            get {
                // Parameterless text for the read-before-delete key; it shares its pattern with
                // the write key above but is a separate entry.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATRegistryNoReadBeforeDelete");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNoReadBeforeDelete
        ///  = Delete operation can not be executed.
        ///  Long: Perform Read(parentPath, true, BuildSinkDescription) before call.
        ///  
        /// The object has not been read before.
        /// </summary>
        public static ATResourceString Ids_ATRegistryNoReadBeforeDeleteObj {
            get {
                // Object form of the read-before-delete key.
                return new ATResourceString("AtlasSrv", "ids_ATRegistryNoReadBeforeDelete");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNoReadParent
        ///  = Parent does not exist.
        ///  Long: Read parent object before accessing a child.
        /// </summary>
        public static string Ids_ATRegistryNoReadParent {
            get {
                // Registry text about the parent, resolved through GetString with no arguments.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATRegistryNoReadParent");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNoReadParent
        ///  = Parent does not exist.
        ///  Long: Read parent object before accessing a child.
        /// </summary>
        public static ATResourceString Ids_ATRegistryNoReadParentObj {
            get {
                // Object form of the parent key, built on each read.
                return new ATResourceString("AtlasSrv", "ids_ATRegistryNoReadParent");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNameNotInEnum
        ///  = Could not find name in enumeration list.
        ///  Long: Check your configuration.
        /// Use a valid unit type or core type.
        /// </summary>
        public static string Ids_ATRegistryNameNotInEnum {
            get {
                // Parameterless text for the enumeration-lookup key.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATRegistryNameNotInEnum");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNameNotInEnum
        ///  = Could not find name in enumeration list.
        ///  Long: Check your configuration.
        /// Use a valid unit type or core type.
        /// </summary>
        public static ATResourceString Ids_ATRegistryNameNotInEnumObj {
            get {
                // Object form of the enumeration-lookup key.
                return new ATResourceString("AtlasSrv", "ids_ATRegistryNameNotInEnum");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryWrongUnitName
        ///  = Wrong unit name submitted. Check for defined type ({0}) in
        /// AT.UnitMember.Registration.UnitTypes.
        ///  Long: Check your configuration.
        /// Use a valid unit type or core type.
        /// </summary>
        public static string Ids_ATRegistryWrongUnitName(object arg0) {
            // One argument fills {0}, which the template encloses in parentheses; it is boxed into
            // a one-element array on each call.
            return ATResourceServices.Format("AtlasSrv", "ids_ATRegistryWrongUnitName", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATRegistryWrongUnitName
        ///  = Wrong unit name submitted. Check for defined type ({0}) in
        /// AT.UnitMember.Registration.UnitTypes.
        ///  Long: Check your configuration.
        /// Use a valid unit type or core type.
        /// </summary>
        public static ATResourceString Ids_ATRegistryWrongUnitNameObj(object arg0) {
            // Object form of the wrong-unit-name key, with the same single argument.
            return new ATResourceString("AtlasSrv", "ids_ATRegistryWrongUnitName", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATRegistryDepartmentFix
        ///  = Aggregations not supported for the usage of {0} as department.
        ///  Long: Before including this aggregation the department need to be patched into
        /// the member rows. Contact the development team or fix your own programming errors.
        ///  
        ///  Use static AtUnit.CreateMember function when creating unit members and pass a
        /// parent container for the creation of a registration sink.
        /// </summary>
        public static string Ids_ATRegistryDepartmentFix(object arg0) {
            // One argument fills {0} in the short text; the array is built afresh per call.
            return ATResourceServices.Format("AtlasSrv", "ids_ATRegistryDepartmentFix", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATRegistryDepartmentFix
        ///  = Aggregations not supported for the usage of {0} as department.
        ///  Long: Before including this aggregation the department need to be patched into
        /// the member rows. Contact the development team or fix your own programming errors.
        ///  
        ///  Use static AtUnit.CreateMember function when creating unit members and pass a
        /// parent container for the creation of a registration sink.
        /// </summary>
        public static ATResourceString Ids_ATRegistryDepartmentFixObj(object arg0) {
            // Object form of the department key, with arg0 passed unchanged inside the array.
            return new ATResourceString("AtlasSrv", "ids_ATRegistryDepartmentFix", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATRegistryWrongAttributeUnitName
        ///  = Wrong unit name attribute exit.
        ///  Long: The attribute &apos;{0}&apos; was found in the registry for the unit path
        /// &apos;{1}&apos;. The found value does not match any known defined unit type.
        /// </summary>
        public static string Ids_ATRegistryWrongAttributeUnitName(object arg0) {
            // Builds a one-element array containing only arg0 for this key.
            return ATResourceServices.Format("AtlasSrv", "ids_ATRegistryWrongAttributeUnitName", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATRegistryWrongAttributeUnitName
        ///  = Wrong unit name attribute exit.
        ///  Long: The attribute &apos;{0}&apos; was found in the registry for the unit path
        /// &apos;{1}&apos;. The found value does not match any known defined unit type.
        /// </summary>
        public static ATResourceString Ids_ATRegistryWrongAttributeUnitNameObj(object arg0) {
            // Object form with the same one-element array as the string member above.
            return new ATResourceString("AtlasSrv", "ids_ATRegistryWrongAttributeUnitName", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATRegistryNoRegSetAttribute
        ///  = Registration attribute does not exist.
        ///  Long: Registar object could not find a registration attribute in his input
        /// sink/true collection. Check your arguments at {1}.
        /// </summary>
        public static string Ids_ATRegistryNoRegSetAttribute {
            get {
                // Parameterless text for the registration-attribute key, resolved on each read.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATRegistryNoRegSetAttribute");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryNoRegSetAttribute
        ///  = Registration attribute does not exist.
        ///  Long: Registar object could not find a registration attribute in his input
        /// sink/true collection. Check your arguments at {1}.
        /// </summary>
        public static ATResourceString Ids_ATRegistryNoRegSetAttributeObj {
            get {
                // Object form of the registration-attribute key, made from set name and key only.
                return new ATResourceString("AtlasSrv", "ids_ATRegistryNoRegSetAttribute");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryWrongRootPath
        ///  = Path &apos;{0}&apos; does not start at the root &apos;\&apos;.
        ///  Long: Check your arguments when requesting an examination of a registry section.
        /// </summary>
        public static string Ids_ATRegistryWrongRootPath(object arg0) {
            // One argument fills {0}; a path such as "Units\A" passed here is placed into the
            // array unchanged, and the root check it reports on happens elsewhere, not in this
            // member.
            return ATResourceServices.Format("AtlasSrv", "ids_ATRegistryWrongRootPath", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATRegistryWrongRootPath
        ///  = Path &apos;{0}&apos; does not start at the root &apos;\&apos;.
        ///  Long: Check your arguments when requesting an examination of a registry section.
        /// </summary>
        public static ATResourceString Ids_ATRegistryWrongRootPathObj(object arg0) {
            // Object form of the root-path key, with the same path argument.
            return new ATResourceString("AtlasSrv", "ids_ATRegistryWrongRootPath", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// ids_ATRegistryWrongUnitMemberArrayType
        ///  = Wrong data structure for member collection.
        ///  Long: Check the eturn data structure of the unit member collection
        ///  AtRegistry.GetMemberList().
        /// </summary>
        public static string Ids_ATRegistryWrongUnitMemberArrayType {
            get {
                // Parameterless text for the member-array key.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATRegistryWrongUnitMemberArrayType");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryWrongUnitMemberArrayType
        ///  = Wrong data structure for member collection.
        ///  Long: Check the eturn data structure of the unit member collection
        ///  AtRegistry.GetMemberList().
        /// </summary>
        public static ATResourceString Ids_ATRegistryWrongUnitMemberArrayTypeObj {
            get {
                // Object form of the member-array key, a new instance on each read.
                return new ATResourceString("AtlasSrv", "ids_ATRegistryWrongUnitMemberArrayType");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryWrongUnitMemberType
        ///  = Wrong data structure for unit member processing.
        ///  Long: Check your arguments.
        /// </summary>
        public static string Ids_ATRegistryWrongUnitMemberType {
            get {
                // Parameterless text for the member-type key; it differs from the member-array key
                // above only in its last segment.
                return ATResourceServices.GetString("AtlasSrv", "ids_ATRegistryWrongUnitMemberType");
            }
        }
        
        /// <summary>
        /// ids_ATRegistryWrongUnitMemberType
        ///  = Wrong data structure for unit member processing.
        ///  Long: Check your arguments.
        /// </summary>
        public static ATResourceString Ids_ATRegistryWrongUnitMemberTypeObj {
            get {
                // Object form of the member-type key.
                return new ATResourceString("AtlasSrv", "ids_ATRegistryWrongUnitMemberType");
            }
        }
        
        /// <summary>
        /// ids_rightDescrRoleWrite
        ///  = Terminate a role
        ///  In a 360 scenario: do not read information from location, do not work afterwards
        /// location...
        /// </summary>
        public static string Ids_RightDescrRoleWrite {
            get {
                // Description text of a role right, resolved through GetString with no arguments;
                // it has no display-name counterpart among these members.
                return ATResourceServices.GetString("AtlasSrv", "ids_rightDescrRoleWrite");
            }
        }
        
        /// <summary>
        /// ids_rightDescrRoleWrite
        ///  = Terminate a role
        ///  In a 360 scenario: do not read information from location, do not work afterwards
        /// location...
        /// </summary>
        public static ATResourceString Ids_RightDescrRoleWriteObj {
            get {
                // Object form of the role description key, constructed on each read like every
                // other parameterless object form here.
                return new ATResourceString("AtlasSrv", "ids_rightDescrRoleWrite");
            }
        }
        #endregion
    }
}
