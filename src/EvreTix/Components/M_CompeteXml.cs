/*
 * Flat record of one listing as written to its own XML file: the Compete row's settings joined
 * with product fields such as ShopName, ShiPrice, LinPrice and Thumbnails. The tests read elements
 * of these names from the first child of the file's root.
 */
namespace EvreTix.Components
{
    /// <summary>
    /// The data of one listing's own XML file: the listing with its product's fields.
    /// </summary>
    public class M_CompeteXml
    {
        /// <summary>
        /// The listing's Compete ID; the tests expect the file to carry the same value as the row.
        /// </summary>
        public int ID { get; set; }
        public int ShopId { get; set; }
        /// <summary>
        /// The product's name; in the tests it holds the Proname of the product whose ID is in
        /// ShopId.
        /// </summary>
        public string ShopName { get; set; }
        public double PaulPrice { get; set; }
        public double ShiPrice { get; set; }
        public double LinPrice { get; set; }
        public int Isbest { get; set; }
        public int Sales { get; set; }
        public string Thumbnails { get; set; }
        public string GuessXML { get; set; }
        public double InitPrice { get; set; }
        public int LastUserID { get; set; }
        public int OrderID { get; set; }
        public int AddMPointVal { get; set; }
        public double AddMShPrice { get; set; }
        public double AddPrice { get; set; }
        /// <summary>
        /// AddTime, BegionTime and EndTime are strings here but DateTime in M_Compete, so copying
        /// from that model needs a conversion to text.
        /// </summary>
        public string AddTime { get; set; }
        public int AucExecType { get; set; }
        public int AucType { get; set; }
        public int ModeID { get; set; }
        public int NodeID { get; set; }
        public int FirstNodeID { get; set; }
        public int AutoAction { get; set; }
        public string BegionTime { get; set; }
        public int DepVal { get; set; }
        public string EndTime { get; set; }
        public double PostPrice { get; set; }
        public int ShopNum { get; set; }
        public double SperTime { get; set; }
        public double Timedown { get; set; }
        public int Times { get; set; }
        public float TimeTop { get; set; }
        public int AddMTimesCount { get; set; }
        public int ComState { get; set; }
        public int isStarSec { get; set; }
        public double GuMaxPrice { get; set; }
        public string CompeteXmlName { get; set; }
        public string UserType { get; set; }
        public int OrderBy { get; set; }
        public int ComPeteCount { get; set; }
        public double Pruse { get; set; }
        public string UserName { get; set; }
        public int ShopGuess { get; set; }
        public double NoticeTime { get; set; }
    }
}
