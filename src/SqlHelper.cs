/*
 * Holds one C#-SQLite connection handle that Open sets and Close clears. Each ExecQuery runs a
 * statement through a Query, binding any arguments by position, reading one row and releasing it.
 */
using System;
using Community.CsharpSqlite;
using UnityEngine;
using LitJson;

public class SqlHelper
{
    Sqlite3.sqlite3 db;

    public SqlHelper()
    {
        db = null;
    }

    public void Open(string name)
    {
        // A second Open throws until Close has cleared the handle.
        if (db!=null) {
            throw new Exception("DB Already OPEN");
        }
        if (Community.CsharpSqlite.Sqlite3.sqlite3_open(name,out db)!=Community.CsharpSqlite.Sqlite3.SQLITE_OK) {
            // Resetting the handle leaves the helper closed, so Open can be retried.
            db=null;
            throw new Exception("DB Open Error"+name);
        }
    }

    public Sqlite3.sqlite3 Connection()
    {
        return db;
    }

    public Int64 LastInsertRowId()
    {
        if (db==null) {
            throw new Exception("DB Not Ready");
        }
        return Sqlite3.sqlite3_last_insert_rowid(db);
    }


    public void Close()
    {
        if (db!=null) {
            Sqlite3.sqlite3_close(db);
            // Clearing the handle lets Close be called again harmlessly and Open reopen.
            db = null;
        }
    }


    public void ExecQuery (string query)
    {
        Query q = new Query(this, query);
        q.ReadRow();
        q.Release();
    }

    public void ExecQuery(string query,params object[] args)
    {
        Query q = new Query(this, query);
        int i=0;
        foreach (object arg in args) {
            // The pre-increment makes positions 1-based: args ("a", 5) bind "a" at 1 and 5 at 2.
            q.BindAt (arg,++i);
        }
        q.ReadRow();
        q.Release();
    }
}
