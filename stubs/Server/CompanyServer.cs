// Stand-in for the company's back-end server: every endpoint the app calls, each answer computed
// from the data file (Data/sample.json, or the file that --data names) for the user, station and
// dates asked. api/token issues the tokens, kept in memory, that every other endpoint wants.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Server
{
    public static class CompanyServer
    {
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            var path = app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "Data", "sample.json");
            var data = JsonSerializer.Deserialize<CompanyData>(File.ReadAllText(path), Json);
            var tokens = new ConcurrentDictionary<string, User>();

            string StationName(string id) => data.Stations.First(s => s.Id == id).Name;
            string GradeName(int id) => data.Grades.First(g => g.Id == id).Name;
            List<string> StationsOf(string userId) => data.Users.FirstOrDefault(u => u.Id == userId)?.Stations ?? new List<string>();

            app.Use(async (context, next) =>
            {
                var open = context.Request.Path == "/mobile/mobiletestapi/mobilecheck" || context.Request.Path == "/api/token";
                var header = context.Request.Headers.Authorization.ToString();
                if (!open && !(header.StartsWith("Bearer ") && tokens.ContainsKey(header.Substring(7))))
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    await context.Response.WriteAsJsonAsync(new { message = "Authorization has been denied for this request." });
                    return;
                }
                await next();
            });

            app.MapGet("/mobile/mobiletestapi/mobilecheck", () => "Success API Version 1.0");

            // The app sends the sign-in as JSON text without a JSON media type, so the body is read as is.
            app.MapPost("/api/token", async (HttpRequest request) =>
            {
                var body = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync());
                var user = data.Users.FirstOrDefault(u => u.Name == (string)body["username"] && u.Password == (string)body["password"]);
                if (user == null)
                    return Results.Json(new { message = "The user name or password is incorrect." }, statusCode: StatusCodes.Status400BadRequest);
                var token = Guid.NewGuid().ToString("N");
                tokens[token] = user;
                return Answer(new
                {
                    access_token = token,
                    UserID = user.Id,
                    displayName = user.DisplayName,
                    LoginType = body["LoginType"]?.ToString(),
                    userLevelID = user.Level,
                    expires_in = 86400
                });
            });

            app.MapPost("/mobile/Login/GetMenuName", (Criteria c) => Answer(
                from menu in data.Menus
                where data.Users.Any(u => u.Id == c.UserId && u.Menus.Contains(menu.Id))
                select new { menuID = menu.Id, menuName = menu.Name }));

            app.MapGet("/mobile/fileservice/Download/DownLoadFile/{id}", (string id) => Answer(
                from file in data.Files
                where file.Key == id
                select new { imageString = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(path), file.Value))) }));

            app.MapPost("/mobile/FuelStations/GetFuelStations", (Criteria c) => Answer(
                from id in StationsOf(c.UserId)
                select new { StationID = id, StationName = StationName(id) }));

            app.MapPost("/mobile/FuelStations/GetLogDate", (Criteria c) => Answer(
                from id in StationsOf(c.UserId)
                let sales = data.Sales.Where(s => s.Station == id).ToList()
                where sales.Count > 0
                select new { StationID = id, LogDatetime = sales.Max(s => s.At).ToString("yyyy-MM-ddTHH:mm:ss") }));

            app.MapPost("/mobile/FuelStations/GetStationsforSale", (Criteria c) => Answer(
                from sale in data.Sales
                where sale.Station == c.StationId && sale.At.Date == Date(c.DailyTransactionDate)
                group sale by sale.Grade into grade
                select new
                {
                    GradeID = grade.Key,
                    GradeName = GradeName(grade.Key),
                    Date = Date(c.DailyTransactionDate),
                    SaleLitor = Text(grade.Sum(s => s.Litres)),
                    Amount = Text(grade.Sum(s => s.Amount))
                }));

            app.MapPost("/mobile/FuelStations/GetStationsforCash", (Criteria c) => Answer(
                from cash in data.Cash
                where cash.Station == c.StationId && Day(cash.DaysAgo) == Date(c.DailyTransactionDate)
                group cash by cash.Type into type
                select new { Type = type.Key, Amount = Text(type.Sum(t => t.Amount)) }));

            app.MapPost("/mobile/FuelStations/GetStationsforTank", (Criteria c) => Answer(
                from tank in data.Tanks
                where tank.Station == c.StationId
                join record in data.TankRecords on tank.Id equals record.Tank
                where Day(record.DaysAgo) == Date(c.DailyTransactionDate)
                let balance = record.Opening + record.Receive - record.Sale + record.Adjust
                let level = balance / tank.Capacity
                select new
                {
                    tankID = tank.Id,
                    tankName = tank.Name,
                    Date = Date(c.DailyTransactionDate),
                    Opening = Text(record.Opening),
                    Receive = Text(record.Receive),
                    Sale = Text(record.Sale),
                    Adjust = Text(record.Adjust),
                    Balance = Text(balance),
                    TankimageMgs = level >= 0.5m ? "tank_high.png" : level >= 0.2m ? "tank_medium.png" : "tank_low.png",
                    TanklevelMgs = level >= 0.5m ? "Tank level is good" : level >= 0.2m ? "Tank level is half" : "Tank level is low, refill soon"
                }));

            app.MapGet("/mobile/SaleComparison/GetGrade", () => Answer(
                from grade in data.Grades
                select new { GradeID = grade.Id, GradeName = grade.Name, GradeNumber = grade.Number }));

            IResult Compare(Criteria c, DateTime first, DateTime last) => Answer(
                from sale in data.Sales
                where StationsOf(c.UserId).Contains(sale.Station) && sale.At.Date >= first && sale.At.Date <= last
                group sale by (sale.Station, sale.Grade) into pair
                select new
                {
                    stationid = pair.Key.Station,
                    stationname = StationName(pair.Key.Station),
                    GradeID = pair.Key.Grade,
                    GradeName = GradeName(pair.Key.Grade),
                    Amount = pair.Sum(s => s.Amount)
                });

            app.MapPost("/mobile/SaleComparison/GetSaleAmountListByToday", (Criteria c) => Compare(c, Date(c.Today), Date(c.Today)));
            app.MapPost("/mobile/SaleComparison/GetSaleAmountListByWeek", (Criteria c) => Compare(c, Date(c.ToDate).AddDays(-6), Date(c.ToDate)));
            app.MapPost("/mobile/SaleComparison/GetSaleAmountListByMonth", (Criteria c) => Compare(c, Month(c.Month), Month(c.Month).AddMonths(1).AddDays(-1)));

            IResult Daily(Criteria c, List<AmountRecord> records, string name) => Answer(
                from record in records
                where record.Station == c.StationId && InMonth(Day(record.DaysAgo), Month(c.Month))
                group record by Day(record.DaysAgo) into day
                orderby day.Key
                select new Dictionary<string, object> { ["Date"] = day.Key.ToString("yyyy-MM-dd"), [name] = day.Sum(r => r.Amount) });

            app.MapPost("/mobile/ProfitAndLoss/GetIncomeForGraph", (Criteria c) => Daily(c, data.Income, "income"));
            app.MapPost("/mobile/ProfitAndLoss/GetExpenseForGraph", (Criteria c) => Daily(c, data.Expenses, "expense"));

            app.MapPost("/mobile/ProfitAndLoss/GetProfitandLossMonthly", (Criteria c) =>
            {
                var month = Month(c.Month);
                decimal Sum(List<AmountRecord> records, DateTime m) =>
                    records.Where(r => r.Station == c.StationId && InMonth(Day(r.DaysAgo), m)).Sum(r => r.Amount);
                decimal Sale(DateTime m) => data.Sales.Where(s => s.Station == c.StationId && InMonth(s.At, m)).Sum(s => s.Amount);
                decimal Profit(DateTime m) => Sum(data.Income, m) - Sum(data.Expenses, m) - Sum(data.CostOfGoods, m);

                var recorded = data.Sales.Any(s => s.Station == c.StationId && InMonth(s.At, month))
                    || new[] { data.Income, data.Expenses, data.CostOfGoods }.Any(records => records.Any(r => r.Station == c.StationId && InMonth(Day(r.DaysAgo), month)));
                if (!recorded)
                    return Answer(new object[0]);

                var previous = month.AddMonths(-1);
                decimal profit = Profit(month), previousProfit = Profit(previous);
                return Answer(new[]
                {
                    new
                    {
                        StationName = StationName(c.StationId),
                        SaleAmount = Text(Sale(month)),
                        IncomeAmount = Text(Sum(data.Income, month)),
                        ExpenseAmount = Text(Sum(data.Expenses, month)),
                        CostofGoodAmount = Text(Sum(data.CostOfGoods, month)),
                        previousTotalSaleAmount = Text(Sale(previous)),
                        previousIncomeAmount = Text(Sum(data.Income, previous)),
                        previousExpensesAmount = Text(Sum(data.Expenses, previous)),
                        previousCostofGoodAmount = Text(Sum(data.CostOfGoods, previous)),
                        currentProfit = Text(profit),
                        previousProfit = Text(previousProfit),
                        // The change in profit against last month; with no profit last month, +100 or -100.
                        percentage = previousProfit == 0 ? Math.Sign(profit) * 100m : Math.Round((profit - previousProfit) / Math.Abs(previousProfit) * 100, 2)
                    }
                });
            });

            return app;
        }

        static IResult Answer(object data) => Results.Json(new { data });

        static DateTime Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo);

        static DateTime Date(string text) => DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);

        static DateTime Month(string text) => DateTime.ParseExact(text, "yyyy-MM", CultureInfo.InvariantCulture);

        static bool InMonth(DateTime day, DateTime month) => day.Year == month.Year && day.Month == month.Month;

        static string Text(decimal amount) => amount.ToString(CultureInfo.InvariantCulture);
    }
}
