/*
 * Row model of Compete, mapped by property name: DBHelper.Fill copies same-named columns in, and
 * Insert and Update write every property but ID, so each one needs a matching column. Unset
 * DateTime values stay DateTime.MinValue and are written as such. Strings start empty, so an unset
 * one is stored as empty text rather than NULL.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// An auction listing (table Compete).
    /// </summary>
    public class M_Compete
    {
        public int ID { get; set; }
        public int ShopId { get; set; }
        public int ModeID { get; set; }
        public int NodeID { get; set; }
        public int LastUserID { get; set; }
        public int OrderID { get; set; }
        public int OrderBy { get; set; }
        public int ComPeteCount { get; set; }
        public int AddMPointVal { get; set; }
        public int AucExecType { get; set; }
        public int AucType { get; set; }
        public int AutoAction { get; set; }
        public int DepVal { get; set; }
        public int ShopNum { get; set; }
        public int Times { get; set; }
        public int AddMTimesCount { get; set; }
        public int ComState { get; set; }
        public int isStarSec { get; set; }
        public double AddMShPrice { get; set; }
        public double AddPrice { get; set; }
        public double NoticeTime { get; set; }
        public double PostPrice { get; set; }
        public double SperTime { get; set; }
        public double Timedown { get; set; }
        public double GuMaxPrice { get; set; }
        public double Pruse { get; set; }
        public double InitPrice { get; set; }
        public float TimeTop { get; set; }
        public System.DateTime AddTime { get; set; }
        public System.DateTime BegionTime { get; set; }
        public System.DateTime EndTime { get; set; }
        /// <summary>
        /// Holds a member group ID as text; the tests store 71 from the usertype list.
        /// </summary>
        public string UserType { get; set; } = "";
        /// <summary>
        /// Virtual path of the listing's XML file, starting with /Action/ActionXml/ in the tests.
        /// </summary>
        public string CompeteXmlName { get; set; } = "";
        public string GuessXML { get; set; } = "";
    }
}
