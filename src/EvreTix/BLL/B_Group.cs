namespace EvreTix.BLL
{
    /// <summary>
    /// Member groups (table UserGroup).
    /// </summary>
    public class B_Group
    {
        public System.Data.DataTable GetGroupList()
        {
            return DBHelper.Query("SELECT GroupID AS groupid, GroupName AS groupname FROM UserGroup ORDER BY GroupID");
        }
    }
}
