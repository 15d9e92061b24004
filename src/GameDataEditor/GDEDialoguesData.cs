namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Dialogues" in gde_data; the code reads none of its fields, and an unknown key
    /// is reported.
    /// </summary>
    public class GDEDialoguesData : IGDEData
    {
        public const string SchemaName = "Dialogues";

        public GDEDialoguesData(string key)
        {
            Key = key;
            GDEDataManager.GetItem(key, SchemaName);
        }

        public string Key { get; private set; }
    }
}
