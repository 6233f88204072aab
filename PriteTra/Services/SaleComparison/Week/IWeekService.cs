using PriteTra.Models.SaleComparison;
namespace PriteTra.Services.SaleComparison.Week
{
    /// <summary>
    /// Sale amounts per station and grade for the week; only the criteria post is served.
    /// </summary>
    interface IWeekService : IBaseService<SaleComparisonItem>
    {
    }
}
