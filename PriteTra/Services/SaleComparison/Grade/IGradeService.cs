using PriteTra.Models.SaleComparison;
namespace PriteTra.Services.SaleComparison.Grade
{
    /// <summary>
    /// Grades that group the comparison figures; only the plain fetch is served.
    /// </summary>
    interface IGradeService : IBaseService<GradeItem>
    {
    }
}
