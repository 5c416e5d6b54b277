/*
 * Loads, inserts and updates point packages through DBHelper: GetSelect gives an empty M_Package
 * when no row has the ID, GetInsert returns the new row's ID, and GetUpdate tells whether that row
 * existed.
 */
namespace EvreTix.BLL
{
    /// <summary>
    /// Point packages (table Package).
    /// </summary>
    public class B_Package
    {
        public EvreTix.Model.M_Package GetSelect(int id)
        {
            return DBHelper.Fill<EvreTix.Model.M_Package>(DBHelper.Query("SELECT * FROM Package WHERE ID = @p0", id));
        }

        public int GetInsert(EvreTix.Model.M_Package model)
        {
            return DBHelper.Insert("Package", model, "ID");
        }

        public bool GetUpdate(EvreTix.Model.M_Package model)
        {
            return DBHelper.Update("Package", model, "ID");
        }
    }
}
