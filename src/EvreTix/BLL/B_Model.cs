namespace EvreTix.BLL
{
    /// <summary>
    /// Content models; the pages only hold one as a field.
    /// </summary>
    public class B_Model
    {
    }
}
