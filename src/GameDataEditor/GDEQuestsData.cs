namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Quests" in gde_data, read when constructed from its key; an unknown key
    /// is reported and leaves the fields at their defaults.
    /// </summary>
    public class GDEQuestsData : IGDEData
    {
        public const string SchemaName = "Quests";

        public GDEQuestsData(string key)
        {
            Key = key;
            GDEItem item = GDEDataManager.GetItem(key, SchemaName);
            category = item.GetString("category");
            objective = item.GetString("objective");
        }

        public string Key { get; private set; }

        public string category { get; private set; }

        public string objective { get; private set; }
    }
}
