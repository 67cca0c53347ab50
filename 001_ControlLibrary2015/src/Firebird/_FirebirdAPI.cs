/*
 * Manages Firebird server users and the single role rdb$saga by sending SQL statements over a
 * caller-supplied FbConnection. Each public method validates its input, builds a command, opens
 * the connection through Functions, runs the statement and closes the connection in a finally
 * block. Results come back as a TaskResult: early exits put a Romanian text in Message, and
 * Success is set to true after the statements have run. CreateOrAlterFirebirdUser calls
 * DeleteFirebirdUser when the user name changes, and ChangeAccess calls CreateFirebirdRole so the
 * role exists before it is granted or revoked. Names that are placed into DROP, GRANT and REVOKE
 * unquoted must first pass IsPlainIdentifier.
 */
using FirebirdSql.Data.FirebirdClient;
using System;

namespace ControlLibrary2015.Firebird
{
    /// <summary>
    /// The attribute makes the compiler emit a warning at every use of this class.
    /// </summary>
    [Obsolete("vreau sa mut toate astea in libraria fbserver")]
    public class _FirebirdAPI
    {
        /// <summary>
        /// Creates the user newUserName or changes its password; when a different non-blank
        /// oldUserName is given, that user is dropped first, so the account is in effect renamed.
        /// </summary>
        public static TaskResult CreateOrAlterFirebirdUser(FbConnection fbConn, string oldUserName, string newUserName, string passWord)
        {
            TaskResult tr = new TaskResult();

            // Trim makes a name of only spaces count as empty. A null newUserName throws here
            // instead of returning a message.
            if (newUserName.Trim().Length == 0)
            {
                tr.Message = "Parametru incorect: username!";
                return tr;
            }

            // Checks the first non-blank character, so "1abc" and "_abc" are both rejected while
            // "abc1" passes.
            if (!Char.IsLetter(newUserName.ToLower().Trim()[0]))
            {
                tr.Message = "Numele utilizatorului nu trebuie sa inceapa cu o cifra!";
                return tr;
            }

            // A password made only of whitespace is rejected, but the password is sent untrimmed.
            if (passWord.Trim() == "")
            {
                tr.Message = "Parola nu poate fi goala!";
                return tr;
            }

            FbCommand fbCmd = fbConn.CreateCommand();

            try
            {
                // nu pot alter username, daca am alta parola la o tabela, fac delete USER + create USER

                // trebuie sa schimb numele si am deja userul cu numele nou ==> stergem userul vechi si il luam pe ala cu numele nou
                // doar daca:
                // 1. trebuie sa schimb numele userului => userul in sine nu exista si exista userul cu numele vechi
                // 2. userul cu numele vechi exista
                // 3. oldUserName != null (nothing, empty ptr actualizare user nou)
                if (oldUserName != null && oldUserName.Trim() != "" && oldUserName != newUserName)
                {
                    // The comparison above is exact and case-sensitive, so going from "ion" to
                    // "ION" counts as a rename and drops "ion". A failed drop returns before
                    // anything is created.
                    tr = DeleteFirebirdUser(fbConn, oldUserName);
                    if (!tr.Success)
                        return tr;
                }

                // The name is upper-cased and put in double quotes, with any inner double quotes
                // doubled; the password goes in single quotes, with any inner single quotes
                // doubled. For example, ab"c with password it's gives CREATE OR ALTER USER "AB""C"
                // SET PASSWORD 'it''s'.
                fbCmd.CommandText = "CREATE OR ALTER USER \"" + newUserName.ToUpperInvariant().Replace("\"", "\"\"") + "\" SET PASSWORD '" + passWord.Replace("'", "''") + "'";

                Functions.OpenConnection(fbConn);

                fbCmd.ExecuteNonQuery();

                Functions.CloseConnection(fbConn);
            }
            catch (Exception ex)
            {
                tr.Message = "Eroare creare user!" + Environment.NewLine + ex.Message;
                return tr;
            }
            finally
            {
                // Runs on every path, including the return from the catch.
                Functions.CloseConnection(fbConn);
            }

            tr.Success = true;
            return tr;
        }

        public static TaskResult DeleteFirebirdUser(FbConnection fbConn, string userName)
        {
            TaskResult tr = new TaskResult();

            // Length is checked without Trim, so " " gets past this test and is then rejected by
            // IsPlainIdentifier.
            if (userName.Length == 0)
            {
                tr.Message = "Parametru incorect: username!";
                return tr;
            }

            // The name is put into DROP USER unquoted, so it is limited to letters, digits, '_'
            // and '$'.
            if (!IsPlainIdentifier(userName))
            {
                tr.Message = "Nume utilizator invalid!";
                return tr;
            }

            FbCommand fbCmd = fbConn.CreateCommand();

            try
            {
                fbCmd.CommandText = "DROP USER " + userName;

                Functions.OpenConnection(fbConn);

                fbCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                tr.Message = "Eroare creare user!" + Environment.NewLine + ex.Message;
                return tr;
            }
            finally
            {
                Functions.CloseConnection(fbConn);
            }

            tr.Success = true;
            return tr;
        }

        /// <summary>
        /// Makes sure the role rdb$saga exists. Unless updateAllGrants is false, it then resets the
        /// role's rights to ALL on every user table and EXECUTE on every procedure.
        /// </summary>
        public static TaskResult CreateFirebirdRole(FbConnection fbConn, bool updateAllGrants = true)
        {
            TaskResult tr = new TaskResult();

            FbCommand fbCmd = fbConn.CreateCommand();
            try
            {
                fbCmd.CommandText = "CREATE ROLE rdb$saga";

                Functions.OpenConnection(fbConn);
                fbCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // An error whose text contains "already exists" (compared without case) is treated
                // as the role being present, so the method goes on. Any other error returns.
                if (!ex.Message.ToLower().Contains("already exists"))
                {
                    tr.Message = "Eroare creare rol!" + Environment.NewLine + ex.Message;
                    return tr;
                }
            }
            finally
            {
                Functions.CloseConnection(fbConn);
            }

            // ChangeAccess passes false here only to make sure the role exists, leaving its grants
            // as they are.
            if (!updateAllGrants)
            {
                tr.Success = true;
                return tr;
            }

            try
            {
                // Everything is revoked first, so afterwards the role holds only what the block
                // below grants.
                fbCmd.CommandText = "revoke all on all from role rdb$saga";
                Functions.OpenConnection(fbConn);
                fbCmd.ExecuteNonQuery();

                // The first loop picks tables: a null rdb$view_blr leaves out views, and a system
                // flag of null or 0 leaves out system tables. It grants ALL on each. The second
                // loop grants EXECUTE on each stored procedure. One variable holds both kinds of
                // name.
                string sqlToExecute = @"EXECUTE BLOCK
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

                fbCmd.CommandText = sqlToExecute;
                Functions.OpenConnection(fbConn);
                fbCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                tr.Message = "Eroare setare drepturi rol!" + Environment.NewLine + ex.Message;
                return tr;
            }
            finally
            {
                Functions.CloseConnection(fbConn);
            }

            tr.Success = true;
            return tr;
        }

        /// <summary>
        /// Grants the role rdb$saga to userName, or revokes it when grantAccess is false.
        /// </summary>
        public static TaskResult ChangeAccess(FbConnection fbConn, string userName, bool grantAccess = true)
        {
            TaskResult tr = new TaskResult();

            if (!IsPlainIdentifier(userName))
            {
                tr.Message = "Nume utilizator invalid!";
                return tr;
            }

            // CreateFirebirdRole closes the connection in its finally block, so the connection is
            // opened again below.
            tr = CreateFirebirdRole(fbConn, updateAllGrants: false);
            if (!tr.Success)
            {
                return tr;
            }

            FbCommand fbCmd = fbConn.CreateCommand();

            try
            {
                if (grantAccess)
                {
                    fbCmd.CommandText = "GRANT rdb$saga TO " + userName;
                }
                else
                {
                    fbCmd.CommandText = "REVOKE rdb$saga FROM " + userName;
                }

                Functions.OpenConnection(fbConn);

                fbCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                tr.Message = "Eroare " + (grantAccess ? "grant" : "revoke") + " access!" + Environment.NewLine + ex.Message;
                return tr;
            }
            finally
            {
                Functions.CloseConnection(fbConn);
            }

            tr.Success = true;
            return tr;
        }

        /// <summary>
        /// Returns true only for a non-empty name made of letters, digits, '_' and '$'.
        /// Char.IsLetterOrDigit also accepts non-ASCII letters, so "Ăna" passes while "a-b" and "a
        /// b" fail.
        /// </summary>
        private static bool IsPlainIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;

            foreach (char c in name)
            {
                if (!Char.IsLetterOrDigit(c) && c != '_' && c != '$')
                    return false;
            }

            return true;
        }
    }
}
