/*
 * Flat copy of one stored setting: the key it is found by, its owner and menu, and the value as
 * text.
 */
using System;

namespace DataAccess.DTO
{
    public class SettingDTO
    {
        public Guid OID { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public Guid User_OID { get; set; }
        public Guid? SettingMenu_OID { get; set; }
    }
}
