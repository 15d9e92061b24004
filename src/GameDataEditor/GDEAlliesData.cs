namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Allies" in gde_data; the code reads none of its fields, and an unknown key
    /// is reported.
    /// </summary>
    public class GDEAlliesData : IGDEData
    {
        public const string SchemaName = "Allies";

        public GDEAlliesData(string key)
        {
            Key = key;
            GDEDataManager.GetItem(key, SchemaName);
        }

        public string Key { get; private set; }
    }
}
