// Stand-in for csharp-sqlite (Community.CsharpSqlite): the called sqlite3_* functions, handed on to
// a real SQLite through SQLitePCLRaw.
using System;
using SQLitePCL;

namespace Community.CsharpSqlite
{
	public class Sqlite3
	{
		public const int SQLITE_OK = 0;
		public const int SQLITE_ROW = 100;
		public const int SQLITE_DONE = 101;
		public const int SQLITE_INTEGER = 1;
		public const int SQLITE_FLOAT = 2;
		public const int SQLITE_TEXT = 3;
		public const int SQLITE_BLOB = 4;
		public const int SQLITE_NULL = 5;

		public delegate void dxDel(object pArg);

		public class sqlite3 { internal SQLitePCL.sqlite3 mHandle; }
		public class Vdbe { internal sqlite3_stmt mHandle; }

		static Sqlite3() { Batteries_V2.Init(); }

		public static int sqlite3_open(string zFilename, out sqlite3 ppDb)
		{
			SQLitePCL.sqlite3 handle;
			int rc = raw.sqlite3_open(zFilename, out handle);
			ppDb = new sqlite3 { mHandle = handle };
			return rc;
		}

		public static int sqlite3_close(sqlite3 db) { return raw.sqlite3_close_v2(db.mHandle); }

		/// <summary>
		/// nBytes and the last argument are ignored, so all of zSql is compiled; SQLite reads at
		/// most nBytes of it when nBytes is not negative.
		/// </summary>
		public static int sqlite3_prepare_v2(sqlite3 db, string zSql, int nBytes, ref Vdbe ppStmt, int dummy)
		{
			sqlite3_stmt stmt;
			int rc = raw.sqlite3_prepare_v2(db.mHandle, zSql, out stmt);
			ppStmt = new Vdbe { mHandle = stmt };
			return rc;
		}

		public static int sqlite3_bind_int(Vdbe p, int i, int iValue) { return raw.sqlite3_bind_int(p.mHandle, i, iValue); }
		/// <summary>
		/// nData and xDel are ignored and the whole string is bound, where SQLite binds only nData
		/// bytes when nData is not negative.
		/// </summary>
		public static int sqlite3_bind_text(Vdbe p, int i, string zData, int nData, dxDel xDel) { return raw.sqlite3_bind_text(p.mHandle, i, zData); }
		public static int sqlite3_bind_null(Vdbe p, int i) { return raw.sqlite3_bind_null(p.mHandle, i); }

		// An empty array is a zero-length blob, not NULL.
		public static int sqlite3_bind_blob(Vdbe p, int i, byte[] zData, int nData, dxDel xDel)
		{
			return nData == 0 ? raw.sqlite3_bind_zeroblob(p.mHandle, i, 0) : raw.sqlite3_bind_blob(p.mHandle, i, new ReadOnlySpan<byte>(zData, 0, nData));
		}

		public static int sqlite3_step(Vdbe p) { return raw.sqlite3_step(p.mHandle); }
		public static int sqlite3_reset(Vdbe p) { return raw.sqlite3_reset(p.mHandle); }
		public static int sqlite3_finalize(Vdbe p) { return raw.sqlite3_finalize(p.mHandle); }

		public static int sqlite3_column_count(Vdbe p) { return raw.sqlite3_column_count(p.mHandle); }
		public static string sqlite3_column_name(Vdbe p, int n) { return raw.sqlite3_column_name(p.mHandle, n).utf8_to_string(); }
		public static int sqlite3_column_type(Vdbe p, int n) { return raw.sqlite3_column_type(p.mHandle, n); }
		public static int sqlite3_column_int(Vdbe p, int n) { return raw.sqlite3_column_int(p.mHandle, n); }
		public static double sqlite3_column_double(Vdbe p, int n) { return raw.sqlite3_column_double(p.mHandle, n); }
		public static string sqlite3_column_text(Vdbe p, int n) { return raw.sqlite3_column_text(p.mHandle, n).utf8_to_string(); }
		public static byte[] sqlite3_column_blob(Vdbe p, int n) { return raw.sqlite3_column_blob(p.mHandle, n).ToArray(); }

		public static long sqlite3_last_insert_rowid(sqlite3 db) { return raw.sqlite3_last_insert_rowid(db.mHandle); }
		public static string sqlite3_errmsg(sqlite3 db) { return raw.sqlite3_errmsg(db.mHandle).utf8_to_string(); }
	}
}
