/*
 * Row for a fuel station list: ID and name, with Date and Time that read "N/A" until a value is
 * assigned.
 */
namespace PriteTra.Models.FuelStations
{
    public class FuelStationsItem
    {
        private string date = "N/A";
        private string time = "N/A";

        public string StationID { get; set; }
        public string StationName { get; set; }
        public string Date { get => date; set => date = value; }
        public string Time { get => time; set => time = value; }
    }
}
