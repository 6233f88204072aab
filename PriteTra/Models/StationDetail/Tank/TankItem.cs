/*
 * Dated record for one tank: receive, sale, balance, opening and adjust figures as strings, plus
 * the TankimageMgs and TanklevelMgs strings.
 */
using System;

namespace PriteTra.Models.StationDetail.Tank
{
    public class TankItem
    {
        public string tankID { get; set; }
        public string tankName { get; set; }
        public DateTime Date { get; set; }
        public string Receive { get; set; }
        public string Sale { get; set; }
        public string Balance { get; set; }
        public string Opening { get; set; }
        public string Adjust { get; set; }
        public string TankimageMgs { get; set; }
        public string TanklevelMgs { get; set; }
    }
}
