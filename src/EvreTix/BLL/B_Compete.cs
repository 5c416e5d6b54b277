namespace EvreTix.BLL
{
    /// <summary>
    /// Auction listings (table Compete).
    /// </summary>
    public class B_Compete
    {
        public EvreTix.Model.M_Compete GetSelect(int id)
        {
            return DBHelper.Fill<EvreTix.Model.M_Compete>(DBHelper.Query("SELECT * FROM Compete WHERE ID = @p0", id));
        }

        public int GetInsert(EvreTix.Model.M_Compete model)
        {
            return DBHelper.Insert("Compete", model, "ID");
        }

        public bool GetUpdate(EvreTix.Model.M_Compete model)
        {
            return DBHelper.Update("Compete", model, "ID");
        }

        /// <summary>
        /// Deletes listing id and the buyer records of its round (Auction rows whose GroupID is
        /// id); true when the listing row was deleted.
        /// </summary>
        public bool DeleteByGroupID(int id)
        {
            DBHelper.Execute("DELETE FROM Auction WHERE GroupID = @p0", id);
            return DBHelper.Execute("DELETE FROM Compete WHERE ID = @p0", id) > 0;
        }
    }
}
