namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Bosses" in gde_data, read when constructed from its key; an unknown key
    /// is reported and leaves the fields at their defaults.
    /// </summary>
    public class GDEBossesData : IGDEData
    {
        public const string SchemaName = "Bosses";

        public GDEBossesData(string key)
        {
            Key = key;
            GDEItem item = GDEDataManager.GetItem(key, SchemaName);
            walkSpeed = item.GetFloat("walkSpeed");
            hitPoints = item.GetInt("hitPoints");
            armor = item.GetInt("armor");
            detectBothDirections = item.GetBool("detectBothDirections");
        }

        public string Key { get; private set; }

        public float walkSpeed { get; private set; }

        public int hitPoints { get; private set; }

        public int armor { get; private set; }

        public bool detectBothDirections { get; private set; }
    }
}
