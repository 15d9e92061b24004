namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "KitTech" in gde_data, read when constructed from its key; an unknown key
    /// is reported and leaves the fields at their defaults.
    /// </summary>
    public class GDEKitTechData : IGDEData
    {
        public const string SchemaName = "KitTech";

        public GDEKitTechData(string key)
        {
            Key = key;
            GDEItem item = GDEDataManager.GetItem(key, SchemaName);
            costUpgrade = item.GetInt("costUpgrade");
            duration = item.GetFloat("duration");
        }

        public string Key { get; private set; }

        public int costUpgrade { get; private set; }

        public float duration { get; private set; }
    }
}
