/*
 * Cash entry that pairs a type label with an amount string.
 */
using System;

namespace PriteTra.Models.StationDetail.Cash
{
    public class CashItem
    {
        public string Type { get; set; }
        public string Amount { get; set; }
    }
}
