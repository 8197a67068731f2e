// Stand-in of SQLite.Net-PCL (not served here): its connection, connection string, platform and mapping
// attributes, handing on to the served sqlite-net-pcl, which does the database work.
using System;

namespace SQLite.Net.Interop
{
    public interface ISQLitePlatform
    {
    }
}

namespace SQLite.Net.Platform.WinRT
{
    /// <summary>
    /// Empty here, so it carries no native SQLite calls as the SQLite.Net-PCL WinRT platform does;
    /// it only fills the connection's first argument.
    /// </summary>
    public class SQLitePlatformWinRT : SQLite.Net.Interop.ISQLitePlatform
    {
    }
}

namespace SQLite.Net
{
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Reflection;
    using global::SQLite;
    using SQLite.Net.Interop;

    public class SQLiteConnectionString : global::SQLite.SQLiteConnectionString
    {
        public SQLiteConnectionString(string databasePath, bool storeDateTimeAsTicks)
            : base(databasePath, storeDateTimeAsTicks)
        {
        }
    }

    /// <summary>
    /// sqlite-net reads only its own Column, PrimaryKey and AutoIncrement attributes, so the mapping of a type
    /// is made here first: the property named Id is the auto-increment key (as every [PrimaryKey,
    /// AutoIncrement] of this code is), and a [Column] name replaces the property name.
    /// </summary>
    public class SQLiteConnectionWithLock : global::SQLite.SQLiteConnectionWithLock
    {
        private static readonly PropertyInfo columnName = typeof(TableMapping.Column).GetProperty("Name");

        /// <summary>
        /// The platform argument is ignored here: SQLite.Net-PCL makes its native calls through it,
        /// while this connection leaves all database work to the served sqlite-net-pcl base class.
        /// </summary>
        public SQLiteConnectionWithLock(ISQLitePlatform sqlitePlatform, SQLiteConnectionString connectionString)
            : base(connectionString)
        {
        }

        public new int CreateTable<T>(CreateFlags createFlags = CreateFlags.None)
        {
            Map(typeof(T));
            return (int)base.CreateTable<T>(createFlags);
        }

        public new int Insert(object obj)
        {
            Map(obj.GetType());
            return base.Insert(obj);
        }

        public new int InsertOrReplace(object obj)
        {
            Map(obj.GetType());
            return base.InsertOrReplace(obj);
        }

        public new int Update(object obj)
        {
            Map(obj.GetType());
            return base.Update(obj);
        }

        public new T Find<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            Map(typeof(T));
            return base.Find(predicate);
        }

        public new TableQuery<T> Table<T>() where T : new()
        {
            Map(typeof(T));
            return base.Table<T>();
        }

        public new List<T> Query<T>(string query, params object[] args) where T : new()
        {
            Map(typeof(T));
            return base.Query<T>(query, args);
        }

        public new int Delete<T>(object primaryKey)
        {
            Map(typeof(T));
            return base.Delete<T>(primaryKey);
        }

        public new int DeleteAll<T>()
        {
            Map(typeof(T));
            return base.DeleteAll<T>();
        }

        private void Map(Type type)
        {
            foreach (var column in GetMapping(type, CreateFlags.ImplicitPK | CreateFlags.AutoIncPK).Columns)
            {
                var attribute = column.PropertyInfo.GetCustomAttribute<SQLite.Net.Attributes.ColumnAttribute>();
                if (attribute != null)
                {
                    columnName.SetValue(column, attribute.Name);
                }
            }
        }
    }
}

namespace SQLite.Net.Attributes
{
    public class TableAttribute : global::SQLite.TableAttribute
    {
        public TableAttribute(string name)
            : base(name)
        {
        }
    }

    public class ColumnAttribute : global::SQLite.ColumnAttribute
    {
        public ColumnAttribute(string name)
            : base(name)
        {
        }
    }

    public class PrimaryKeyAttribute : global::SQLite.PrimaryKeyAttribute
    {
    }

    public class AutoIncrementAttribute : global::SQLite.AutoIncrementAttribute
    {
    }

    public class IndexedAttribute : global::SQLite.IndexedAttribute
    {
    }

    public class IgnoreAttribute : global::SQLite.IgnoreAttribute
    {
    }
}
