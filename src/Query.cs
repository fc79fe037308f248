/*
 * Wraps one prepared SQLite statement from Community.CsharpSqlite over the connection a SqlHelper
 * supplies. Callers construct it with SQL text, bind parameters by 1-based index, then call
 * ReadRow until it returns false, reading each row's columns by name. Release resets and finalizes
 * the statement and comes last. ReadRow caches the current row's column names and types, which
 * every getter checks before reading, so getters need a prior true ReadRow.
 */
using System;
using Community.CsharpSqlite;
using Debug = UnityEngine.Debug;

public class Query
{
    /// <summary>
    /// SQLite numbers statement parameters from 1, not 0.
    /// </summary>
    const int BIND_START = 1;
    Sqlite3.sqlite3 db = null;
    Sqlite3.Vdbe vm = null;
    string[] columnNames;
    int[] columnTypes;
    int mBindIdx;

    public Query(SqlHelper sqlhelper, string query)
    {
        mBindIdx = BIND_START;
        db = sqlhelper.Connection();

        // On failure vm holds no usable statement, so the constructor throws with the SQL text and
        // SQLite's message instead of returning a half-built Query.
        if( Sqlite3.sqlite3_prepare_v2( db, query, query.Length, ref vm, 0 ) != Sqlite3.SQLITE_OK )
        {
            Debug.Log( Sqlite3.sqlite3_errmsg( db ) );
            throw new Exception( "Query Error: " + query + "\r\n" + Sqlite3.sqlite3_errmsg( db ) );
        }


    }

    /// <summary>
    /// After this call the Query holds no connection and its statement is freed, so no further
    /// bind, read or Release may follow.
    /// </summary>
    public void Release()
    {
        db = null;

        // The statement is finalized even when reset reports the last step's error.
        int reset = Sqlite3.sqlite3_reset( vm );
        if( Sqlite3.sqlite3_finalize( vm ) != Sqlite3.SQLITE_OK )
            throw new Exception( "DB Finalize Error" );
        if( reset != Sqlite3.SQLITE_OK )
            throw new Exception("DB Reset Error");
    }


    /// <summary>
    /// Dispatches on the exact runtime type to the typed overloads; a null obj throws from GetType,
    /// and any other type, such as long or double, binds nothing.
    /// </summary>
    public void BindAt(object obj, int bindAt)
    {
		if( obj.GetType() == typeof(byte[]) )
		{
			BindAt( (byte[])obj, bindAt);
		}
		else if( obj.GetType() == typeof(int) )
		{
			BindAt( (int)obj, bindAt);
		}
        else if( obj.GetType() == typeof( string ) )
		{
			BindAt( (string)obj, bindAt);
		}
    }
    public void BindAt( int integer, int bindAt )
    {
        if( Sqlite3.sqlite3_bind_int( vm, bindAt, integer ) != Sqlite3.SQLITE_OK )
            throw new Exception( "SQLite fail to bind integer with error: " + Sqlite3.sqlite3_errmsg( db ) );
    }
    public void BindAt( string str, int bindAt )
    {
        if( Sqlite3.sqlite3_bind_text( vm, bindAt, str, -1, null ) != Sqlite3.SQLITE_OK )
            throw new Exception( "SQLite fail to bind string with error: " + Sqlite3.sqlite3_errmsg( db ) );
    }
    public void BindAt( byte[] blob, int bindAt )
    {
        if( Sqlite3.sqlite3_bind_blob( vm, bindAt, blob, blob.Length, null ) != Sqlite3.SQLITE_OK )
            throw new Exception( "SQLite fail to bind blob with error: " + Sqlite3.sqlite3_errmsg( db ) );
    }
    public void BindNullAt( int bindAt = -1 )
    {
        if( Sqlite3.sqlite3_bind_null( vm, bindAt ) != Sqlite3.SQLITE_OK )
            throw new Exception( "SQLite fail to bind null error: " + Sqlite3.sqlite3_errmsg( db ) );
    }


    public bool ReadRow()
    {
        // Any step result other than a row or done, such as a busy or error code, throws.
        switch( Sqlite3.sqlite3_step( vm ) )
        {
            case Sqlite3.SQLITE_DONE:
                return false;
            case Sqlite3.SQLITE_ROW:
                int fieldoCount = Sqlite3.sqlite3_column_count( vm );
                // Names and types are refetched for every row because a SQLite column's type
                // belongs to the value: a column holding 5 in one row and NULL in the next reports
                // INTEGER, then NULL.
                columnNames = new string[fieldoCount];
                columnTypes = new int[fieldoCount];

                try
                {
                    for( int index = 0; index < fieldoCount; ++index )
                    {
                        columnNames[index] = Sqlite3.sqlite3_column_name( vm, index );
                        columnTypes[index] = Sqlite3.sqlite3_column_type( vm, index );
                    }
                }
                catch( Exception )
                {
                      throw new Exception( "SQL ReadError:" + Sqlite3.sqlite3_errmsg( db ) );
                }
                return true;

            default:
                throw new Exception( "SQL step fail" + Sqlite3.sqlite3_errmsg( db ) );
        }
    }

    /// <summary>
    /// Exact, case-sensitive match; with duplicate column names the first wins, and an unknown name
    /// throws.
    /// </summary>
    int getFieldIndex(String field)
    {
        for(int index = 0; index < columnNames.Length; ++index)
        {
            if (columnNames[index] == field)
                return index;
        }   
        throw new Exception("SQL not found field name"); 
    }

    public bool     IsNull(String field)
    {
        int index = getFieldIndex(field);
        return (columnTypes[index] == Sqlite3.SQLITE_NULL);
    }

    public string   GetString(String field)
    {
        int index = getFieldIndex(field);
        if(columnTypes[index] == Sqlite3.SQLITE_TEXT)
            return Sqlite3.sqlite3_column_text( vm, index );
        throw new Exception("SQL worong field type ("+field+")");
    }

    /// <summary>
    /// No conversion between types: a REAL or NULL value in this column throws rather than being
    /// cast, so check IsNull first for nullable columns.
    /// </summary>
    public int      GetInteger(String field)
    {
        int index = getFieldIndex(field);
        
        if (columnTypes[index] == Sqlite3.SQLITE_INTEGER)
            return Sqlite3.sqlite3_column_int( vm, index );
        throw new Exception("SQL worong field type ("+field+":"+columnTypes[index]+")" );
    }

    public double    GetDouble(String field)
    {
        int index = getFieldIndex(field);
        
        if(columnTypes[index] == Sqlite3.SQLITE_FLOAT)
            return Sqlite3.sqlite3_column_double( vm, index );

        throw new Exception("SQL worong field type ("+field+":"+columnTypes[index]+")" );
    }

    /// <summary>
    /// The TEXT value goes through DateTime.Parse, which follows the current culture and throws
    /// FormatException on text it cannot read.
    /// </summary>
    public DateTime   GetDateTime(String field)
    {
        int index = getFieldIndex(field);
        if (columnTypes[index] == Sqlite3.SQLITE_TEXT)
        {
            string txt = Sqlite3.sqlite3_column_text(vm, index);
            return DateTime.Parse(txt);
        }

        throw new Exception("SQL worong field type ("+field+":"+columnTypes[index]+")" );
    }

    public byte[]   GetBlob(String field)
    {
        int index = getFieldIndex(field);       
        if(columnTypes[index] == Sqlite3.SQLITE_BLOB)
            return Sqlite3.sqlite3_column_blob( vm, index );
        throw new Exception("SQL worong field type ("+field+":"+columnTypes[index]+")" );
    }
}
