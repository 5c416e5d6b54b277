namespace EvreTix.BLL
{
    /// <summary>
    /// Node categories (table Node). NodeType 2 marks a shop node.
    /// </summary>
    public class B_Node
    {
        /// <summary>
        /// The nodes under parentID, shop nodes included, each with the count of its own children
        /// in Child.
        /// </summary>
        public System.Data.DataSet GetNodeListContainShop(int parentID)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.Tables.Add(DBHelper.Query("SELECT NodeID, NodeName, Tips, (SELECT COUNT(*) FROM Node c WHERE c.ParentID = n.NodeID) AS Child FROM Node n WHERE n.ParentID = @p0 ORDER BY n.NodeID", parentID));
            return ds;
        }

        /// <summary>
        /// The shop nodes whose NodeID is not in the comma-terminated list, such as "3,7,12,".
        /// </summary>
        public System.Data.DataTable GetShopNode(string nodelist)
        {
            System.Data.DataTable dt = DBHelper.Query("SELECT NodeID, NodeName, Tips FROM Node WHERE NodeType = 2 ORDER BY NodeID");
            System.Collections.Generic.List<string> listed = new System.Collections.Generic.List<string>(nodelist.Split(','));
            foreach (System.Data.DataRow dr in dt.Select())
            {
                if (listed.Contains(dr["NodeID"].ToString()))
                {
                    dt.Rows.Remove(dr);
                }
            }
            return dt;
        }

        public EvreTix.Model.M_Node GetNodeXML(int nodeID)
        {
            return DBHelper.Fill<EvreTix.Model.M_Node>(DBHelper.Query("SELECT * FROM Node WHERE NodeID = @p0", nodeID));
        }
    }
}
