namespace EvreTix.Model
{
    /// <summary>
    /// A member's base details (table UserBase).
    /// </summary>
    public class M_Uinfo
    {
        public string HoneyName { get; set; } = "";
    }
}
