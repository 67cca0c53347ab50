/*
 * Reads a Firebird database's schema from its RDB$ system tables and returns each kind of object
 * (tables, fields, functions, stored procedures, indexes, triggers, generators) as a DataTable.
 * Each public method creates its own connection from the connection string, opens it, runs one
 * query into a DataTable, and closes it again. Three SQL fragments turn raw field type codes into
 * type names, declarations and sizes, and are spliced into the field, function and procedure
 * queries. The function and procedure methods then group the flat rows per routine and pass each
 * parameter name through GetQuotedFieldNames.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using ControlLibrary2015.Extensions.Database;
using System.Linq;

namespace ControlLibrary2015.Firebird
{
    /// <summary>
    /// Firebird Schema Metadata table Views
    /// </summary>
    public static class FirebirdSchema 
    {        
        /// <summary>
        /// SQL fragment giving a short type name as FIELD_TYPE_HUMAN. It starts with a comma, so it
        /// must follow another select column, and it uses the aliases f (RDB$FIELDS) and t
        /// (RDB$TYPES), which the enclosing query must define. When precision is above zero, type
        /// and sub-type are joined as text and matched. For example, type 16 with sub-type 1 gives
        /// 161, which maps to NUMERIC. Otherwise the RDB$TYPES name is mapped, and any name not
        /// listed is returned trimmed.
        /// </summary>
        internal static string FieldTypeHumanQuery
        {
            get
            {
                return
                        @",CASE
                            WHEN f.RDB$FIELD_PRECISION > 0 THEN
                                CASE f.RDB$FIELD_TYPE||f.RDB$FIELD_SUB_TYPE
                                    WHEN 70 THEN 'SMALLINT'
                                    WHEN 71 THEN 'NUMERIC'     
                                    WHEN 72 THEN NULL
                                    WHEN 80 THEN 'INTEGER'
                                    WHEN 81 THEN 'NUMERIC'     
                                    WHEN 82 THEN 'DECIMAL'
                                    WHEN 160 THEN 'BIGINT'
                                    WHEN 161 THEN 'NUMERIC'
                                    WHEN 162 THEN 'DECIMAL'
                                END
                            WHEN t.RDB$TYPE_NAME = 'LONG' THEN 'INTEGER'
                            WHEN t.RDB$TYPE_NAME = 'SHORT' THEN 'SMALLINT'
                            WHEN t.RDB$TYPE_NAME = 'INT64' THEN 'NUMERIC'
                            WHEN t.RDB$TYPE_NAME = 'DOUBLE' THEN 'DOUBLE PRECISION'
                            WHEN t.RDB$TYPE_NAME = 'VARYING' THEN 'VARCHAR'
                            WHEN t.RDB$TYPE_NAME = 'TEXT' THEN 'CHAR'
                            WHEN t.RDB$TYPE_NAME = 'BLOB' THEN 'BLOB SUB_TYPE'
                            ELSE TRIM(t.RDB$TYPE_NAME)
                            END AS FIELD_TYPE_HUMAN";
            }
        }

        /// <summary>
        /// SQL fragment giving a declaration text as FIELD_SCHEMA plus the trimmed FIELD_CHARSET.
        /// It uses the aliases f and ch (RDB$CHARACTER_SETS). For example, type 8, sub-type 1,
        /// precision 9 and scale -2 gives 'NUMERIC(9,2)', since ABS removes the sign from the
        /// scale. CHAR and VARCHAR lengths are bytes divided by bytes per character, truncated: 40
        /// bytes at 4 bytes per character gives VARCHAR(10). With no matching character-set row the
        /// division is NULL, and so is the whole text.
        /// </summary>
        internal static string FieldSchemaQuery
        {
            get
            {
                return
                    @", CASE f.RDB$FIELD_TYPE
                            WHEN 7 THEN
                                CASE f.RDB$FIELD_SUB_TYPE
                                    WHEN 0 THEN 'SMALLINT'
                                    WHEN 1 THEN 'NUMERIC(' || f.RDB$FIELD_PRECISION || ',' || ABS(f.RDB$FIELD_SCALE) || ')'
                                    WHEN 2 THEN NULL
                                END
                            WHEN 8 THEN
                                CASE f.RDB$FIELD_SUB_TYPE
                                    WHEN 0 THEN 'INTEGER'
                                    WHEN 1 THEN 'NUMERIC(' || f.RDB$FIELD_PRECISION || ',' || ABS(f.RDB$FIELD_SCALE) || ')'
                                    WHEN 2 THEN 'DECIMAL(' || f.RDB$FIELD_PRECISION || ',' || ABS(f.RDB$FIELD_SCALE) || ')'
                                END
                            WHEN 9 THEN NULL
                            WHEN 10 THEN 'FLOAT'
                            WHEN 12 THEN 'DATE'
                            WHEN 13 THEN 'TIME'
                            WHEN 14 THEN 'CHAR(' || (TRUNC(f.RDB$FIELD_LENGTH / CH.RDB$BYTES_PER_CHARACTER)) || ')'
                            WHEN 16 THEN
                                CASE f.RDB$FIELD_SUB_TYPE
                                    WHEN 0 THEN 'BIGINT'
                                    WHEN 1 THEN 'NUMERIC(' || f.RDB$FIELD_PRECISION || ',' || ABS(f.RDB$FIELD_SCALE) || ')'
                                    WHEN 2 THEN 'DECIMAL(' || f.RDB$FIELD_PRECISION || ',' || ABS(f.RDB$FIELD_SCALE) || ')'
                                END
                            WHEN 23 THEN 'BOOLEAN'
                            WHEN 27 THEN 'DOUBLE PRECISION'
                            WHEN 35 THEN 'TIMESTAMP'
                            WHEN 37 THEN 'VARCHAR(' || (TRUNC(f.RDB$FIELD_LENGTH / CH.RDB$BYTES_PER_CHARACTER)) || ')'
                            WHEN 40 THEN(TRUNC(f.RDB$FIELD_LENGTH / CH.RDB$BYTES_PER_CHARACTER))
                            WHEN 45 THEN 'NULL'
                            WHEN 261 THEN 'BLOB SUB_TYPE ' || f.RDB$FIELD_SUB_TYPE
                            ELSE 0
                            END AS FIELD_SCHEMA, trim(ch.RDB$CHARACTER_SET_NAME) as FIELD_CHARSET";
            }
        }

        /// <summary>
        /// SQL fragment giving FIELD_SIZE: the precision for NUMERIC and DECIMAL sub-types, the
        /// character count (bytes divided by bytes per character) for types 14, 37 and 40, and 0
        /// for everything else, including codes not listed. It uses the aliases f and ch, like
        /// FieldSchemaQuery.
        /// </summary>
        internal static string FieldSizeQuery
        {
            get
            {
                return 
                    @", CASE f.RDB$FIELD_TYPE
                            WHEN 7 THEN
                                CASE f.RDB$FIELD_SUB_TYPE
                                    WHEN 0 THEN 0
                                    WHEN 1 THEN f.RDB$FIELD_PRECISION
                                    WHEN 2 THEN 0
                                END
                            WHEN 8 THEN
                                CASE f.RDB$FIELD_SUB_TYPE
                                    WHEN 0 THEN 0
                                    WHEN 1 THEN f.RDB$FIELD_PRECISION
                                    WHEN 2 THEN f.RDB$FIELD_PRECISION
                                END
                            WHEN 9 THEN 0
                            WHEN 10 THEN 0
                            WHEN 12 THEN 0
                            WHEN 13 THEN 0
                            WHEN 14 THEN(TRUNC(f.RDB$FIELD_LENGTH / CH.RDB$BYTES_PER_CHARACTER))
                            WHEN 16 THEN
                                CASE f.RDB$FIELD_SUB_TYPE
                                WHEN 0 THEN 0
                                WHEN 1 THEN f.RDB$FIELD_PRECISION
                                WHEN 2 THEN f.RDB$FIELD_PRECISION
                                END
                            WHEN 27 THEN 0
                            WHEN 35 THEN 0
                            WHEN 37 THEN(TRUNC(f.RDB$FIELD_LENGTH / CH.RDB$BYTES_PER_CHARACTER))
                            WHEN 40 THEN(TRUNC(f.RDB$FIELD_LENGTH / CH.RDB$BYTES_PER_CHARACTER))
                            WHEN 45 THEN 0
                            WHEN 261 THEN 0
                        ELSE 0
                        END AS FIELD_SIZE";
            }
        }

        /// <summary>
        /// Get all User tables and Global temp tables
        /// </summary>
        /// <param name="fbConnString"></param>
        /// <returns></returns>
        public static async Task<DataTable> GetTableNames(string fbConnString)
        {
            DataTable dtTableNames = new DataTable();
            // The connection is built here from the string, so its state is still Closed when it
            // is captured below and the close branch always runs.
            FbConnection fbConn = new FbConnection(fbConnString);
            FbCommand fbCommand = fbConn.CreateCommand();

            // Returns trimmed relation names plus the raw relation type. It keeps only non-system
            // relations of types 0, 4 and 5 that have no view source and no external file.
            fbCommand.CommandText = @"SELECT 
                                    TRIM(rdb$relation_name) AS table_name
                                    , rdb$relation_type AS table_type
                                    FROM  rdb$relations
                                    WHERE rdb$system_flag=0
                                    AND (rdb$relation_type=0 or rdb$relation_type=4 or rdb$relation_type=5)
                                    AND rdb$view_source IS NULL
                                    AND rdb$external_file IS NULL";

            // Captures the state before opening, so that only a connection this method opened is
            // closed again. The same pattern appears in every query method below.
            var initialConnState = fbConn.State;
            await fbConn.OpenConnectionAsync();
            // Load reads the whole result before the connection is closed, so the returned table
            // does not need the connection afterwards.
            dtTableNames.Load(await fbCommand.ExecuteReaderAsync());
            if (initialConnState != ConnectionState.Open)
            {
                fbConn.Close();
            }

            return dtTableNames;
        }

        /// <summary>
        /// Get all fields of User Tables and Global Temp Tables
        /// </summary>
        /// <param name="fbConnString">Firebird Connection String</param>
        /// <returns></returns>
        public static async Task<DataTable> GetAllFields(string fbConnString)
        {
            DataTable dtFields = new DataTable();
            FbConnection fbConn = new FbConnection(fbConnString);

            FbCommand fbCommand = fbConn.CreateCommand();

            // Builds one row per table column. IS_NULLABLE inverts the null flag, so a flag of 1
            // gives 0, and 0 or NULL gives 1. The three shared fragments are inserted between
            // fixed text, which is why the joins below use the aliases f, t and ch. Rows are
            // ordered only by field position, not by table, so the columns of different tables are
            // interleaved.
            fbCommand.CommandText = @"SELECT 
                                    TRIM(rf.RDB$RELATION_NAME) as TABLE_NAME
                                    , TRIM(rf.RDB$FIELD_NAME) AS FIELD_NAME
                                    , TRIM(f.rdb$field_type) as FIELD_TYPE
                                    , coalesce(TRIM(f.rdb$field_sub_type), 0) as FIELD_SUB_TYPE
                                    , CASE rf.RDB$NULL_FLAG
                                        WHEN 1 THEN 0
                                        ELSE 1
                                      END AS IS_NULLABLE" +
                                    FieldTypeHumanQuery +
                                    FieldSchemaQuery +
                                    FieldSizeQuery +
                                    @", ABS(f.RDB$FIELD_SCALE) AS FIELD_SCALE
                                    , TRIM(REPLACE(REPLACE(REPLACE(CAST(rf.RDB$DEFAULT_SOURCE as VarChar(255)), 'default', ''), 'DEFAULT', ''),'Default','')) AS DEFAULT_VALUE
                                    FROM RDB$RELATIONS r
                                        JOIN RDB$RELATION_FIELDS rf ON R.RDB$RELATION_NAME = rf.RDB$RELATION_NAME
                                        JOIN RDB$FIELDS f ON f.RDB$FIELD_NAME = rf.RDB$FIELD_SOURCE
                                        JOIN RDB$TYPES t ON f.RDB$FIELD_TYPE = t.RDB$TYPE AND t.RDB$FIELD_NAME = 'RDB$FIELD_TYPE'
                                        LEFT OUTER JOIN RDB$CHARACTER_SETS ch ON ch.RDB$CHARACTER_SET_ID = f.RDB$CHARACTER_SET_ID
                                    WHERE r.RDB$SYSTEM_FLAG = 0
                                    AND (rdb$relation_type=0 or rdb$relation_type=4 or rdb$relation_type=5)
                                    AND r.RDB$VIEW_SOURCE IS NULL
                                    ORDER BY rdb$field_position";
    

            var initialConnState = fbConn.State;
            await fbConn.OpenConnectionAsync();
            // Any error from the reader is thrown again to the caller. The close step below is
            // then not reached.
            try
            {
                dtFields.Load(await fbCommand.ExecuteReaderAsync());
            }
            catch (Exception e)
            {
                throw e;
            }
            if (initialConnState != ConnectionState.Open)
            {
                fbConn.CloseConnection();
            }
            return dtFields;
        }

        /// <summary>
        /// Get all fields of user relations (views excluded) where 
        /// field type is VARCHAR
        /// </summary>
        /// <param name="fbConnString">Firebird Connection String</param>
        /// <returns></returns>
        public static async Task<DataTable> GetAllVarcharFields(string fbConnString)
        {
            DataTable dtFields = new DataTable();
            FbConnection fbConn = new FbConnection(fbConnString);

            FbCommand fbCommand = fbConn.CreateCommand();

            // Same joins as GetAllFields, but it returns only table and field names, keeps only
            // types whose RDB$TYPES name is 'VARYING', and has no relation-type filter. Views are
            // still excluded through the view source check.
            fbCommand.CommandText = 
                @"SELECT 
                    TRIM(rf.RDB$RELATION_NAME) as TABLE_NAME
                    , TRIM(rf.RDB$FIELD_NAME) AS FIELD_NAME
                    FROM RDB$RELATIONS r
                        JOIN RDB$RELATION_FIELDS rf ON R.RDB$RELATION_NAME = rf.RDB$RELATION_NAME
                        JOIN RDB$FIELDS f ON f.RDB$FIELD_NAME = rf.RDB$FIELD_SOURCE
                        JOIN RDB$TYPES t ON f.RDB$FIELD_TYPE = t.RDB$TYPE AND t.RDB$FIELD_NAME = 'RDB$FIELD_TYPE'
                    WHERE r.RDB$SYSTEM_FLAG = 0
                    AND t.RDB$TYPE_NAME = 'VARYING'
                    AND r.RDB$VIEW_SOURCE IS NULL
                    ORDER BY rdb$field_position";
            var initialConnState = fbConn.State;
            await fbConn.OpenConnectionAsync();

            // The adapter fills the table through the connection that was opened just above. This
            // method reads synchronously, unlike the other methods, which use ExecuteReaderAsync.
            var da = new FbDataAdapter(fbCommand);
            da.Fill(dtFields);
            if (initialConnState != ConnectionState.Open)
            {
                fbConn.CloseConnection();
            }
            return dtFields;
        }

        /// <summary>
        /// Get all functions
        /// </summary>
        /// <param name="fbConnString"></param>
        /// <returns></returns>
        public static async Task<DataTable> GetAllFunctions(string fbConnString)
        {
            DataTable dtFunctions = new DataTable();
            FbConnection fbConn = new FbConnection(fbConnString);
            FbCommand fbCommand = fbConn.CreateCommand();

            // The CTE produces one row per function argument, carrying its declaration from
            // FieldSchemaQuery. The LEFT joins keep a function even when it has no argument rows,
            // with NULL argument columns. Function names are not trimmed here, so they keep the
            // padding of the system column.
            fbCommand.CommandText = 
                                @"with func_schema as
                                    (SELECT trim(f.rdb$field_name) as field_name
                                    , TRIM(f.rdb$field_type) as FIELD_TYPE
                                    , coalesce(TRIM(f.rdb$field_sub_type),0) as FIELD_SUB_TYPE" +
                                    FieldTypeHumanQuery +
                                    FieldSchemaQuery +
                                    FieldSizeQuery +
                                    @", func.RDB$FUNCTION_NAME as function_name
                                        ,func.RDB$FUNCTION_SOURCE as function_source
                                        ,fa.RDB$ARGUMENT_NAME as argument_name
                                        ,fa.RDB$ARGUMENT_POSITION as argument_position
                                    FROM RDB$FUNCTIONS func
                                    LEFT join RDB$FUNCTION_ARGUMENTS fa on fa.RDB$FUNCTION_NAME=func.RDB$FUNCTION_NAME
                                    LEFT join RDB$FIELDS f on f.RDB$FIELD_NAME=fa.RDB$FIELD_SOURCE
                                    LEFT JOIN RDB$TYPES t ON t.RDB$TYPE = f.RDB$FIELD_TYPE  AND t.RDB$FIELD_NAME = 'RDB$FIELD_TYPE'
                                    LEFT OUTER JOIN RDB$CHARACTER_SETS ch ON ch.RDB$CHARACTER_SET_ID = f.RDB$CHARACTER_SET_ID 
                                    WHERE func.RDB$SYSTEM_FLAG=0
                                    order by func.RDB$FUNCTION_NAME, fa.RDB$ARGUMENT_POSITION)
                                SELECT 
                                func_schema.function_name
                                ,func_schema.function_source
                                ,func_schema.argument_name
                                ,func_schema.argument_position
                                ,func_schema.field_schema
                                FROM func_schema
                                ";
            var initialConnState = fbConn.State;
            await fbConn.OpenConnectionAsync();

            // The flat rows go into a temporary table first; the table returned is rebuilt from
            // them with one row per function.
            DataTable dtTempFunctions = new DataTable();
            dtTempFunctions.Load(await fbCommand.ExecuteReaderAsync());

            if (initialConnState != ConnectionState.Open)
            {
                fbConn.CloseConnection();
            }
            
            // Groups the rows by function name. return_type and function_body come from the first
            // row of each group. The inner query orders arguments by position, so when rows arrive
            // in that order the first row is position 0. Input parameters are all the other
            // positions, each written as 'NAME TYPE' and joined with ', '.
            var groupedResult = dtTempFunctions.AsEnumerable().GroupBy(drFunc => drFunc["function_name"].ToString())
                .Select(func => new
                {
                    function_name = func.Key,
                    return_type = func.ToList()[0]["field_schema"].ToString(),

                    input_parameters = string.Join(", ",
                        (func.Where(a => a["argument_position"].ToString() != "0").Select(a => a["argument_name"].ToString().Trim() + " " + a["field_schema"].ToString()))),
                    function_body = func.ToList()[0]["function_source"].ToString()
                }).ToList();
            
                // Every column except the two flags is untyped, which means string. The same
                // six-column layout is produced whatever the database contains.
                dtFunctions.Columns.Add("function_name");
                dtFunctions.Columns.Add("return_type");
                dtFunctions.Columns.Add("input_parameters");
                dtFunctions.Columns.Add("function_body");
                // unchanged and delete start false for every row; this method does not read them
                // again.
                dtFunctions.Columns.Add("unchanged", typeof(bool));
                dtFunctions.Columns.Add("delete", typeof(bool));


                foreach (var function in groupedResult)
                {
                    dtFunctions.Rows.Add(function.function_name, function.return_type, function.input_parameters, function.function_body, false, false);
                }

                // Marks the freshly added rows as unchanged before the parameter texts are
                // rewritten below.
                dtFunctions.AcceptChanges();

                foreach (DataRow drFunction in dtFunctions.Rows)
                {
                    // Splits on ', ' to get back the 'NAME TYPE' pieces joined above. Empty
                    // entries are dropped, so a function with no inputs produces no pieces and
                    // keeps an empty string.
                    string[] inputParams = (drFunction["input_parameters"] != null ? drFunction["input_parameters"] : "").ToString().Split(new string[] { ", " }
                                                                                                , StringSplitOptions.RemoveEmptyEntries);
                    List<string> inputParamList = new List<string>();
                    foreach (string inParam in inputParams)
                    {
                        // Quotes only the first word of each piece, the parameter name. For
                        // example, 'myArg INTEGER' becomes '"myArg" INTEGER', while 'ARG1
                        // VARCHAR(10)' stays the same. Replace acts on every occurrence of the
                        // name within the piece.
                        inputParamList.Add(inParam.Replace(inParam.Split(' ')[0],
                                                           GetQuotedFieldNames(inParam.Split(' ')[0])));
                    }
                    drFunction["input_parameters"] = string.Join(", ", inputParamList);
                }

                return dtFunctions;
        }

        /// <summary>
        /// Get all Stored Procedures
        /// </summary>
        /// <param name="fbConnString"></param>
        /// <returns></returns>
        public static async Task<DataTable> GetAllStoredProcedures(string fbConnString)
        {
            DataTable dtStoredProcedures = new DataTable();
            FbConnection fbConn = new FbConnection(fbConnString);
            FbCommand fbCommand = fbConn.CreateCommand();

            // Same shape as the function query: one CTE row per procedure parameter, with its
            // declaration. The outer select turns missing parameter values into 0 or an empty
            // string, so procedures without parameters still yield one row. procedure_outputs is
            // not coalesced and may be NULL.
            fbCommand.CommandText =

                        @"with proc_schema as
                                    (SELECT trim(f.rdb$field_name) as field_name
                                    , TRIM(f.rdb$field_type) as FIELD_TYPE
                                    , coalesce(TRIM(f.rdb$field_sub_type),0) as FIELD_SUB_TYPE" +
                                    FieldTypeHumanQuery +
                                    FieldSchemaQuery +
                                    FieldSizeQuery +
                                    @", p.RDB$PROCEDURE_NAME as procedure_name
                                        , p.RDB$PROCEDURE_SOURCE as procedure_source
                                        , p.RDB$PROCEDURE_TYPE as procedure_type
                                        , p.RDB$PROCEDURE_INPUTS as procedure_inputs
                                        , p.RDB$PROCEDURE_OUTPUTS as procedure_outputs
                                        , pp.RDB$PARAMETER_NAME as parameter_name
                                        , pp.RDB$PARAMETER_NUMBER as parameter_number
                                        , pp.RDB$PARAMETER_TYPE as parameter_type
                                        FROM RDB$PROCEDURES p
                                        left join RDB$PROCEDURE_PARAMETERS pp on p.RDB$PROCEDURE_NAME=pp.RDB$PROCEDURE_NAME
                                        left join RDB$FIELDS f on f.RDB$FIELD_NAME=pp.RDB$FIELD_SOURCE
                                        left JOIN RDB$TYPES t ON f.RDB$FIELD_TYPE = t.RDB$TYPE AND t.RDB$FIELD_NAME = 'RDB$FIELD_TYPE'
                                        LEFT OUTER JOIN RDB$CHARACTER_SETS ch ON ch.RDB$CHARACTER_SET_ID = f.RDB$CHARACTER_SET_ID 
                                        WHERE p.RDB$SYSTEM_FLAG=0
                                        order by p.RDB$PROCEDURE_NAME, pp.RDB$PARAMETER_NUMBER)
                                    SELECT 
                                        ps.procedure_name
                                        ,ps.procedure_source
                                        ,ps.procedure_type
                                        ,coalesce(ps.procedure_inputs,0) as procedure_inputs
                                        ,ps.procedure_outputs
                                        ,coalesce(ps.parameter_name,'') as parameter_name
                                        ,coalesce(ps.parameter_number,0) as parameter_number
                                        ,coalesce(ps.parameter_type,0) as parameter_type
                                        ,ps.field_schema
                                        FROM proc_schema ps
                                    ";
            // The temporary table is placed in a DataSet with EnforceConstraints off before Load,
            // so that constraints derived from the reader's schema cannot reject the repeated
            // procedure rows.
            var initialConnState = fbConn.State;
            DataSet ds = new DataSet();
            DataTable dtTempStoredProcedures = new DataTable();
            ds.Tables.Add(dtTempStoredProcedures);
            ds.EnforceConstraints = false;
            await fbConn.OpenConnectionAsync();
            dtTempStoredProcedures.Load(await fbCommand.ExecuteReaderAsync());
            // this stops constraints preventing rows being added
            dtTempStoredProcedures.PrimaryKey = null;
            dtTempStoredProcedures.Constraints.Clear();
            if (initialConnState != ConnectionState.Open)
            {
                fbConn.CloseConnection();
            }

            // Groups by procedure name. Rows with parameter_type 0 become input_parameters and
            // rows with 1 become output_parameters, each as 'NAME TYPE' joined with ', '. The
            // counts, body and type come from the first row of the group.
            var groupedResult = dtTempStoredProcedures.AsEnumerable().GroupBy(drProc => drProc["procedure_name"].ToString())
                .Select(proc => new
                { 
                    procedure_name = proc.Key, procedure_inputs = proc.ToList()[0]["procedure_inputs"].ToString(),
                    input_parameters = string.Join(", ",
                                                   (proc.Where(a => a["parameter_type"].ToString() == "0").Select(a => a["parameter_name"].ToString().Trim() + " " + a["field_schema"].ToString()))),
                    procedure_outputs = proc.ToList()[0]["procedure_outputs"] is DBNull ? "0" : proc.ToList()[0]["procedure_outputs"].ToString(),
                    output_parameters = string.Join(", ",
                                                   (proc.Where(a => a["parameter_type"].ToString() == "1").Select(a => a["parameter_name"].ToString().Trim() + " " + a["field_schema"].ToString()))),
                    procedure_body = proc.ToList()[0]["procedure_source"].ToString(),
                    procedure_type = proc.ToList()[0]["procedure_type"].ToString()
                }).ToList();
    
            // Column order matches the argument order of the Rows.Add call below. The two counts
            // come from procedure_inputs and procedure_outputs, not from the number of joined
            // parameters.
            dtStoredProcedures.Columns.Add("procedure_name");
            // The counts are stored as text columns and parsed back with int.Parse below. A NULL
            // output count is read as "0" above, so int.Parse always gets a number.
            dtStoredProcedures.Columns.Add("iparam_count");
            dtStoredProcedures.Columns.Add("input_parameters");
            dtStoredProcedures.Columns.Add("oparam_count");
            dtStoredProcedures.Columns.Add("output_parameters");
            dtStoredProcedures.Columns.Add("procedure_body");
            dtStoredProcedures.Columns.Add("procedure_type");
            dtStoredProcedures.Columns.Add("unchanged", typeof(bool));
            dtStoredProcedures.Columns.Add("delete", typeof(bool));

            // Each procedure becomes one row, with both flags set to false.
            foreach (var proc in groupedResult)
            {
                dtStoredProcedures.Rows.Add(proc.procedure_name, proc.procedure_inputs, proc.input_parameters,
                    proc.procedure_outputs, proc.output_parameters, proc.procedure_body, proc.procedure_type, false, false);
            }

            // Accepts the added rows before the parameter names are rewritten in the loop below.
            dtStoredProcedures.AcceptChanges();

            foreach (DataRow drProc in dtStoredProcedures.Rows)
            {
                // Rewriting happens only when the stored input count is above zero. This matters
                // because the split below keeps empty entries, so an empty string would still
                // produce one piece.
                if (int.Parse(drProc["iparam_count"].ToString()) > 0)
                {
                    // Each piece is 'NAME TYPE'; the name is the text before the first space.
                    string[] inputParams = (drProc["input_parameters"] != null ? drProc["input_parameters"] : "").ToString().Split(new string[] { ", " }
                                                                                                , StringSplitOptions.None);
                    List<string> inputParamList = new List<string>();
                    foreach (string inParam in inputParams)
                    {
                        // The name is quoted by GetQuotedFieldNames and put back in place. For
                        // example, 'inVal INTEGER' becomes '"inVal" INTEGER'.
                        inputParamList.Add(inParam.Replace(inParam.Split(' ')[0],
                                                           GetQuotedFieldNames(inParam.Split(' ')[0])));
                    }
                    drProc["input_parameters"] = string.Join(", ", inputParamList);
                }

                // The same rewrite as for inputs, applied to output parameters when the output
                // count is above zero.
                if (int.Parse(drProc["oparam_count"].ToString()) > 0)
                {
                    string[] outputParams = (drProc["output_parameters"] != null ? drProc["output_parameters"] : "").ToString().Split(new string[] { ", " }
                                                                                                , StringSplitOptions.None);
                    List<string> outputParamList = new List<string>();
                    foreach (string outParam in outputParams)
                    {
                        outputParamList.Add(outParam.Replace(outParam.Split(' ')[0],
                                                           GetQuotedFieldNames(outParam.Split(' ')[0])));
                    }
                    drProc["output_parameters"] = string.Join(", ", outputParamList);
                }

            }

            return dtStoredProcedures;
        }
        /// <summary>
        /// Lists every non-system index with its table, its constraint if any, and its columns. It
        /// opens and closes the connection in the same way as the other query methods.
        /// </summary>
        public static async Task<DataTable> GetAllIndexes(string fbConnString)
        {
            DataTable dtIndexes = new DataTable();
            FbConnection fbConn = new FbConnection(fbConnString);
            FbCommand fbCommand = fbConn.CreateCommand();
            // The LEFT JOIN keeps indexes that belong to no constraint, with NULL constraint
            // columns. field_names lists the index segments in field order, joined with ', ' by
            // LIST. Expression indexes carry their source in expression_source, and the unique
            // flag is returned raw.
            fbCommand.CommandText =
                                    @"SELECT
                                        trim(i.RDB$RELATION_NAME) as table_name
                                        , trim(rc.RDB$CONSTRAINT_NAME) as constraint_name
                                        , trim(i.RDB$INDEX_NAME) as index_name
                                        , rc.RDB$CONSTRAINT_TYPE AS constraint_type
                                        , (select list(trim(s.RDB$FIELD_NAME),', ') as field_names 
                                                FROM (select s1.RDB$FIELD_NAME from RDB$INDEX_SEGMENTS s1 where s1.RDB$INDEX_NAME=i.RDB$INDEX_NAME order by s1.rdb$field_position) as s) as field_names
                                        , (trim(i.RDB$EXPRESSION_SOURCE)) AS expression_source                                        
                                        , i.RDB$UNIQUE_FLAG as is_unique
                                        FROM RDB$INDICES i
                                        LEFT JOIN RDB$RELATION_CONSTRAINTS rc ON rc.RDB$INDEX_NAME = i.RDB$INDEX_NAME
                                        WHERE i.RDB$SYSTEM_FLAG=0
                                        order by i.RDB$INDEX_ID";

            var initialConnState = fbConn.State;
            await fbConn.OpenConnectionAsync();
            dtIndexes.Load(await fbCommand.ExecuteReaderAsync());
            if (initialConnState != ConnectionState.Open)
            {
                fbConn.CloseConnection();
            }

            return dtIndexes;
        }

        /// <summary>
        /// Lists non-system triggers with their table, position, body, event text, active state and
        /// description.
        /// </summary>
        public static async Task<DataTable> GetAllTriggers(string fbConnString)
        {
            DataTable dtTriggers = new DataTable();
            FbConnection fbConn = new FbConnection(fbConnString);
            FbCommand fbCommand = fbConn.CreateCommand();
            // trigger_type maps the listed codes to event text, and any other code gives NULL.
            // trigger_active inverts the inactive flag, so 1 gives 0 and 0 or NULL gives 1.
            // trigger_name is not trimmed, unlike table_name.
            fbCommand.CommandText = @"SELECT trim(rt.RDB$RELATION_NAME) AS table_name
                                       , rt.RDB$TRIGGER_NAME AS trigger_name
                                       , rt.RDB$TRIGGER_SEQUENCE as trigger_position
                                       , rt.RDB$TRIGGER_SOURCE AS trigger_body
                                       , CASE RDB$TRIGGER_TYPE
                                        WHEN 1 THEN 'BEFORE INSERT'
                                        WHEN 2 THEN 'AFTER INSERT'
                                        WHEN 3 THEN 'BEFORE UPDATE'
                                        WHEN 4 THEN 'AFTER UPDATE'
                                        WHEN 5 THEN 'BEFORE DELETE'
                                        WHEN 6 THEN 'AFTER DELETE'
                                        WHEN 17 THEN 'BEFORE INSERT OR UPDATE'
                                        WHEN 18 THEN 'AFTER INSERT OR UPDATE'
                                        WHEN 25 THEN 'BEFORE INSERT OR DELETE'
                                        WHEN 26 THEN 'AFTER INSERT OR DELETE'
                                        WHEN 27 THEN 'BEFORE UPDATE OR DELETE'
                                        WHEN 28 THEN 'AFTER UPDATE OR DELETE'
                                        WHEN 113 THEN 'BEFORE INSERT OR UPDATE OR DELETE'
                                        WHEN 114 THEN 'AFTER INSERT OR UPDATE OR DELETE'
                                        WHEN 8192 THEN 'ON CONNECT'
                                        WHEN 8193 THEN 'ON DISCONNECT'
                                        WHEN 8194 THEN 'ON TRANSACTION START'
                                        WHEN 8195 THEN 'ON TRANSACTION COMMIT'
                                        WHEN 8196 THEN 'ON TRANSACTION ROLLBACK'
                                       END AS trigger_type
                                       , CASE rt.RDB$TRIGGER_INACTIVE
                                            WHEN 1 THEN 0 
                                            ELSE 1
                                        END AS trigger_active
                                       , rt.RDB$DESCRIPTION AS trigger_comment
                                    FROM RDB$TRIGGERS rt
                                    WHERE rt.RDB$SYSTEM_FLAG=0";

            var initialConnState = fbConn.State;
            await fbConn.OpenConnectionAsync();
            dtTriggers.Load(await fbCommand.ExecuteReaderAsync());
            if (initialConnState != ConnectionState.Open)
            {
                fbConn.CloseConnection();
            }

            return dtTriggers;
        }

        /// <summary>
        /// Lists the names of non-system generators, untrimmed, in a single column.
        /// </summary>
        public static async Task<DataTable> GetAllGenerators(string fbConnString)
        {
            DataTable dtGenerators = new DataTable();
            FbConnection fbConn = new FbConnection(fbConnString);
            FbCommand fbCommand = fbConn.CreateCommand();
            fbCommand.CommandText = @"SELECT RDB$GENERATOR_NAME as generator_name
                                     FROM RDB$GENERATORS
                                     WHERE RDB$SYSTEM_FLAG=0";

            var initialConnState = fbConn.State;
            await fbConn.OpenConnectionAsync();
            dtGenerators.Load(await fbCommand.ExecuteReaderAsync());
            if (initialConnState != ConnectionState.Open)
            {
                fbConn.CloseConnection();
            }

            return dtGenerators;
        }
        /// <summary>
        /// Add double-quotes to field names
        /// </summary>
        /// <param name="fieldNames">string</param>
        /// <returns></returns>
        public static string GetQuotedFieldNames(string fieldNames)
        {
            // Takes a comma-separated list, drops empty entries, and returns the names rejoined
            // with ',' and no space. For example, 'a, B' becomes '"a",B'.
            List<string> fieldNameList = fieldNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
            List<string> quotedFields = new List<string>();
            string tempField;

            foreach (string f in fieldNameList)
            {
                // Each name is trimmed before it is tested, so the spaces around commas do not
                // reach the output.
                tempField = f.Clone().ToString().Trim();

                // if already quoted, leave it alone
                if (!tempField.Contains("\"") && !tempField.StartsWith("'"))
                {
                    // A name that starts with an underscore is always wrapped in double quotes.
                    if (tempField.StartsWith("_"))
                    {
                        tempField = "\"" + tempField + "\"";
                    }
                    else
                    {
                        // Any lowercase letter causes the name to be wrapped once, then the loop
                        // stops. Names in all capitals, digits and other characters are returned
                        // as they are.
                        foreach (char c in tempField)
                        {
                            if (char.IsLower(c))
                            {
                                tempField = "\"" + tempField + "\"";
                                break;
                            }
                        }
                    }
                }

                quotedFields.Add(tempField);
            }

            // An input with only commas or nothing in it produces an empty list, so the result is
            // an empty string.
            return string.Join(",", quotedFields);
        }

    }
}
