namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Firmware" in gde_data; the code reads none of its fields, and an unknown key
    /// is reported.
    /// </summary>
    public class GDEFirmwareData : IGDEData
    {
        public const string SchemaName = "Firmware";

        public GDEFirmwareData(string key)
        {
            Key = key;
            GDEDataManager.GetItem(key, SchemaName);
        }

        public string Key { get; private set; }
    }
}
