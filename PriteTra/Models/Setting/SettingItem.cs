/*
 * Settings menu row: name, icon string, and visibility and toggle flags.
 */
namespace PriteTra.Models.Setting
{
    public class SettingItem
    {
        public string menuName { get; set; }
        public string menuIcon { get; set; }
        public bool isVisible { get; set; }
        public bool isToggled { get; set; }
    }
}
