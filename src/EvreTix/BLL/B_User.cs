namespace EvreTix.BLL
{
    /// <summary>
    /// Member accounts (table Users) and their base details (table UserBase).
    /// </summary>
    public class B_User
    {
        public EvreTix.Model.M_UserInfo GetUserByUserID(int id)
        {
            return DBHelper.Fill<EvreTix.Model.M_UserInfo>(DBHelper.Query("SELECT * FROM Users WHERE UserID = @p0", id));
        }

        /// <summary>
        /// The member's base details, or null when there are none.
        /// </summary>
        public EvreTix.Model.M_Uinfo GetUserBaseByuserid(int id)
        {
            System.Data.DataTable dt = DBHelper.Query("SELECT * FROM UserBase WHERE UserID = @p0", id);
            return dt.Rows.Count > 0 ? DBHelper.Fill<EvreTix.Model.M_Uinfo>(dt) : null;
        }
    }
}
