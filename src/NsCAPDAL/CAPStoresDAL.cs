namespace NsCAPDAL
{
    /// <summary>
    /// The stores data layer: hostels and transport. Its members are split by area over the CAPStoresDAL.*.cs files.
    /// </summary>
    public partial class CAPStoresDAL : DALBase
    {
    }
}
