namespace EvreTix.Model
{
    /// <summary>
    /// A member account (table Users).
    /// </summary>
    public class M_UserInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; } = "";
    }
}
