namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Items" in gde_data, read when constructed from its key; an unknown key
    /// is reported and leaves the fields at their defaults.
    /// </summary>
    public class GDEItemsData : IGDEData
    {
        public const string SchemaName = "Items";

        public GDEItemsData(string key)
        {
            Key = key;
            GDEItem item = GDEDataManager.GetItem(key, SchemaName);
            type = item.GetString("type");
        }

        public string Key { get; private set; }

        public string type { get; private set; }
    }
}
