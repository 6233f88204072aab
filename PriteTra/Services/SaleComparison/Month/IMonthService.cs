using PriteTra.Models.SaleComparison;
namespace PriteTra.Services.SaleComparison.Month
{
    /// <summary>
    /// Sale amounts per station and grade for the month; only the criteria post is served.
    /// </summary>
    interface IMonthService : IBaseService<SaleComparisonItem>
    {
    }
}
