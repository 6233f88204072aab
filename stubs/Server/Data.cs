// Stand-in for the company's back-end server: the shape of its data file. Record dates are given as
// days before today, so the sample always has figures for today, this week and this month.
using System;
using System.Collections.Generic;

namespace Server
{
    public record CompanyData(List<User> Users, List<Menu> Menus, List<Station> Stations, List<Grade> Grades,
        List<Tank> Tanks, Dictionary<string, string> Files, List<SaleRecord> Sales, List<CashRecord> Cash,
        List<TankRecord> TankRecords, List<AmountRecord> Income, List<AmountRecord> Expenses, List<AmountRecord> CostOfGoods);

    public record User(string Name, string Password, string Id, string DisplayName, int Level, List<string> Menus, List<string> Stations);

    public record Menu(string Id, string Name);

    public record Station(string Id, string Name);

    public record Grade(int Id, string Name, int Number);

    public record Tank(string Id, string Station, string Name, decimal Capacity);

    public record SaleRecord(int DaysAgo, string Time, string Station, int Grade, decimal Litres, decimal Amount)
    {
        public DateTime At => DateTime.Today.AddDays(-DaysAgo).Add(TimeSpan.Parse(Time ?? "0:00"));
    }

    public record CashRecord(int DaysAgo, string Station, string Type, decimal Amount);

    public record TankRecord(int DaysAgo, string Tank, decimal Opening, decimal Receive, decimal Sale, decimal Adjust);

    public record AmountRecord(int DaysAgo, string Station, decimal Amount);

    /// <summary>
    /// The criteria the app posts; each endpoint reads the members it needs.
    /// </summary>
    public record Criteria(string UserId, string StationId, string DailyTransactionDate, string Today, string ToDate, string Month);
}
