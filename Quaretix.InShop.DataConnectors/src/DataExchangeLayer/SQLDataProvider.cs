/*
 * Runs SQL through a DBEngine and turns the results into SQLObjectTable objects with string
 * values. It can capture only a table's column schema, the first column of every row, one row at a
 * time through a reader the caller keeps, or every row added to Rows. Byte-array values become
 * Base64 text, or the path of a temp file once they reach SizeByteDBArrayToTempFile bytes.
 * DateTime values go through XmlFormatter. It also hands saving to SQLObjectTable and fills
 * LookupTable objects by column name. A DBEngine must be supplied through a constructor,
 * SetDBEngine or the DBEngine property before any query method runs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.DataConnectors.Configurations;
using Column = Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects.Column;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class SQLDataProvider
    {
        /// <summary>
        /// Leaves _dbEngine null. Query methods then fail until an engine is set.
        /// </summary>
        public SQLDataProvider()
        { }

        public SQLDataProvider(string connectionString)
        {
            _dbEngine = new DBEngine(connectionString);
        }

        private DBEngine _dbEngine;
        /// <summary>
        /// int.MaxValue turns the temp-file path off: InsertByteArrayToFile(int) returns false for
        /// it, so every byte array is written as Base64.
        /// </summary>
        private int _SizeByteDBArrayToTempFile = int.MaxValue;
        /// <summary>
        /// While empty, any byte array over the threshold gets an "Error:" message in place of a
        /// file path.
        /// </summary>
        private string _TempFilePath = string.Empty;
        public DBEngine DBEngine
        {
            get { return _dbEngine; }
            set { _dbEngine = value; }
        }
        public int SizeByteDBArrayToTempFile
        {
            get { return _SizeByteDBArrayToTempFile; }
            set { _SizeByteDBArrayToTempFile = value; }
        }
        public string TempFilePath
        {
            get { return _TempFilePath; }
            set { _TempFilePath = value; }
        }

        //* Nastaveni instance tridy _dbEngine
        public void SetDBEngine(string connectionString)
        {
            _dbEngine = new DBEngine(connectionString);
        }

        //* Vytvoreni instance tridy SQLObjectTable
        //* Prida do tabulky sloupce
        public SQLObjectTable CreateObjTableOverTable(string tableName)
        {
            SQLObjectTable objTable = null;
            // tableName goes straight into the SQL text, so it must be a plain table name. Only
            // the reader's schema is used; no row is read.
            string command = string.Format("SELECT * FROM {0}", tableName);
            using (SqlDataReader sqlDataReader = _dbEngine.ExecuteReader(System.Data.CommandType.Text, command))
            {               

                // Returns null when the reader reports no fields. Otherwise the table lists each
                // column's name and .NET type, with no values.
                if (sqlDataReader.FieldCount > 0)
                {
                    objTable = new SQLObjectTable();
                    objTable.TableName = tableName;
                    //Pridani sloupcu
                    Column column;
                    for (int i = 0; i < sqlDataReader.FieldCount; i++)
                    {
                        column = new Column();
                        column.Name = sqlDataReader.GetName(i);
                        column.Type = sqlDataReader.GetFieldType(i);
                        objTable.Columns.Add(column);
                    }
                }
            }
            return objTable;
        }

        //* Vytvoreni instance tridy SQLObjectTable, kdy hodnota z prvniho sloupce SQL radku je serializovana do Column.ValueXML
        public SQLObjectTable CreateObjTableAsArrayOfOneArgument(string command, SqlParameter[] sqlParametrs)
        {
            SQLObjectTable objTable = new SQLObjectTable();
            // An empty or null command returns an empty table without touching the database.
            if (string.IsNullOrEmpty(command)) return objTable;
            try
            {
                using (SqlDataReader sqlDataReader = _dbEngine.ExecuteReader(System.Data.CommandType.Text, command, sqlParametrs))
                {                    

                    //Pridani hodnot
                    if (sqlDataReader.FieldCount > 0)
                    {
                        // Every row becomes one Column with the first column's name and that row's
                        // value as a string. Example: three rows of ID give three Columns named
                        // ID. Other columns are ignored, and DBNull becomes an empty string.
                        string columnName = sqlDataReader.GetName(0);
                        while (sqlDataReader.Read())
                        {
                            Column column = new Column();
                            column.Name = columnName;
                            column.ValueXML = sqlDataReader[0].ToString();
                            objTable.Columns.Add(column);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            return objTable;
        }

        /// <summary>
        /// The reader is passed by ref. On the first call it is null, so a reader is opened and
        /// handed back. Later calls with the same reader read the next row and ignore command and
        /// parameters. When no rows are left, an empty table comes back. The caller must close the
        /// reader with ReleaseReader.
        /// </summary>
        public SQLObjectTable CreateObjTableOverOneRow(string command, SqlParameter[] sqlParametrs, ref SqlDataReader sqlReader)
        {
            SQLObjectTable objTable = new SQLObjectTable();
            if (string.IsNullOrEmpty(command)) return objTable;
            if (sqlReader == null)
            {
                sqlReader = _dbEngine.ExecuteReader(System.Data.CommandType.Text, command, sqlParametrs);
            }

            //Nalezeni prvni odpovidajici zazman
            if (sqlReader.Read())
            {
                //Pridani hodnot
                Column column;
                for (int i = 0; i < sqlReader.FieldCount; i++)
                {
                    try
                    {
                        column = new Column();
                        column.Name = sqlReader.GetName(i);
                        // Here a DBNull value becomes null. CreateItemRowsObjTable turns the same
                        // value into an empty string.
                        if (sqlReader.IsDBNull(i)) column.ValueXML = null;
                        else
                        {
                            Type typeField = sqlReader.GetFieldType(i);
                            if (typeField == typeof(byte[]))
                            {
                                // Example: with the threshold at 1024, a 2048-byte value is
                                // written to a temp file and its path stored, while a 512-byte
                                // value is stored as Base64.
                                if (InsertByteArrayToFile(((byte[])sqlReader[i]).Length))
                                {
                                    column.ValueXML = InsertByteArrayToFile((byte[])sqlReader[i]);
                                }
                                else
                                {
                                    column.ValueXML = Convert.ToBase64String((byte[])sqlReader[i]);
                                }
                            }
                            else if (typeField == typeof(DateTime))
                            {
                                DateTime dt = sqlReader.GetDateTime(i);
                                column.ValueXML = Quaretix.InShop.Misc.Xml.XmlFormatter.Format(dt);
                            }
                            else
                                column.ValueXML = sqlReader[i].ToString();
                        }
                        // An exception while reading one column skips only that column; the loop
                        // goes on with the next one. The returned table can therefore have fewer
                        // columns than the row.
                        objTable.Columns.Add(column);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return objTable;
        }

        /// <summary>
        /// Closes readers handed out by CreateObjTableOverOneRow. A null reader is allowed, for
        /// example when no query was ever opened.
        /// </summary>
        public void ReleaseReader(SqlDataReader sqlReader)
        {
            if (sqlReader != null) sqlReader.Close();
        }

        //* Vytvoreni instance tridy SQLObjectTable. 
        //* Tato metoda vytvari obsah tridy SQLObjectRows, ve ktere je objekt SQLObjectColumns, jako souhrn vsech zaznamu odpovidajicich dotazu.
        public void CreateItemRowsObjTable(
            string command, SqlParameter[] sqlParametrs,
            string columnsName, string columnsType,
            ref SQLObjectTable objTable)
        {
            // With a table passed in, rows are added to its existing Rows. Repeated calls on the
            // same table keep adding to it.
            if (objTable == null)
            {
                objTable = new SQLObjectTable();
            }

            try
            {
                using (SqlDataReader sqlDataReader = _dbEngine.ExecuteReader(System.Data.CommandType.Text, command, sqlParametrs))
                {
                    // Builds one SQLObjectColumns per row. A DBNull value becomes an empty
                    // string.
                    while (sqlDataReader.Read())
                    {
                        SQLObjectColumns columns = new SQLObjectColumns();
                        // Every row gets the same caller-given name and type. Only the columns
                        // inside differ between rows.
                        columns.Name = columnsName;
                        columns.Type = columnsType;
                        Column column;
                        for (int i = 0; i < sqlDataReader.FieldCount; i++)
                        {
                            column = new Column();
                            column.Name = sqlDataReader.GetName(i);
                            Type typeField = sqlDataReader.GetFieldType(i);

                            // The IsDBNull checks keep DBNull away from the byte-array and
                            // DateTime conversions and send it to the plain ToString branch.
                            if (typeField == typeof(byte[]) && !sqlDataReader.IsDBNull(i))
                            {

                                if (InsertByteArrayToFile(((byte[])sqlDataReader[i]).Length))
                                {
                                    column.ValueXML = InsertByteArrayToFile((byte[])sqlDataReader[i]);
                                }
                                else
                                {
                                    column.ValueXML = Convert.ToBase64String((byte[])sqlDataReader[i]);
                                }
                            }
                            else if (typeField == typeof(DateTime) && !sqlDataReader.IsDBNull(i))
                            {

                                DateTime dt = sqlDataReader.GetDateTime(i);
                                column.ValueXML = Quaretix.InShop.Misc.Xml.XmlFormatter.Format(dt);
                            }
                            else
                                column.ValueXML = sqlDataReader[i].ToString();
                            columns.Add(column);
                        }
                        objTable.Rows.Add(columns);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including one in value conversion, is wrapped with breakOnError
                // set. Rows already added before the failure remain in objTable.
                throw new ESQLDataProvider("SQLReader failed.", ex) { breakOnError = true };
            }
        }

        // Save obj Table
        public void SaveObjTable(SQLObjectTable objTable, List<SqlParameter> sqlOptionParams)
        {
            // Saving is left entirely to SQLObjectTable.SaveToDB, using this provider's engine and
            // the caller's extra parameters.
            objTable.SaveToDB(_dbEngine, sqlOptionParams);
        }

        public LookupTable createLookupTable(LookupSqlTable lookupParameters)
        {
            LookupTable lookupTable = new LookupTable(lookupParameters);

            try
            {
                using (SqlDataReader sqlDataReader = DBEngine.ExecuteReader(System.Data.CommandType.Text,lookupParameters.sql))
                {
                    while (sqlDataReader.Read())
                    {
                        string[] keys = new string[lookupParameters.keys.Count];
                        for (int i = 0; i < lookupParameters.keys.Count; i++)
                        {
                            string columnName = lookupParameters.keys[i].Name;
                            // Values are read by column name. A key or value column missing from
                            // the result throws, and the catch below wraps it. DBNull is not null,
                            // so it turns into an empty string through ToString.
                            object sqlValue = sqlDataReader[columnName];
                            string finalValue = string.Empty;
                            if (sqlValue != null) finalValue = sqlValue.ToString();
                            keys[i] = finalValue;

                        }

                        // Values are collected in the same way as keys. Example: keys [Code] and
                        // values [Name, Price] give one key array and one two-item value array per
                        // row.
                        string[] values = new string[lookupParameters.values.Count];
                        for (int i = 0; i < lookupParameters.values.Count; i++)
                        {
                            string columnName = lookupParameters.values[i].Name;
                            object sqlValue = sqlDataReader[columnName];
                            string finalValue = string.Empty;
                            if (sqlValue != null) finalValue = sqlValue.ToString();
                            values[i] = finalValue;
                        }

                        lookupTable.Add(keys, values);
                    }
                }
            }

            catch (System.Exception ex)
            {
                // Wraps every error, the original message included, together with the lookup
                // definition, so the caller can see which lookup failed.
                throw new LookupTableException("Chyba při vytváření lookup tabulky: " + ex.Message, lookupParameters, ex);
            }
            
            return lookupTable;
        }
        
        /// <summary>
        /// Returns true only when a threshold is set (not int.MaxValue) and size is at least that
        /// threshold. Example: threshold 1000 with size 1000 gives true; size 999 gives false.
        /// </summary>
        private bool InsertByteArrayToFile(int size)
        {
            if ((SizeByteDBArrayToTempFile != int.MaxValue) &&
                           (SizeByteDBArrayToTempFile <= size))
                return true;
            else
                return false;
        }
        private string InsertByteArrayToFile(byte[] byteArray)
        {
            if (!string.IsNullOrEmpty(_TempFilePath))
            {
                // The file name is a new GUID with hyphens turned into underscores plus ".tmp",
                // inside TempFilePath.
                string tmpFile = Path.Combine(_TempFilePath, (Guid.NewGuid().ToString()).Replace("-", "_") + ".tmp");
                try
                {
                    // Deletes any file with the same name first, ignoring errors. File.OpenWrite
                    // does not truncate, so old bytes longer than the new data would otherwise
                    // remain.
                    File.Delete(tmpFile);
                }
                catch { }
                try
                {
                    using (FileStream binaryFile = File.OpenWrite(tmpFile))
                    {
                        using (BinaryWriter binaryWrite = new BinaryWriter(binaryFile))
                        {
                            binaryWrite.Write(byteArray);
                        }
                    }
                    return tmpFile;
                }
                catch
                {
                    // On a write failure, the error text is returned in place of a path. Callers
                    // store it as the column value, so only the "Error:" prefix tells it apart.
                    return string.Format("Error: Nepodařilo se zapsat binarni data do souboru");                    
                }
            }
            else
            {
                return string.Format("Error: Neexistuje cesta pro uloženi souboru!");                
            }
        }
    }
}
