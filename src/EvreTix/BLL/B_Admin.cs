namespace EvreTix.BLL
{
    /// <summary>
    /// The signed-in admin (table Admin). The sign-in page keeps the admin's AdminID and the
    /// LoginCode that it stored on the admin row in the session.
    /// </summary>
    public class B_Admin
    {
        private static System.Web.HttpContext Context
        {
            get { return System.Web.HttpContext.Current; }
        }

        /// <summary>
        /// The signed-in admin's row, or null.
        /// </summary>
        private static System.Data.DataRow AdminRow()
        {
            object id = Context.Session["AdminID"];
            System.Data.DataTable dt = id == null ? null : DBHelper.Query("SELECT * FROM Admin WHERE AdminID = @p0", id);
            return (dt != null && dt.Rows.Count > 0) ? dt.Rows[0] : null;
        }

        private static void ToLogin()
        {
            Context.Response.Redirect("~/manage/Login.aspx?ReturnUrl=" + System.Web.HttpUtility.UrlEncode(Context.Request.RawUrl), true);
        }

        /// <summary>
        /// Sends a request with no signed-in admin to the sign-in page and ends it.
        /// </summary>
        public void CheckIsLogin()
        {
            if (AdminRow() == null)
            {
                ToLogin();
            }
        }

        /// <summary>
        /// Sends the request to the sign-in page when the account has signed in again elsewhere
        /// since this session's sign-in.
        /// </summary>
        public void CheckMultiLogin()
        {
            System.Data.DataRow row = AdminRow();
            if (row == null || row["LoginCode"].ToString() != (string)Context.Session["LoginCode"])
            {
                ToLogin();
            }
        }

        /// <summary>
        /// True when the signed-in admin's comma-separated permission list holds code.
        /// </summary>
        public bool ChkPermissions(string code)
        {
            System.Data.DataRow row = AdminRow();
            return row != null && System.Array.IndexOf(row["Permissions"].ToString().Split(','), code) >= 0;
        }
    }
}
