/*
 * Extends the profit-and-loss base service with two calls that each take an untyped object and
 * return income or expense item sequences.
 */
using PriteTra.Models.ProfitAndLoss;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace PriteTra.Services.ProfitAndLoss
{
    interface IProfitAndLossService : IBaseService<ProfitAndLossItem>
    {
        Task<IEnumerable<IncomeItem>> GetIncome(object obj);
        Task<IEnumerable<ExpenseItem>> GetExpense(object obj);
    }
}
