namespace EvreTix.BLL
{
    /// <summary>
    /// Buyer records (table Auction): CompeteID is the listing, GroupID the listing record of the
    /// round that the buyer won.
    /// </summary>
    public class B_Auction
    {
        public System.Data.DataTable GetAuctionById(int cid)
        {
            return DBHelper.Query("SELECT * FROM Auction WHERE CompeteID = @p0 ORDER BY ID", cid);
        }
    }
}
