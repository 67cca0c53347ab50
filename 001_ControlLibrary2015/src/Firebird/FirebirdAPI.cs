/*
 * Manages Firebird users and one role named rdb$saga through a connection supplied by the caller.
 * Each public method reports failures by returning a TaskResult with a Message rather than by
 * throwing. CreateOrAlterFirebirdUser validates its input and calls DeleteFirebirdUser when the
 * user is being renamed. ChangeAccess calls CreateFirebirdRole with grant refresh turned off, then
 * grants the role to one user or revokes it. Every method that runs SQL opens the connection
 * through Functions.OpenConnection and calls Functions.CloseConnection in a finally block.
 */
namespace ControlLibrary2015.Firebird {
    using FirebirdSql.Data.FirebirdClient;
    using System;

    [Obsolete("vreau sa mut toate astea in libraria fbserver")]
    public class FirebirdAPI {

        /// <summary>
        /// Daca oldUserName este diferit de newUserName se face drop la oldUserName
        /// </summary>
        public static TaskResult CreateOrAlterFirebirdUser(FbConnection fbConn, string oldUserName, string newUserName, string passWord) {
            // The checks run in order, and the first one that fails returns before Success is set.
            // A null newUserName or passWord throws here, because these checks sit outside the try
            // block.
            var result = new TaskResult();
            if (newUserName.Trim().Length == 0) {
                result.Message = "Parametru incorect: username!";
                return result;
            }
            // The name is lower-cased but not trimmed for this comparison. So " admin" gets past
            // this check, then fails in IsValidUserName because a space is not an allowed
            // character.
            if (newUserName.ToLower() == "admin") {
                result.Message = "Numele utilizatorului nu poate fi admin!";
                return result;
            }
            // The first character after trimming must be a letter. "1user" is rejected, and so is
            // "_user", even though IsValidUserName would accept the underscore.
            if (!char.IsLetter(newUserName.ToLower().Trim()[0])) {
                result.Message = "Numele utilizatorului nu trebuie sa inceapa cu o cifra!";
                return result;
            }
            if (passWord.Trim() == "") {
                result.Message = "Parola nu poate fi goala!";
                return result;
            }
            if (!IsValidUserName(newUserName)) {
                result.Message = "Parametru incorect: username!";
                return result;
            }

            FbCommand FbComm = fbConn.CreateCommand();
            try {
                //DROP JOS ----------------
                if (oldUserName != null && oldUserName.Trim() != "" && oldUserName != newUserName) {
                    // DeleteFirebirdUser closes the connection in its own finally block, which is
                    // why the connection is opened again further down.
                    result = DeleteFirebirdUser(fbConn, oldUserName);
                    if (!result.Success) {
                        return result;
                    }
                }
                //---------------------- END DROP                
                FbComm.CommandText = @"CREATE OR ALTER USER " + newUserName + " SET PASSWORD '" + passWord.Replace("'", "''") + "'";
                Functions.OpenConnection(FbComm.Connection);
                FbComm.ExecuteNonQuery();
                Functions.CloseConnection(FbComm.Connection);
            } catch (Exception e) {
                result.Message = "Eroare creare user!" + Environment.NewLine + e.Message;
                return result;
            } finally {
                Functions.CloseConnection(FbComm.Connection);
            }
            result.Success = true;
            return result;
        }

        public static TaskResult DeleteFirebirdUser(FbConnection fbConn, string userName) {
            TaskResult result = new TaskResult();
            // Unlike CreateOrAlterFirebirdUser, this method does not trim the name. A name of only
            // spaces passes this check and is then rejected by IsValidUserName. A null name throws
            // here.
            if (userName.Length == 0) {
                result.Message = "Parametru incorect: username!";
                return result;
            }
            if (!IsValidUserName(userName)) {
                result.Message = "Parametru incorect: username!";
                return result;
            }
            FbCommand FbComm = fbConn.CreateCommand();
            try {
                FbComm.CommandText = @"DROP USER " + userName;
                Functions.OpenConnection(FbComm.Connection);
                FbComm.ExecuteNonQuery();
            } catch (Exception e) {
                result.Message = "Eroare creare user!" + Environment.NewLine + e.Message;
                return result;
            } finally {
                Functions.CloseConnection(FbComm.Connection);
            }
            result.Success = true;
            return result;
        }

        /// <summary>
        /// Creates rdb$saga, and treats an error whose message contains "already exists" as
        /// success. When updateAllGrants is true, it then rebuilds the role's rights from scratch.
        /// </summary>
        public static TaskResult CreateFirebirdRole(FbConnection fbConn, bool updateAllGrants = true) {
            TaskResult result = new TaskResult();
            FbCommand FbComm = fbConn.CreateCommand();
            try {
                FbComm.CommandText = "CREATE ROLE rdb$saga";
                Functions.OpenConnection(FbComm.Connection);
                FbComm.ExecuteNonQuery();
            } catch (Exception e) {
                // The match is a case-insensitive substring search on the driver's error text.
                if (!(e.Message.ToLower().Contains("already exists"))) {
                    result.Message = "Eroare creare rol!" + Environment.NewLine + e.Message;
                    return result;
                }
            } finally {
                Functions.CloseConnection(FbComm.Connection);
            }
            // ChangeAccess passes false here, so rights already held by an existing role are left
            // as they are.
            if (!updateAllGrants) {
                result.Success = true;
                return result;
            }
            try {
                //DROP JOS ----------------
                FbComm.CommandText = "revoke all on all from role rdb$saga";
                Functions.OpenConnection(FbComm.Connection);
                FbComm.ExecuteNonQuery();
                //---------------------- END DROP

                string sExecString =
                   @"EXECUTE BLOCK
                                AS
                                DECLARE VARIABLE tablename VARCHAR(50);
                                BEGIN
                                    FOR SELECT rdb$relation_name
                                        FROM rdb$relations
                                        WHERE rdb$view_blr IS NULL
                                        AND(rdb$system_flag IS NULL OR rdb$system_flag = 0)
                                        INTO: tablename DO
                                    BEGIN
                                        EXECUTE STATEMENT('grant all ON table ' || :tablename || ' to role rdb$saga');
                                    END
                                
                                    FOR SELECT trim(rdb$procedure_name)
                                        FROM RDB$PROCEDURES
                                        INTO :tablename DO
                                    BEGIN
                                        EXECUTE STATEMENT('grant EXECUTE ON procedure ' || :tablename || ' to role rdb$saga');
                                    END
                                END;";

                // The block grants all rights on each non-system relation that has no view BLR
                // (each table, not each view). It then grants EXECUTE on each procedure, using
                // names trimmed by the query.
                FbComm.CommandText = sExecString;
                Functions.OpenConnection(FbComm.Connection);
                FbComm.ExecuteNonQuery();
            } catch (Exception e) {
                result.Message = "Eroare setare drepturi rol!" + Environment.NewLine + e.Message;
                return result;
            } finally {
                Functions.CloseConnection(FbComm.Connection);
            }

            result.Success = true;
            return result;

        }

        /// <summary>
        /// Creaza roul rdb$saga (daca nu exista deja)
        /// Granteaza roul userlui in grantAccess = true si il revoca in caz contral
        /// </summary>
        public static TaskResult ChangeAccess(FbConnection fbConn, string userName, bool grantAccess = true) {
            TaskResult result = new TaskResult();

            // The role must exist before it can be granted or revoked.
            result = CreateFirebirdRole(fbConn, false);
            if (!result.Success) {
                return result;
            }

            FbCommand FbComm = fbConn.CreateCommand();
            try {
                // This check sits inside the try, so an invalid name becomes a failed TaskResult
                // whose Message carries the exception text.
                if (!IsValidUserName(userName)) {
                    throw new ArgumentException("Parametru incorect: username!");
                }
                if (grantAccess) {
                    FbComm.CommandText = "GRANT rdb$saga TO " + userName;
                } else {
                    FbComm.CommandText = "REVOKE rdb$saga FROM " + userName;
                }
                Functions.OpenConnection(FbComm.Connection);
                FbComm.ExecuteNonQuery();
            } catch (Exception e) {
                result.Message = "Eroare " + (grantAccess ? "grant" : "revoke") + " access!" + Environment.NewLine + e.Message;
                result.Success = false;
                return result;
            } finally {
                Functions.CloseConnection(FbComm.Connection);
            }
            result.Success = true;
            return result;
        }

        /// <summary>
        /// char.IsLetterOrDigit accepts Unicode letters and digits. For example, "sys_user$1"
        /// passes, while "a-b" fails on '-'. A null or empty name returns false.
        /// </summary>
        private static bool IsValidUserName(string userName) {
            if (userName == null || userName.Length == 0) {
                return false;
            }
            foreach (char c in userName) {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$') {
                    return false;
                }
            }
            return true;
        }
    }
}
