/*
 * Row model of Package. DBHelper writes all but ID on insert and update, and unset strings are
 * stored as empty text, not NULL.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// A point package (table Package).
    /// </summary>
    public class M_Package
    {
        public int ID { get; set; }
        public int Point { get; set; }
        public int Tform { get; set; }
        public int Ito { get; set; }
        public int Tnum { get; set; }
        public string Tname { get; set; } = "";
        public string Timg { get; set; } = "";
        public string Tinfo { get; set; } = "";
    }
}
