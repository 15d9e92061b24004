/*
 * Reads one Enemies entry by key into properties that are set only in the constructor and fixed
 * afterwards. Each property is filled by the typed getter whose field-name string matches it, and
 * the lookup passes SchemaName with the key.
 */
namespace GameDataEditor
{
    /// <summary>
    /// An item of schema "Enemies" in gde_data, read when constructed from its key; an unknown key
    /// is reported and leaves the fields at their defaults.
    /// </summary>
    public class GDEEnemiesData : IGDEData
    {
        public const string SchemaName = "Enemies";

        public GDEEnemiesData(string key)
        {
            Key = key;
            GDEItem item = GDEDataManager.GetItem(key, SchemaName);
            walkSpeed = item.GetFloat("walkSpeed");
            // walkSpeed, detectDistance and attackRng each have a separate Approx float read next
            // to them.
            walkSpeedApprox = item.GetFloat("walkSpeedApprox");
            hitPoints = item.GetInt("hitPoints");
            armor = item.GetInt("armor");
            meleeDmg = item.GetInt("meleeDmg");
            detectDistance = item.GetFloat("detectDistance");
            detectDistanceApprox = item.GetFloat("detectDistanceApprox");
            detectBothDirections = item.GetBool("detectBothDirections");
            attackRng = item.GetFloat("attackRng");
            attackRngApprox = item.GetFloat("attackRngApprox");
            // isRobot comes only from the data, whatever the key is called.
            isRobot = item.GetBool("isRobot");
        }

        public string Key { get; private set; }

        public float walkSpeed { get; private set; }

        public float walkSpeedApprox { get; private set; }

        public int hitPoints { get; private set; }

        public int armor { get; private set; }

        public int meleeDmg { get; private set; }

        public float detectDistance { get; private set; }

        public float detectDistanceApprox { get; private set; }

        public bool detectBothDirections { get; private set; }

        public float attackRng { get; private set; }

        public float attackRngApprox { get; private set; }

        public bool isRobot { get; private set; }
    }
}
