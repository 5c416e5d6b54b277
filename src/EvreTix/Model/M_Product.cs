/*
 * Row model of Product read by DBHelper.Fill: only columns named like these properties are copied,
 * and a NULL cell leaves the default, so a missing Stock reads as 0 and missing text as empty.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// A product of the shop (table Product).
    /// </summary>
    public class M_Product
    {
        public int ID { get; set; }
        public int Stock { get; set; }
        public int Isbest { get; set; }
        public int Sales { get; set; }
        public int GuessType { get; set; }
        public int FirstNodeID { get; set; }
        public double ShiPrice { get; set; }
        public double LinPrice { get; set; }
        public string Proname { get; set; } = "";
        public string Thumbnails { get; set; } = "";
        public string GuessXML { get; set; } = "";
    }
}
