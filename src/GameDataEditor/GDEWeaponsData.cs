namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Weapons" in gde_data, read when constructed from its key; an unknown key
    /// is reported and leaves the fields at their defaults.
    /// </summary>
    public class GDEWeaponsData : IGDEData
    {
        public const string SchemaName = "Weapons";

        public GDEWeaponsData(string key)
        {
            Key = key;
            GDEItem item = GDEDataManager.GetItem(key, SchemaName);
            robotDmgMultiplier = item.GetFloat("robotDmgMultiplier");
            humanDmgMultiplier = item.GetFloat("humanDmgMultiplier");
        }

        public string Key { get; private set; }

        public float robotDmgMultiplier { get; private set; }

        public float humanDmgMultiplier { get; private set; }
    }
}
