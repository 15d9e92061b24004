namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "CyberbookTerms" in gde_data; the code reads none of its fields, and an unknown key
    /// is reported.
    /// </summary>
    public class GDECyberbookTermsData : IGDEData
    {
        public const string SchemaName = "CyberbookTerms";

        public GDECyberbookTermsData(string key)
        {
            Key = key;
            GDEDataManager.GetItem(key, SchemaName);
        }

        public string Key { get; private set; }
    }
}
