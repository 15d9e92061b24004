namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Levels" in gde_data; the code reads none of its fields, and an unknown key
    /// is reported.
    /// </summary>
    public class GDELevelsData : IGDEData
    {
        public const string SchemaName = "Levels";

        public GDELevelsData(string key)
        {
            Key = key;
            GDEDataManager.GetItem(key, SchemaName);
        }

        public string Key { get; private set; }
    }
}
