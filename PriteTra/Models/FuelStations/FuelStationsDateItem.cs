/*
 * Holds a station ID with its logged date and time.
 */
using System;

namespace PriteTra.Models.FuelStations
{
    public class FuelStationsDateItem
    {
        public string StationID { get; set; }
        public DateTime LogDatetime { get; set; }
    }
}
