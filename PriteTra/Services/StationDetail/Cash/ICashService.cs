using PriteTra.Models.StationDetail.Cash;
namespace PriteTra.Services.StationDetail.Cash
{
    /// <summary>
    /// A station's cash per payment type for a day; only the criteria post is served.
    /// </summary>
    interface ICashService : IBaseService<CashItem>
    {
    }
}
