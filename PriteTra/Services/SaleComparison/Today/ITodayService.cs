using PriteTra.Models.SaleComparison;
namespace PriteTra.Services.SaleComparison.Today
{
    /// <summary>
    /// Sale amounts per station and grade for the today; only the criteria post is served.
    /// </summary>
    interface ITodayService : IBaseService<SaleComparisonItem>
    {
    }
}
