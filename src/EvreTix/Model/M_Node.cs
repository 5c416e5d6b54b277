namespace EvreTix.Model
{
    /// <summary>
    /// A node category (table Node).
    /// </summary>
    public class M_Node
    {
        public string ContentModel { get; set; } = "";
    }
}
