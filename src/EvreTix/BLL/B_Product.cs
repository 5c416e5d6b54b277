namespace EvreTix.BLL
{
    /// <summary>
    /// Products of the shop (table Product).
    /// </summary>
    public class B_Product
    {
        public EvreTix.Model.M_Product GetproductByid(int id)
        {
            return DBHelper.Fill<EvreTix.Model.M_Product>(DBHelper.Query("SELECT * FROM Product WHERE ID = @p0", id));
        }

        /// <summary>
        /// The products of a node; node 0, the tree's root, gives all products.
        /// </summary>
        public System.Data.DataTable GetProductAll(int nodeid)
        {
            return DBHelper.Query("SELECT * FROM Product WHERE NodeID = @p0 OR @p0 = 0 ORDER BY ID", nodeid);
        }
    }
}
