using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;

using FirebirdSql.Data.FirebirdClient;

using Functions = ControlLibrary2015.Functions;

namespace ControlLibrary2015.Extensions.Data {
  public static class DataTableExtensions {

    /// <summary>
    /// Copies the data from a list to a data table
    /// </summary>
    [Description("Copiaza datele dintr-o lista intr-un datatable.")]
    public static DataTable CopyToDataTable<T>(this List<T> data) {
      DataTable dataTable = new DataTable();

      // DataRow lists copy the first row's table schema; an empty list yields a table with no
      // columns.
      if(typeof(T).IsSubclassOf(typeof(DataRow)) || typeof(T) == typeof(DataRow)) {
        if(data.Count() > 0)
          foreach(DataColumn column in (data[0] as DataRow).Table.Columns)
            dataTable.Columns.Add(column.ColumnName, column.DataType);

        foreach(T item in data) {
          DataRow row = dataTable.NewRow();
          DataRow genericDataRow = item as DataRow;
          foreach(DataColumn column in dataTable.Columns)
            row[column.ColumnName] = genericDataRow[column.ColumnName] ?? DBNull.Value;
          dataTable.Rows.Add(row);
        }
      }
      else {
        PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));

        foreach(PropertyDescriptor prop in properties) {
          // A property of DataRow type is flattened: its table's columns become columns of the
          // result.
          if(prop.PropertyType.IsSubclassOf(typeof(DataRow)) || prop.PropertyType == typeof(DataRow)) {
            if(data.Count() > 0)
              foreach(DataColumn column in (prop.GetValue(data[0]) as DataRow).Table.Columns)
                dataTable.Columns.Add(column.ColumnName, column.DataType);
          }
          else
            dataTable.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
        }

        foreach(T item in data) {
          DataRow row = dataTable.NewRow();

          foreach(PropertyDescriptor prop in properties) {
            if(prop.PropertyType.IsSubclassOf(typeof(DataRow)) || prop.PropertyType == typeof(DataRow)) {
              DataRow valueDataRow = prop.GetValue(item) as DataRow;
              foreach(DataColumn column in valueDataRow.Table.Columns)
                row[column.ColumnName] = valueDataRow[column.ColumnName];
            }
            else
              row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
          }

          dataTable.Rows.Add(row);
        }
      }
      // Rows are accepted so the returned table reports no pending changes.
      dataTable.AcceptChanges();
      return dataTable;
    }

    private static DataRow ConvertToDataRow<T>(this T item, DataTable table) {
      PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
      DataRow row = table.NewRow();
      foreach(PropertyDescriptor prop in properties)
        row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
      return row;
    }

    /// <summary>
    /// Converts a <see cref="DataRow"/> to an entity.
    /// </summary>
    /// <typeparam name="T">The type of the entity to convert to.</typeparam>
    /// <param name="tableRow">The data row to convert to an entity.</param>
    /// <returns>The converted entity.</returns>
    /// <exception cref="Exception">Thrown when the conversion from the <see cref="DataRow" /> to the entity fails.</exception>
    /// <remarks>This method assumes that the column naming in the database tables matches the naming of the entity properties.</remarks>
    public static T ConvertToEntity<T>(this DataRow tableRow) where T : new() {
      Type businessEntityType = typeof(T);
      T entity = new T();
      PropertyInfo[] propertyTypesArr = null;

      foreach(DataColumn item in tableRow.Table.Columns) {
        string columnName = item.ColumnName;
        // Columns are matched to properties by name ignoring case; a ColumnAttribute name is tried
        // only when that fails.
        PropertyInfo matchingProperty = businessEntityType.GetProperty(columnName.ToLower(), BindingFlags.Public
          | BindingFlags.Instance
          | BindingFlags.IgnoreCase);

        if(matchingProperty == null) {
          // The property list is fetched once per call and reused for later unmatched columns.
          if(propertyTypesArr == null) {
            propertyTypesArr = businessEntityType.GetProperties(BindingFlags.Public
              | BindingFlags.Instance
              | BindingFlags.IgnoreCase);
          }

          foreach(PropertyInfo item2 in propertyTypesArr) {
            ColumnAttribute attribute = item2.GetCustomAttribute<ColumnAttribute>();
            if(!(attribute is null) && attribute.Name != null && attribute.Name.ToLower() == columnName.ToLower()) {
              matchingProperty = item2;
              break;
            }
          }
        }

        // Columns with no matching property are skipped silently.
        if(matchingProperty == null) {
          continue;
        }

        object val = tableRow[columnName];

        // For nullable properties DBNull becomes null; other values are converted to the
        // underlying type.
        if(Nullable.GetUnderlyingType(matchingProperty.PropertyType) != null) {
          if(val is DBNull) {
            val = null;
          }
          else {
            Type underlyingType = Nullable.GetUnderlyingType(matchingProperty.PropertyType);
            val = underlyingType.IsEnum ? Enum.ToObject(underlyingType, val) : Convert.ChangeType(val, underlyingType);
          }
        }
        else {
          object defaultValue = null;
          DefaultValueAttribute defaultValueAttribute = (DefaultValueAttribute)matchingProperty.GetCustomAttribute(typeof(DefaultValueAttribute));
          if(defaultValueAttribute is not null)
            defaultValue = defaultValueAttribute.Value;

          // For non-nullable properties DBNull is replaced by the DefaultValueAttribute value or
          // else the type default, so the conversion below does not meet DBNull.
          SetDefaultValue(ref val, matchingProperty.PropertyType, defaultValue);

          //Handle Enum.
          if(matchingProperty.PropertyType.IsEnum && !matchingProperty.PropertyType.IsGenericType)
            val = Enum.ToObject(matchingProperty.PropertyType, val);
          else
            val = Convert.ChangeType(val, matchingProperty.PropertyType);
        }

        if(matchingProperty.CanWrite) {
          matchingProperty.SetValue(entity, val, null);
        }
      }

      return entity;
    }

    private static void SetDefaultValue(ref object val, Type propertyType, object defaultValue) {
      if(val is System.DBNull) {
        if(defaultValue is not null) {
          val = defaultValue;
          return;
        }
        // Value types get their zero value, for example 0 for int; reference types get null.
        val = GetDefault(propertyType);
        return;
      }

      return;
    }

    private static object GetDefault(Type type) {
      if(type.IsValueType) {
        return Activator.CreateInstance(type);
      }

      return null;
    }

    /// <summary>
    /// Converts the rows in a table to a list of entities
    /// </summary>
    /// <typeparam name="T">The type of the entity to convert to.</typeparam>
    /// <param name="table">The <see cref="DataTable" /> containing the row to convert.</param>
    /// <returns>The list containing the converted entities from the data table.</returns>
    public static List<T> ToList<T>(this DataTable table) where T : new() {
      List<T> collection = new List<T>();

      foreach(DataRow row in table.Rows) {
        T entity = ConvertToEntity<T>(row);
        collection.Add(entity);
      }

      return collection;
    }

    /// <summary>
    /// Converts a DataTable into a list of Dictionarys.
    /// </summary>
    /// <param name="dtData">The DataTable to convert.</param>
    /// <returns>An <see cref="IEnumerable{object}" /> containning the list of Dictionaries.</returns>
    public static IEnumerable<object> ToJsonObject(this DataTable dtData) {
      var dataRows = new List<Dictionary<String, Object>>();
      Dictionary<String, Object> dataRow = new Dictionary<string, object>();

      foreach(DataRow dr in dtData.Rows) {
        dataRow = new Dictionary<String, Object>();
        foreach(DataColumn col in dtData.Columns)
          dataRow.Add(col.ColumnName, dr[col.ColumnName]);

        dataRows.Add(dataRow);
      }

      return dataRows;
    }

    public static IEnumerable<T> ToListEx<T>(this DataTable dtData) {
      var columnNames = dtData.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToLower()).ToList();
      var properties = typeof(T).GetProperties();
      var listT = new List<T>();

      // For string, each row yields its first column and property mapping is skipped.
      if(typeof(T) == typeof(string)) {//prin urmare nu ma intereseaza daca a fost setat si primul parametru :)
        return dtData.AsEnumerable().Select(r => r.Field<T>(0)).ToList();
      }

      foreach(DataRow dataRow in dtData.Rows) {
        var objT = Activator.CreateInstance<T>();
        foreach(var pro in properties) {
          string nume = pro.Name.ToLower();
          if(!columnNames.Contains(nume)) {
            ColumnAttribute propertyAttribute = pro.GetCustomAttribute<ColumnAttribute>();
            if(!Functions.IsNullOrDBNull(propertyAttribute) && !Functions.IsNullOrEmptyEx(propertyAttribute.Name))
              nume = propertyAttribute.Name.ToLower();
          }

          if(columnNames.Contains(nume)) {
            try {
              var type = Nullable.GetUnderlyingType(pro.PropertyType) ?? pro.PropertyType;
              // Conversion failures are swallowed per property, leaving that property at its
              // initial value.
              object value = Functions.IsNullOrDBNull(dataRow[nume]) ? null : Convert.ChangeType(dataRow[nume], type);
              pro.SetValue(objT, value, null);
            }
            catch(Exception) { }
          }
        }

        listT.Add(objT);
      }

      return listT;
    }

    public static bool IsUniqueLocal(this DataTable table, string camp, object valoare, bool modificareCamp) {
      // The value's single quotes are doubled so it stays inside the quoted filter literal; the
      // field name is inserted as given.
      object rez = table.Compute("count(" + camp.Trim() + ")", camp.Trim() + "='" + (valoare != null ? valoare.ToString().Replace("'", "''") : null) + "'");
      if(rez == null || rez.ToString() == string.Empty)
        rez = "0";
      // A count of 1 still counts as unique when modificareCamp is true, so a row can keep its own
      // current value.
      return rez.ToString() == "0" || (rez.ToString() == "1" & modificareCamp);
    }

    /// <summary>
    /// Loads the specified DataTable with a DbCommand using the specified values.
    /// This method supports <see cref="OleDbCommand" /> and <see cref="FbCommand" /> under the hood; other command types are loaded through their provider factory.
    /// Additionally, this method performs the load using a <see cref="DataAdapter" /> object to perform tasks behind the scenes.
    /// </summary>
    /// <param name="dataTable">The DataTable to load the data from the database value in</param>
    /// <param name="dbCommand">The DbCommand used for querying the database</param>
    /// <param name="loadOption">The <see cref="loadOption" /> used for the load indication</param>
    public static void LoadUsingDataAdapter(this DataTable dataTable,
      DbCommand dbCommand,
      LoadOption loadOption = LoadOption.Upsert) {
      if(dbCommand is FbCommand) {
        dataTable.LoadUsingDataAdapter(dbCommand as FbCommand, loadOption);
      }
      else if(dbCommand is OleDbCommand) {
        dataTable.LoadUsingDataAdapter(dbCommand as OleDbCommand, loadOption);
      }
      else {
        // Any other provider is resolved from the command's connection to build a matching
        // adapter.
        try {
          DbDataAdapter dataAdapter = DbProviderFactories
            .GetFactory(dbCommand.Connection)
            .CreateDataAdapter();

          dataAdapter.SelectCommand = dbCommand;

          dataTable.LoadUsingDataAdapterInternal(dataAdapter, loadOption);
        }
        catch {
          throw;
        }
      }
    }

    /// <summary>
    /// Loads the specified DataTable with an OleDbCommand using the specified values.
    /// </summary>
    /// <param name="dataTable">The DataTable to load the data from the database value in</param>
    /// <param name="oleDbCommand">The OleDbCommand used for querying the database</param>
    /// <param name="loadOption">The <see cref="loadOption" /> used for the load indication</param>
    public static void LoadUsingDataAdapter(this DataTable dataTable,
      OleDbCommand oleDbCommand,
      LoadOption loadOption = LoadOption.Upsert) {
      OleDbDataAdapter dataAdapter = new(oleDbCommand);
      dataTable.LoadUsingDataAdapterInternal(dataAdapter, loadOption);
    }

    /// <summary>
    /// Loads the specified DataTable with a FbCommand using the specified values.
    /// </summary>
    /// <param name="dataTable">The DataTable to load the data from the database value in</param>
    /// <param name="fbCommand">The FbCommand used for querying the database</param>
    /// <param name="loadOption">The <see cref="loadOption" /> used for the load indication</param>
    public static void LoadUsingDataAdapter(this DataTable dataTable,
      FbCommand fbCommand,
      LoadOption loadOption = LoadOption.Upsert) {
      FbDataAdapter dataAdapter = new FbDataAdapter(fbCommand);
      dataTable.LoadUsingDataAdapterInternal(dataAdapter, loadOption);
    }

    private static void LoadUsingDataAdapterInternal(this DataTable dataTable, DbDataAdapter adapter, LoadOption loadOption = LoadOption.Upsert) {
      // Changes are accepted once after the whole fill instead of per row.
      adapter.AcceptChangesDuringFill = false;
      adapter.MissingSchemaAction = MissingSchemaAction.Add;
      adapter.FillLoadOption = loadOption;

      // BeginLoadData turns off notifications, index upkeep and constraint checks during the fill;
      // EndLoadData restores them and can throw on violations.
      dataTable.BeginLoadData();
      adapter.Fill(dataTable);
      dataTable.EndLoadData();

      dataTable.AcceptChanges();
    }
  }
}
