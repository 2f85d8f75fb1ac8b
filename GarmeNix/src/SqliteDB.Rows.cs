namespace GarmeNix
{
    public partial class SqliteDB
    {
        /// <summary>Deletes the row of the item's table that has the item's primary key.</summary>
        public int Delete<T>(T item) => db.Delete(item);

        /// <summary>Runs a statement that returns no rows; gives the number of rows it changed.</summary>
        public int ExecuteNonQuery(string sql) => db.Execute(sql);
    }
}
