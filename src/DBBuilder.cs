/*
 * Creates a new game database and fills it with starting data in one pass. DbBuilder keeps the
 * path from its constructor. Build opens a SqlHelper on that path, creates seven tables, then runs
 * parameterised INSERTs. These seed per-character level stats, a score list, shop items,
 * grade-level thresholds, game items, one player row and one starting card. Stat, price and
 * balance values go through Crypt.Encrypt, while key columns such as CharId, Grade, Lv and ItemId,
 * plus a few text columns, stay plain; any exception makes Build return false, and the helper is
 * closed on every path.
 */
using UnityEngine;

using System;
using System.Resources;
using LitJson;



/// <summary>
/// Holds only a path and a helper. A single Build call does the whole job, and no other member of
/// the class touches the database.
/// </summary>
public class DbBuilder
{
    /// <summary>
    /// Path handed unchanged to SqlHelper.Open at the start of each Build call; this class never
    /// checks or alters it.
    /// </summary>
    private string mDbPath;

    /// <summary>
    /// Connection wrapper used by Build. Each Build call assigns a fresh instance, replacing any
    /// earlier one, and the finally block closes it whether the build succeeded or not.
    /// </summary>
    private SqlHelper mHelper;

    /// <summary>
    /// Only stores the path. No file or connection is touched until Build runs, so constructing a
    /// builder has no effect on disk.
    /// </summary>
    public DbBuilder( string dbPath )
    {
        mDbPath = dbPath;
    }

    /// <summary>
    /// Runs open, table creation and every seed insert inside one try block. It returns true only
    /// when every statement ran without throwing; the first exception skips all later statements
    /// and yields false. The method does nothing to undo statements that already ran, so a failed
    /// build can leave some tables created and partly filled. The CREATE statements have no IF NOT
    /// EXISTS clause, so if the database already holds LevelData, the first statement fails and
    /// Build returns false.
    /// </summary>
    public bool Build()
    {
        try
        {
            mHelper = new SqlHelper();
            // The database is opened before any statement runs, and every ExecQuery below goes
            // through this single helper on the same path.
            mHelper.Open( mDbPath );

            // LevelData keys each stat row by CharId, Grade and Lv together, so the seeding below
            // may hold only one row per triple; a repeated triple violates idx_leveldata_pk and
            // aborts the build. The three key columns are plain INT, while the seven stat columns
            // are BLOB and receive Crypt.Encrypt output.
            mHelper.ExecQuery("CREATE TABLE [LevelData] ( [CharId] INT NOT NULL, [Grade] INT NOT NULL, [Lv] INT NOT NULL,  [Damage] BLOB NOT NULL, [Defence] BLOB NOT NULL, [Disposition] BLOB NOT NULL, [Critical] BLOB NOT NULL, [Speed] BLOB NOT NULL, [CoolTime] BLOB NOT NULL, [Special] BLOB NOT NULL, CONSTRAINT [idx_leveldata_pk] PRIMARY KEY ([CharId], [Grade], [Lv]));" );

            // Name is the primary key, so each seeded name, including the device identifier row,
            // must be distinct. ChId may be NULL, and among the seed rows only the device row sets
            // it.
            mHelper.ExecQuery("CREATE TABLE [Score] ( [Name] TEXT PRIMARY KEY, [ChId] INT DEFAULT NULL, [Score] BLOB NOT NULL, [Pic] TEXT NOT NULL);");

            // ItemId is the only column bound as a plain value. Every other column, icon included,
            // receives Crypt.Encrypt output from the inserts below. icon's DEFAULT 0 would apply
            // only when an insert leaves it out, which none here do.
            mHelper.ExecQuery("CREATE TABLE [ShopItem] ( [ItemId] INT PRIMARY KEY, [ItemName] BLOB NOT NULL, [icon] INT NOT NULL DEFAULT 0, [PayType] BLOB NOT NULL, [Amount] BLOB NOT NULL, [Cash] BLOB NOT NULL, [Point] BLOB NOT NULL, [Energy] BLOB NOT NULL, [AvatarCount] BLOB NOT NULL, [PremiumCount] BLOB NOT NULL);");

            // Keyed by Grade and Lv together. The seed rows give Grade 1 levels 1 to 5, Grade 2
            // levels 1 to 10 and Grade 3 levels 1 to 20, the same ranges LevelData uses for every
            // CharId.
            mHelper.ExecQuery("CREATE TABLE [GradeLv] ( [Grade] INT NOT NULL, [Lv] INT NOT NULL, [Exp] BLOB NOT NULL, [Xp] BLOB NOT NULL, [Gold] BLOB NOT NULL DEFAULT 0, CONSTRAINT [idx_gradelv_pk] PRIMARY KEY ([Grade], [Lv]));");

            // Only Price is a BLOB; ItemName is TEXT and the inserts below bind it as a plain
            // string.
            mHelper.ExecQuery("CREATE TABLE [GameItem] ( [ItemId] int PRIMARY KEY, [ItemName] TEXT NOT NULL, [Price] BLOB NOT NULL);");

            // Lv and Xp are plain INT columns with defaults 1 and 0, while the balances and
            // timestamps are BLOBs. NextEnergy is the only value column without NOT NULL, though
            // the seed row fills it.
            mHelper.ExecQuery("CREATE TABLE [Gamer] ( [UUID] INT PRIMARY KEY, [Lv] INT NOT NULL DEFAULT 1, [Xp] INT NOT NULL DEFAULT 0, [Booster] BLOB NOT NULL, [Energy] BLOB NOT NULL , [NextEnergy] BLOB, [Point] BLOB NOT NULL, [Cash] BLOB NOT NULL , [LastDailyBonus]BLOB NOT NULL);");

            // A card names a CharId, Grade and Lv that match rows in LevelData and GradeLv. No
            // foreign key is declared, so the database itself does not check that such rows exist.
            // IsDefault defaults to 0.
            mHelper.ExecQuery("CREATE TABLE [GamerCard] ( [CardId] INT PRIMARY KEY, [CharId] INT NOT NULL, [Grade] INT NOT NULL, [Lv] INT NOT NULL DEFAULT 1, [Xp] INT NOT NULL DEFAULT 0, [IsDefault] INT NOT NULL DEFAULT 0);");

            // Shared by every LevelData insert. Values bind by position in the order CharId,
            // Grade, Lv, Damage, Defence, Disposition, Critical, Speed, Cooltime, Special. Each
            // object array must keep that order and hold exactly ten entries: three plain ints
            // followed by seven Crypt.Encrypt results.
            string strLevelDataInsert = @"INSERT INTO 'LevelData' ('CharId','Grade','Lv','Damage','Defence','Disposition','Critical','Speed','Cooltime','Special') VALUES(?,?,?,?,?,?,?,?,?,?)";

            //Level Data Top
            mHelper.ExecQuery(strLevelDataInsert, 
                new object[] { 1, 3, 1, Crypt.Encrypt(75), Crypt.Encrypt(10), Crypt.Encrypt(37), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(15), Crypt.Encrypt(1) });

            // Within a block, Lv rises by one per row. In this Grade 3 list, none of the first six
            // stats ever falls from one level to the next; for example, Damage is 75 at Lv 1 to 3
            // and 100 from Lv 4.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 2, Crypt.Encrypt(75), Crypt.Encrypt(10), Crypt.Encrypt(39), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 3, Crypt.Encrypt(75), Crypt.Encrypt(10), Crypt.Encrypt(39), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(16), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 4, Crypt.Encrypt(100), Crypt.Encrypt(14), Crypt.Encrypt(40), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(16), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 5, Crypt.Encrypt(100), Crypt.Encrypt(15), Crypt.Encrypt(40), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(16), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 6, Crypt.Encrypt(100), Crypt.Encrypt(15), Crypt.Encrypt(45), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(16), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 7, Crypt.Encrypt(100), Crypt.Encrypt(15), Crypt.Encrypt(45), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(16), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 8, Crypt.Encrypt(100), Crypt.Encrypt(15), Crypt.Encrypt(50), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(16), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert,  
                new object[] { 1, 3, 9, Crypt.Encrypt(125), Crypt.Encrypt(15), Crypt.Encrypt(50), Crypt.Encrypt(3), Crypt.Encrypt(5), Crypt.Encrypt(16), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 10, Crypt.Encrypt(125), Crypt.Encrypt(20), Crypt.Encrypt(55), Crypt.Encrypt(3), Crypt.Encrypt(5), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 11, Crypt.Encrypt(125), Crypt.Encrypt(20), Crypt.Encrypt(55), Crypt.Encrypt(3), Crypt.Encrypt(5), Crypt.Encrypt(17), Crypt.Encrypt(1) } );


            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 12, Crypt.Encrypt(125), Crypt.Encrypt(20), Crypt.Encrypt(57), Crypt.Encrypt(3), Crypt.Encrypt(5), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 13, Crypt.Encrypt(150), Crypt.Encrypt(20), Crypt.Encrypt(57), Crypt.Encrypt(4), Crypt.Encrypt(6), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 14, Crypt.Encrypt(150), Crypt.Encrypt(25), Crypt.Encrypt(60), Crypt.Encrypt(4), Crypt.Encrypt(6), Crypt.Encrypt(17), Crypt.Encrypt(1) } );


            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 15, Crypt.Encrypt(150), Crypt.Encrypt(25), Crypt.Encrypt(60), Crypt.Encrypt(4), Crypt.Encrypt(6), Crypt.Encrypt(18), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 16, Crypt.Encrypt(175), Crypt.Encrypt(25), Crypt.Encrypt(65), Crypt.Encrypt(4), Crypt.Encrypt(6), Crypt.Encrypt(18), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 17, Crypt.Encrypt(175), Crypt.Encrypt(30), Crypt.Encrypt(65), Crypt.Encrypt(4), Crypt.Encrypt(7), Crypt.Encrypt(18), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 18, Crypt.Encrypt(200), Crypt.Encrypt(30), Crypt.Encrypt(67), Crypt.Encrypt(4), Crypt.Encrypt(7), Crypt.Encrypt(18), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 19, Crypt.Encrypt(200), Crypt.Encrypt(35), Crypt.Encrypt(67), Crypt.Encrypt(4), Crypt.Encrypt(7), Crypt.Encrypt(19), Crypt.Encrypt(1) } );

            // Lv 20 is the last Grade 3 level for CharId 1, matching the last Grade 3 row in
            // GradeLv.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 3, 20, Crypt.Encrypt(250), Crypt.Encrypt(50), Crypt.Encrypt(70), Crypt.Encrypt(4), Crypt.Encrypt(9), Crypt.Encrypt(19), Crypt.Encrypt(1) } );

            //Level Data devil

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 1, Crypt.Encrypt(25), Crypt.Encrypt(5), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0) } );

            // In every Grade 1 and Grade 2 block, Lv 1 and Lv 2 store Special 0 and all higher
            // levels store 1. Every Grade 3 row stores Special 1.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 2, Crypt.Encrypt(25), Crypt.Encrypt(5), Crypt.Encrypt(30), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 3, Crypt.Encrypt(50), Crypt.Encrypt(7), Crypt.Encrypt(30), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 4, Crypt.Encrypt(50), Crypt.Encrypt(7), Crypt.Encrypt(35), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 5, Crypt.Encrypt(50), Crypt.Encrypt(7), Crypt.Encrypt(35), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 6, Crypt.Encrypt(50), Crypt.Encrypt(10), Crypt.Encrypt(37), Crypt.Encrypt(2), Crypt.Encrypt(3), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            // Grade 2 Lv 7 to 10 repeat the stats of Grade 3 Lv 1 to 4 for this CharId, value for
            // value. This row's 75, 10, 37, 3, 3, 15, 1 equals Grade 3 Lv 1. The same overlap
            // holds for CharId 2 and 3, so editing only one side of a pair puts the two out of
            // step.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 7, Crypt.Encrypt(75), Crypt.Encrypt(10), Crypt.Encrypt(37), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 8, Crypt.Encrypt(75), Crypt.Encrypt(10), Crypt.Encrypt(39), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 9, Crypt.Encrypt(75), Crypt.Encrypt(10), Crypt.Encrypt(39), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(16), Crypt.Encrypt(1) } );

            // Lv 10 is the top Grade 2 level for each CharId. Its stats, 100, 14, 40, 3, 4, 16, 1,
            // are the same as Grade 3 Lv 4 above.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 2, 10, Crypt.Encrypt(100), Crypt.Encrypt(14), Crypt.Encrypt(40), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(16), Crypt.Encrypt(1) } ); 



            //Level Data devil finished

            //Level Data Santa
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 1, 1, Crypt.Encrypt(25), Crypt.Encrypt(0), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0) } );

            // Grade 1 blocks are the shortest, Lv 1 to 5. This one keeps Defence at 0 for its
            // first two levels, then 5, 5 and 10.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 1, 2, Crypt.Encrypt(30), Crypt.Encrypt(0), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 1, 3, Crypt.Encrypt(30), Crypt.Encrypt(5), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 1, 4, Crypt.Encrypt(40), Crypt.Encrypt(5), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 1, 1, 5, Crypt.Encrypt(50), Crypt.Encrypt(10), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(15), Crypt.Encrypt(1) } );
            //Level Data Santa finished


            //Level Data Super man 
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 1, Crypt.Encrypt(125), Crypt.Encrypt(14), Crypt.Encrypt(25), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            // CharId 2 repeats the three-grade layout of CharId 1 with its own numbers: 20 rows
            // for Grade 3, then 10 for Grade 2, then 5 for Grade 1.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 2, Crypt.Encrypt(125), Crypt.Encrypt(14), Crypt.Encrypt(27), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 3, Crypt.Encrypt(125), Crypt.Encrypt(14), Crypt.Encrypt(27), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 4, Crypt.Encrypt(150), Crypt.Encrypt(17), Crypt.Encrypt(30), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 5, Crypt.Encrypt(150), Crypt.Encrypt(17), Crypt.Encrypt(30), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 6, Crypt.Encrypt(150), Crypt.Encrypt(17), Crypt.Encrypt(35), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 7, Crypt.Encrypt(150), Crypt.Encrypt(17), Crypt.Encrypt(35), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 8, Crypt.Encrypt(150), Crypt.Encrypt(17), Crypt.Encrypt(35), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 9, Crypt.Encrypt(150), Crypt.Encrypt(22), Crypt.Encrypt(37), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(14), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 10, Crypt.Encrypt(175), Crypt.Encrypt(22), Crypt.Encrypt(37), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(14), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 11, Crypt.Encrypt(175), Crypt.Encrypt(22), Crypt.Encrypt(40), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(14), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 12, Crypt.Encrypt(175), Crypt.Encrypt(22), Crypt.Encrypt(40), Crypt.Encrypt(3), Crypt.Encrypt(4), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 13, Crypt.Encrypt(200), Crypt.Encrypt(27), Crypt.Encrypt(40), Crypt.Encrypt(4), Crypt.Encrypt(4), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 14, Crypt.Encrypt(200), Crypt.Encrypt(27), Crypt.Encrypt(45), Crypt.Encrypt(4), Crypt.Encrypt(4), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 15, Crypt.Encrypt(200), Crypt.Encrypt(27), Crypt.Encrypt(45), Crypt.Encrypt(4), Crypt.Encrypt(4), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 16, Crypt.Encrypt(250), Crypt.Encrypt(32), Crypt.Encrypt(45), Crypt.Encrypt(4), Crypt.Encrypt(5), Crypt.Encrypt(15), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 17, Crypt.Encrypt(250), Crypt.Encrypt(32), Crypt.Encrypt(50), Crypt.Encrypt(4), Crypt.Encrypt(5), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 18, Crypt.Encrypt(250), Crypt.Encrypt(37), Crypt.Encrypt(50), Crypt.Encrypt(4), Crypt.Encrypt(5), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 19, Crypt.Encrypt(250), Crypt.Encrypt(37), Crypt.Encrypt(55), Crypt.Encrypt(4), Crypt.Encrypt(6), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            // Lv 20 differs from Lv 19 only in Defence, which rises from 37 to 55.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 3, 20, Crypt.Encrypt(250), Crypt.Encrypt(55), Crypt.Encrypt(55), Crypt.Encrypt(4), Crypt.Encrypt(6), Crypt.Encrypt(17), Crypt.Encrypt(1) } );
            //Level Data Super man finished
            

            //Level Data Luna
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 1, Crypt.Encrypt(50), Crypt.Encrypt(7), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 2, Crypt.Encrypt(50), Crypt.Encrypt(7), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 3, Crypt.Encrypt(100), Crypt.Encrypt(12), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(12), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 4, Crypt.Encrypt(100), Crypt.Encrypt(12), Crypt.Encrypt(25), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(12), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 5, Crypt.Encrypt(100), Crypt.Encrypt(12), Crypt.Encrypt(25), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(12), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 6, Crypt.Encrypt(125), Crypt.Encrypt(14), Crypt.Encrypt(25), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(12), Crypt.Encrypt(1) } );

            // First of the four rows that equal Grade 3 Lv 1 to 4 of CharId 2. This one stores
            // 125, 14, 25, 2, 2, 13, 1, the same as Grade 3 Lv 1.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 7, Crypt.Encrypt(125), Crypt.Encrypt(14), Crypt.Encrypt(25), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 8, Crypt.Encrypt(125), Crypt.Encrypt(14), Crypt.Encrypt(27), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 9, Crypt.Encrypt(125), Crypt.Encrypt(14), Crypt.Encrypt(27), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(13), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 2, 10, Crypt.Encrypt(150), Crypt.Encrypt(17), Crypt.Encrypt(30), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(13), Crypt.Encrypt(1) } );
            //Level Data Luna finished


            //Level Data Test
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 1, 1, Crypt.Encrypt(50), Crypt.Encrypt(0), Crypt.Encrypt(10), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0) } );

            // The rows under this label are ordinary LevelData rows keyed CharId 2, Grade 1, Lv 1
            // to 5, stored the same way as every other block.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 1, 2, Crypt.Encrypt(60), Crypt.Encrypt(0), Crypt.Encrypt(10), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 1, 3, Crypt.Encrypt(70), Crypt.Encrypt(7), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 1, 4, Crypt.Encrypt(80), Crypt.Encrypt(7), Crypt.Encrypt(20), Crypt.Encrypt(2), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 2, 1, 5, Crypt.Encrypt(100), Crypt.Encrypt(12), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(2), Crypt.Encrypt(12), Crypt.Encrypt(1) } );
            //Level Data Test finished


            //Level Data Hulk
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 1, Crypt.Encrypt(65), Crypt.Encrypt(7), Crypt.Encrypt(40), Crypt.Encrypt(4), Crypt.Encrypt(3), Crypt.Encrypt(19), Crypt.Encrypt(1) } );

            // CharId 3's Grade 3 list peaks at Damage 180 at Lv 20, lower than the 250 reached by
            // CharId 1 and 2. Its Cooltime, 19 to 23, is the highest of the three characters;
            // CharId 1 runs 15 to 19 and CharId 2 runs 13 to 17.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 2, Crypt.Encrypt(85), Crypt.Encrypt(7), Crypt.Encrypt(45), Crypt.Encrypt(4), Crypt.Encrypt(3), Crypt.Encrypt(19), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 3, Crypt.Encrypt(85), Crypt.Encrypt(7), Crypt.Encrypt(45), Crypt.Encrypt(4), Crypt.Encrypt(3), Crypt.Encrypt(19), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 4, Crypt.Encrypt(90), Crypt.Encrypt(10), Crypt.Encrypt(50), Crypt.Encrypt(4), Crypt.Encrypt(4), Crypt.Encrypt(20), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 5, Crypt.Encrypt(90), Crypt.Encrypt(10), Crypt.Encrypt(50), Crypt.Encrypt(5), Crypt.Encrypt(4), Crypt.Encrypt(20), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 6, Crypt.Encrypt(90), Crypt.Encrypt(10), Crypt.Encrypt(55), Crypt.Encrypt(5), Crypt.Encrypt(4), Crypt.Encrypt(20), Crypt.Encrypt(1) } );


            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 7, Crypt.Encrypt(90), Crypt.Encrypt(10), Crypt.Encrypt(55), Crypt.Encrypt(5), Crypt.Encrypt(4), Crypt.Encrypt(20), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 8, Crypt.Encrypt(120), Crypt.Encrypt(15), Crypt.Encrypt(57), Crypt.Encrypt(5), Crypt.Encrypt(4), Crypt.Encrypt(20), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 9, Crypt.Encrypt(120), Crypt.Encrypt(15), Crypt.Encrypt(57), Crypt.Encrypt(5), Crypt.Encrypt(5), Crypt.Encrypt(21), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 10, Crypt.Encrypt(120), Crypt.Encrypt(15), Crypt.Encrypt(60), Crypt.Encrypt(5), Crypt.Encrypt(5), Crypt.Encrypt(21), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 11, Crypt.Encrypt(120), Crypt.Encrypt(15), Crypt.Encrypt(60), Crypt.Encrypt(5), Crypt.Encrypt(5), Crypt.Encrypt(21), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 12, Crypt.Encrypt(120), Crypt.Encrypt(20), Crypt.Encrypt(65), Crypt.Encrypt(5), Crypt.Encrypt(5), Crypt.Encrypt(21), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 13, Crypt.Encrypt(140), Crypt.Encrypt(20), Crypt.Encrypt(65), Crypt.Encrypt(5), Crypt.Encrypt(6), Crypt.Encrypt(21), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 14, Crypt.Encrypt(140), Crypt.Encrypt(20), Crypt.Encrypt(67), Crypt.Encrypt(5), Crypt.Encrypt(6), Crypt.Encrypt(22), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 15, Crypt.Encrypt(140), Crypt.Encrypt(20), Crypt.Encrypt(70), Crypt.Encrypt(5), Crypt.Encrypt(6), Crypt.Encrypt(22), Crypt.Encrypt(1) } );


            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 16, Crypt.Encrypt(160), Crypt.Encrypt(25), Crypt.Encrypt(70), Crypt.Encrypt(6), Crypt.Encrypt(6), Crypt.Encrypt(22), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 17, Crypt.Encrypt(160), Crypt.Encrypt(25), Crypt.Encrypt(75), Crypt.Encrypt(6), Crypt.Encrypt(7), Crypt.Encrypt(22), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 18, Crypt.Encrypt(160), Crypt.Encrypt(25), Crypt.Encrypt(75), Crypt.Encrypt(6), Crypt.Encrypt(7), Crypt.Encrypt(22), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 19, Crypt.Encrypt(180), Crypt.Encrypt(30), Crypt.Encrypt(80), Crypt.Encrypt(6), Crypt.Encrypt(8), Crypt.Encrypt(23), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 3, 20, Crypt.Encrypt(180), Crypt.Encrypt(30), Crypt.Encrypt(80), Crypt.Encrypt(6), Crypt.Encrypt(9), Crypt.Encrypt(23), Crypt.Encrypt(1) } );
            //Level Data Hulk finished


            //Level Data Ed
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 1, Crypt.Encrypt(20), Crypt.Encrypt(0), Crypt.Encrypt(20), Crypt.Encrypt(3), Crypt.Encrypt(1), Crypt.Encrypt(12), Crypt.Encrypt(0) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 2, Crypt.Encrypt(25), Crypt.Encrypt(3), Crypt.Encrypt(20), Crypt.Encrypt(3), Crypt.Encrypt(1), Crypt.Encrypt(12), Crypt.Encrypt(0) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 3, Crypt.Encrypt(30), Crypt.Encrypt(3), Crypt.Encrypt(30), Crypt.Encrypt(3), Crypt.Encrypt(2), Crypt.Encrypt(12), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 4, Crypt.Encrypt(40), Crypt.Encrypt(5), Crypt.Encrypt(30), Crypt.Encrypt(3), Crypt.Encrypt(2), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 5, Crypt.Encrypt(40), Crypt.Encrypt(5), Crypt.Encrypt(30), Crypt.Encrypt(3), Crypt.Encrypt(2), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 6, Crypt.Encrypt(65), Crypt.Encrypt(5), Crypt.Encrypt(40), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(17), Crypt.Encrypt(1) } );

            // Start of CharId 3's overlap: this Grade 2 Lv 7 row equals Grade 3 Lv 1 (65, 7, 40,
            // 4, 3, 19, 1), and Lv 8 to 10 match Grade 3 Lv 2 to 4.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 7, Crypt.Encrypt(65), Crypt.Encrypt(7), Crypt.Encrypt(40), Crypt.Encrypt(4), Crypt.Encrypt(3), Crypt.Encrypt(19), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 8, Crypt.Encrypt(85), Crypt.Encrypt(7), Crypt.Encrypt(45), Crypt.Encrypt(4), Crypt.Encrypt(3), Crypt.Encrypt(19), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 9, Crypt.Encrypt(85), Crypt.Encrypt(7), Crypt.Encrypt(45), Crypt.Encrypt(4), Crypt.Encrypt(3), Crypt.Encrypt(19), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 2, 10, Crypt.Encrypt(90), Crypt.Encrypt(10), Crypt.Encrypt(50), Crypt.Encrypt(4), Crypt.Encrypt(4), Crypt.Encrypt(20), Crypt.Encrypt(1) } );
            //Level Data Ed finished


            //Level Data One
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 1, 1, Crypt.Encrypt(20), Crypt.Encrypt(0), Crypt.Encrypt(2), Crypt.Encrypt(3), Crypt.Encrypt(1), Crypt.Encrypt(12), Crypt.Encrypt(0) } );

            // The block labelled One holds CharId 3, Grade 1. Its Disposition stays at 2 or 3
            // across all five levels.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 1, 2, Crypt.Encrypt(20), Crypt.Encrypt(0), Crypt.Encrypt(2), Crypt.Encrypt(3), Crypt.Encrypt(1), Crypt.Encrypt(12), Crypt.Encrypt(0) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 1, 3, Crypt.Encrypt(25), Crypt.Encrypt(3), Crypt.Encrypt(2), Crypt.Encrypt(3), Crypt.Encrypt(1), Crypt.Encrypt(12), Crypt.Encrypt(1) } );

            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 1, 4, Crypt.Encrypt(30), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(2), Crypt.Encrypt(12), Crypt.Encrypt(1) } );

            // Lv 5 ends the LevelData seed. Each CharId has 20 + 10 + 5 = 35 rows, 105 in all.
            mHelper.ExecQuery( strLevelDataInsert, 
                new object[] { 3, 1, 5, Crypt.Encrypt(40), Crypt.Encrypt(5), Crypt.Encrypt(3), Crypt.Encrypt(3), Crypt.Encrypt(2), Crypt.Encrypt(17), Crypt.Encrypt(1) } );
            //Level Data One finished

            mHelper.ExecQuery( @"INSERT INTO 'Score' ('Name','ChId','Score','Pic') VALUES (?,?,?,?)",
                new object[] { SystemInfo.deviceUniqueIdentifier, 1, Crypt.Encrypt(0), string.Empty} );


            // The thirty named rows use this statement, which leaves ChId out so it takes its
            // DEFAULT NULL. Only the device row inserted just above sets ChId, to 1, and it stores
            // Pic as an empty string.
            string insertStatement = @"INSERT INTO 'Score' ('Name','Score','Pic') VALUES (?,?,?)";

            // Scores rise by 300 per row, from 300 here to 9000 for the thirtieth name. Each Pic
            // code follows the row's position, Pic001 to Pic030. Names are the primary key, so a
            // row reusing a name already present aborts the build.
            mHelper.ExecQuery( insertStatement, new object[] { "SnowMan", Crypt.Encrypt(300), "Pic001" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Luna", Crypt.Encrypt(600), "Pic002" } );
            mHelper.ExecQuery( insertStatement, new object[] { "ZomB", Crypt.Encrypt(900), "Pic003" } );
            mHelper.ExecQuery( insertStatement, new object[] { "MichaelSon", Crypt.Encrypt(1200), "Pic004" } );
            mHelper.ExecQuery( insertStatement, new object[] { "LazyDog", Crypt.Encrypt(1500), "Pic005" } );
            mHelper.ExecQuery( insertStatement, new object[] { "LuckyClover", Crypt.Encrypt(1800), "Pic006" } );
            mHelper.ExecQuery( insertStatement, new object[] { "KingSlime", Crypt.Encrypt(2100), "Pic007" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Otaku", Crypt.Encrypt(2400), "Pic008" } );
            mHelper.ExecQuery( insertStatement, new object[] { "SlumpCat", Crypt.Encrypt(2700), "Pic009" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Robocap", Crypt.Encrypt(3000), "Pic010" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Snake", Crypt.Encrypt(3300), "Pic011" } );
            mHelper.ExecQuery( insertStatement, new object[] { "LittleHippo", Crypt.Encrypt(3600), "Pic012" } );
            mHelper.ExecQuery( insertStatement, new object[] { "IceCake", Crypt.Encrypt(3900), "Pic013" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Elf", Crypt.Encrypt(4200), "Pic014" } );
            mHelper.ExecQuery( insertStatement, new object[] { "PigMagnet", Crypt.Encrypt(4500), "Pic015" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Turtle", Crypt.Encrypt(4800), "Pic016" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Brain", Crypt.Encrypt(5100), "Pic017" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Spider", Crypt.Encrypt(5400), "Pic018" } );
            mHelper.ExecQuery( insertStatement, new object[] { "FullMetalSlug", Crypt.Encrypt(5700), "Pic019" } );
            mHelper.ExecQuery( insertStatement, new object[] { "OTL", Crypt.Encrypt(6000), "Pic020" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Bugger", Crypt.Encrypt(6300), "Pic021" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Sandwich", Crypt.Encrypt(6600), "Pic022" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Mafia", Crypt.Encrypt(6900), "Pic023" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Fairy", Crypt.Encrypt(7200), "Pic024" } );
            mHelper.ExecQuery( insertStatement, new object[] { "BestGentleman", Crypt.Encrypt(7500), "Pic025" } );
            mHelper.ExecQuery( insertStatement, new object[] { "ChanceCard", Crypt.Encrypt(7800), "Pic026" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Doctor Ha", Crypt.Encrypt(8100), "Pic027" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Pumpkin", Crypt.Encrypt(8400), "Pic028" } );
            mHelper.ExecQuery( insertStatement, new object[] { "Ghost", Crypt.Encrypt(8700), "Pic029" } );
            // Last named row: 30 × 300 = 9000, the highest seeded score.
            mHelper.ExecQuery( insertStatement, new object[] { "Morph", Crypt.Encrypt(9000), "Pic030" } );


           
            // Ten positional values in the order ItemId, ItemName, icon, PayType, Amount, Cash,
            // Point, Energy, AvatarCount, PremiumCount. In every seeded row exactly one of Cash,
            // Point, Energy, AvatarCount and PremiumCount is non-zero, and that column sets the
            // item's group.
            string strShopItemInsert = @"INSERT INTO 'ShopItem' ('ItemId','ItemName','icon','PayType','Amount','Cash','Point','Energy','AvatarCount','PremiumCount') VALUES (?,?,?,?,?,?,?,?,?,?)";

            // Items 1 to 6 use PayType 0 and pass Amount as a double literal such as 2.99, while
            // later rows pass ints. They grant their quantity through Cash, which equals the
            // number in ItemName: 20, 30, 50, 100, 330 and 600.
            mHelper.ExecQuery( strShopItemInsert, new object[] {1, Crypt.Encrypt("Crystal 20"),Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(2.99), Crypt.Encrypt(20), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] {2, Crypt.Encrypt("Crystal 30"), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(4.99), Crypt.Encrypt(30), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] {3, Crypt.Encrypt("Crystal 50"), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(9.99), Crypt.Encrypt(50), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] {4, Crypt.Encrypt("Crystal 100"), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(29.99), Crypt.Encrypt(100), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] {5, Crypt.Encrypt("Crystal 330"), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(49.99), Crypt.Encrypt(330), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] {6, Crypt.Encrypt("Crystal 600"), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(99.99), Crypt.Encrypt(600), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );

            // Items 7 to 12 use PayType 1 and grant Point. Here Amount 10 yields Point 5000, or
            // 500 per unit of Amount.
            mHelper.ExecQuery( strShopItemInsert, new object[] { 7, Crypt.Encrypt("5000 Gold"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0), Crypt.Encrypt(5000), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 8, Crypt.Encrypt("10000 Gold"), Crypt.Encrypt(0), Crypt.Encrypt(1),  Crypt.Encrypt(20), Crypt.Encrypt(0), Crypt.Encrypt(10000), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 9, Crypt.Encrypt("25000 Gold"), Crypt.Encrypt(0), Crypt.Encrypt(1),  Crypt.Encrypt(50), Crypt.Encrypt(0), Crypt.Encrypt(25000), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            // ItemName and Point are separate columns, and from this row on they differ. This row
            // stores 53000 under a 50000 label, and the next two store 168000 and 300000 under
            // 150000 and 250000. Per unit of Amount these give 530, 560 and 600.
            mHelper.ExecQuery( strShopItemInsert, new object[] { 10, Crypt.Encrypt("50000 Gold"), Crypt.Encrypt(0), Crypt.Encrypt(1),  Crypt.Encrypt(100), Crypt.Encrypt(0), Crypt.Encrypt(53000), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 11, Crypt.Encrypt("150000 Gold"), Crypt.Encrypt(0), Crypt.Encrypt(1),  Crypt.Encrypt(300), Crypt.Encrypt(0), Crypt.Encrypt(168000), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 12, Crypt.Encrypt("250000 Gold"), Crypt.Encrypt(0), Crypt.Encrypt(1),  Crypt.Encrypt(500), Crypt.Encrypt(0), Crypt.Encrypt(300000), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            
            // Items 13 to 18 also use PayType 1 and grant Energy. Energy equals the number in
            // ItemName for every row except item 18.
            mHelper.ExecQuery( strShopItemInsert, new object[] { 13, Crypt.Encrypt("Can 5"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(5), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(5), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 14, Crypt.Encrypt("Can 10"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(10), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(10), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 15, Crypt.Encrypt("Can 20"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(20), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(20), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 16, Crypt.Encrypt("Can 40"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(30), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(40), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 17, Crypt.Encrypt("Can 75"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(50), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(75), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            // Item 18 is labelled Can 100 but stores Energy 150 for Amount 100.
            mHelper.ExecQuery( strShopItemInsert, new object[] { 18, Crypt.Encrypt("Can 100"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(100), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(150), Crypt.Encrypt(0), Crypt.Encrypt(0) } );
            
            // Items 19 to 21 are the only PayType 2 rows and grant AvatarCount. The 10- and
            // 30-piece packs store 11 and 35, the same counts the premium packs below store as
            // PremiumCount.
            mHelper.ExecQuery( strShopItemInsert, new object[] { 19, Crypt.Encrypt("Card Pack (5pcs)"), Crypt.Encrypt(0), Crypt.Encrypt(2), Crypt.Encrypt(5000), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(5), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 20, Crypt.Encrypt("Card Pack (10pcs)"), Crypt.Encrypt(0), Crypt.Encrypt(2), Crypt.Encrypt(10000), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(11), Crypt.Encrypt(0) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 21, Crypt.Encrypt("Card Pack (30pcs)"), Crypt.Encrypt(0), Crypt.Encrypt(2), Crypt.Encrypt(30000), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(35), Crypt.Encrypt(0) } );

            // The premium packs use PayType 1 and grant PremiumCount values of 5, 11 and 35.
            mHelper.ExecQuery( strShopItemInsert, new object[] { 22, Crypt.Encrypt("Premium Pack (5pcs)"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(50), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(5) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 23, Crypt.Encrypt("Premium Pack (10pcs)"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(100), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(11) } );
            mHelper.ExecQuery( strShopItemInsert, new object[] { 24, Crypt.Encrypt("Premium Pack (30pcs)"), Crypt.Encrypt(0), Crypt.Encrypt(1), Crypt.Encrypt(240), Crypt.Encrypt(0),Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(0), Crypt.Encrypt(35) } );

            // Five positional values: Grade and Lv plain, then Exp, Xp and Gold each passed
            // through Crypt.Encrypt. Grade and Lv form the primary key, so each pair may appear
            // only once.
            string strGradeLvInsert = @"Insert Into 'GradeLv'('Grade','Lv','Exp','Xp','Gold') Values (?,?,?,?,?)";

            // Within every grade, Exp, Xp and Gold grow with each level. Grade 1 runs Lv 1 to 5
            // with Exp 4, 6, 8, 12 and 17.
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 1,	1, Crypt.Encrypt(4),	Crypt.Encrypt(10),	Crypt.Encrypt(40)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 1,	2, Crypt.Encrypt(6),	Crypt.Encrypt(13),	Crypt.Encrypt(60)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 1,	3,	Crypt.Encrypt(8), Crypt.Encrypt(17),	Crypt.Encrypt(80)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 1,	4,	Crypt.Encrypt(12),	Crypt.Encrypt(22),	Crypt.Encrypt(120)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 1,	5,	Crypt.Encrypt(17),	Crypt.Encrypt(29),	Crypt.Encrypt(170)} );

            // Grade 2 starts its own curve at Exp 12, Xp 30 and Gold 80. It runs to Lv 10, the
            // same ten levels that LevelData defines for Grade 2.
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	1,	Crypt.Encrypt(12),	Crypt.Encrypt(30),	Crypt.Encrypt(80)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	2,	Crypt.Encrypt(18),	Crypt.Encrypt(39),	Crypt.Encrypt(120)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	3,	Crypt.Encrypt(25),	Crypt.Encrypt(51),	Crypt.Encrypt(180)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	4,	Crypt.Encrypt(36),	Crypt.Encrypt(66),	Crypt.Encrypt(250)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	5,	Crypt.Encrypt(51),	Crypt.Encrypt(86),	Crypt.Encrypt(360)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	6,	Crypt.Encrypt(72),	Crypt.Encrypt(111),	Crypt.Encrypt(510)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	7,	Crypt.Encrypt(101), Crypt.Encrypt(145),	Crypt.Encrypt(710)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	8,	Crypt.Encrypt(141),	Crypt.Encrypt(188),	Crypt.Encrypt(990)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	9,	Crypt.Encrypt(196), Crypt.Encrypt(245),	Crypt.Encrypt(1370)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 2,	10, Crypt.Encrypt(270),	Crypt.Encrypt(318),	Crypt.Encrypt(1890)} );

            // Grade 3 starts at Gold 60, below Grade 2's Lv 1 value of 80. Gold therefore rises
            // only within a grade, not from one grade to the next.
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	1,	Crypt.Encrypt(20),	Crypt.Encrypt(50),	Crypt.Encrypt(60)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	2,	Crypt.Encrypt(29),	Crypt.Encrypt(65),	Crypt.Encrypt(90)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	3,	Crypt.Encrypt(42),	Crypt.Encrypt(85),	Crypt.Encrypt(130)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	4,	Crypt.Encrypt(60),	Crypt.Encrypt(110),	Crypt.Encrypt(180)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	5,	Crypt.Encrypt(86),	Crypt.Encrypt(143),	Crypt.Encrypt(260)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	6,	Crypt.Encrypt(121),	Crypt.Encrypt(186),	Crypt.Encrypt(360)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	7,	Crypt.Encrypt(169), Crypt.Encrypt(241),	Crypt.Encrypt(510)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	8,	Crypt.Encrypt(235),	Crypt.Encrypt(314),	Crypt.Encrypt(710)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	9,	Crypt.Encrypt(326), Crypt.Encrypt(408),	Crypt.Encrypt(980)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	10,	Crypt.Encrypt(451), Crypt.Encrypt(530),	Crypt.Encrypt(1350)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	11,	Crypt.Encrypt(620), Crypt.Encrypt(689),	Crypt.Encrypt(1860)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	12,	Crypt.Encrypt(815), Crypt.Encrypt(896),	Crypt.Encrypt(2450)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	13,	Crypt.Encrypt(1072), Crypt.Encrypt(1165),	Crypt.Encrypt(3220)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	14,	Crypt.Encrypt(1408), Crypt.Encrypt(1514),	Crypt.Encrypt(4230)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	15,	Crypt.Encrypt(1851), Crypt.Encrypt(1969),	Crypt.Encrypt(5550)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	16,	Crypt.Encrypt(2431), Crypt.Encrypt(2559),	Crypt.Encrypt(7290)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	17,	Crypt.Encrypt(3194), Crypt.Encrypt(3327),	Crypt.Encrypt(9580)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	18,	Crypt.Encrypt(4195), Crypt.Encrypt(4325),	Crypt.Encrypt(12590)} );
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	19,	Crypt.Encrypt(5510), Crypt.Encrypt(5623),	Crypt.Encrypt(16530)} );
            // Lv 20 is the last GradeLv row, with Exp 7237, Xp 7310 and Gold 21710. No seed row
            // exists for any Grade 3 level above 20 or any grade above 3.
            mHelper.ExecQuery( strGradeLvInsert, new object[] { 3,	20,	Crypt.Encrypt(7237), Crypt.Encrypt(7310),	Crypt.Encrypt(21710)} ); 

            // Three positional values; only Price goes through Crypt.Encrypt, and ItemName is
            // bound as the plain text code.
            string strGameItemInsert = @"Insert Into 'GameItem'('ItemId','ItemName','Price') Values(?,?,?)";

            // Prices range from 200 for item 2 to 1000 for item 1. ItemId is the primary key, so
            // ids 1 to 4 may not repeat.
            mHelper.ExecQuery( strGameItemInsert, new object[] {1, "H", Crypt.Encrypt(1000) } );
            mHelper.ExecQuery( strGameItemInsert, new object[] {2, "SH", Crypt.Encrypt(200) } );
            mHelper.ExecQuery( strGameItemInsert, new object[] {3, "SP", Crypt.Encrypt(800) } );
            mHelper.ExecQuery( strGameItemInsert, new object[] {4, "SJ", Crypt.Encrypt(600) } );

            // Seeds the single player row: UUID 1, Lv 1 and Xp 0 are literals in the SQL, and the
            // six placeholders bind in order. Those are Booster 0, Energy 5, NextEnergy as an
            // encrypted empty string, Point 3000, Cash 0, and LastDailyBonus. LastDailyBonus is
            // DateTime.Now minus one day, formatted with a 24-hour clock before encryption, so a
            // build at 14:05 stores 14:05 of the day before. The value is local time, not UTC.
            mHelper.ExecQuery( @"INSERT INTO 'Gamer' ('UUID','Lv','Xp','Booster','Energy','NextEnergy','Point','Cash','LastDailyBonus') VALUES (1,1,0,?,?,?,?,?,?)", 
                                    new object[] { Crypt.Encrypt(0) , Crypt.Encrypt(5), Crypt.Encrypt(String.Empty), Crypt.Encrypt(3000), Crypt.Encrypt(0), Crypt.Encrypt(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss")) } );

            // Gives the player one starting card, CardId 1, for CharId 1 at Grade 1 Lv 1 with
            // IsDefault 1. The LevelData row (1, 1, 1) and the GradeLv row (1, 1) seeded above
            // match exactly that combination. This statement takes no parameters, so every value
            // is a plain literal.
            mHelper.ExecQuery( @"INSERT INTO 'GamerCard' ('CardId','CharId','Grade','Lv','Xp','IsDefault') VALUES (1,1,1,1,0,1)" );
        }
        catch( Exception )
        {
            // Any exception from opening, creating or inserting lands here and is discarded. The
            // caller gets only false, with no message or exception to say which statement failed.
            return false;
        }
        finally
        {
            // Runs after both the success path and the catch, so the helper opened at the top is
            // closed before Build returns either value.
            mHelper.Close();
        }

        // Reached only when the try block finished without an exception, that is, after all seven
        // tables were created and every seed statement ran.
        return true;
    }
}
