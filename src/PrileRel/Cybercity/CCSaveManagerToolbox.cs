/*
 * Keeps the game's save data in memory and mirrors each part to its own .dat file under
 * Application.persistentDataPath, written and read with BinaryFormatter. Each part (certificates,
 * selected character, cyberbook words, bytecoin balance, firmware, kit items, level records,
 * settings and three inventories) has a cache field that stays null until first use. A Check
 * method or a getter then loads it from its file, or starts it empty when the file is absent.
 * Setters change the cache and then write that part's file, some only while automatic saving is
 * unlocked. Delete methods null the cache and remove the file, so the next access starts empty,
 * and bulk methods save, load, delete or log several parts at once.
 */
#define ENABLE_TMPRO

using System.Collections.Generic;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.InventoryEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Gestisce il salvataggio su storage persistente dei dati di gioco
    /// </summary>
    public class CCSaveManagerToolbox : PersistentSingleton<CCSaveManagerToolbox>
    {
        /// <summary>
        /// File names without extension; every save path is built as persistentDataPath + "/" +
        /// name + ".dat".
        /// </summary>
        private const string CERTIFICATE_PERSISTENT_DATA_FILENAME = "certificate_info";
        private const string CHARACTER_PERSISTENT_DATA_FILENAME = "character_info";
        /// <summary>
        /// Not a file name: the single key under which the selected character is stored in the
        /// character dictionary.
        /// </summary>
        private const string CHARACTER_INFO_PATH = "character_selected";
        private const string CYBERBOOK_PERSISTENT_DATA_FILENAME = "cyberbook_info";
        private const string ECONOMY_PERSISTENT_DATA_FILENAME = "economy_info";

        // INVENTORY START
        private const string FIRMWARE_PERSISTENT_DATA_FILENAME = "firmware_info";
        private const string INVENTORY_BACKPACK_PERSISTENT_DATA_FILENAME = "inventory_backpack_info";
        /// <summary>
        /// Folder paths under a Resources directory, passed to Resources.LoadAll by the
        /// GetAllResouces methods.
        /// </summary>
        private const string INVENTORY_BACKPACK_RESOURCE_DATA_FOLDER = "Pack";
        private const string INVENTORY_KIT_PERSISTENT_DATA_FILENAME = "inventory_kit_info";
        private const string INVENTORY_KIT_RESOURCE_DATA_FOLDER = "Kit";
        private const string INVENTORY_WEAPON_PERSISTENT_DATA_FILENAME = "inventory_weapon_info";
        private const string INVENTORY_WEAPON_RESOURCE_DATA_FOLDER = "Weapons";
        /// <summary>
        /// Same folder as the weapons; GetAllResoucesAmmo tells ammo apart only by asking for
        /// BaseItem assets instead of InventoryEngineWeapon.
        /// </summary>
        private const string INVENTORY_AMMO_RESOURCE_DATA_FOLDER = "Weapons";
        // INVENTORY END

        private const string KIT_PERSISTENT_DATA_FILENAME = "kit_info";
        /// <summary>
        /// Highest kit level: an item at exactly this level is not upgradable, and
        /// GetUpgradeDurationKitItem returns -1 for items at this level or above.
        /// </summary>
        public const int KIT_MAX_LEVEL = 8;
        private const string LEVEL_PERSISTENT_DATA_FILENAME = "level_info";
        private const string SETTINGS_PERSISTENT_DATA_FILENAME = "settings_info";

        // GAME STATS START
        public static System.Action EconomyChanged = () => { };
        // GAME STATS END

        // CERTIFICATE START
        protected Dictionary<string, CertificatePersistentData> _certificate;
        /// <summary>
        /// Lazy-load guard called first by every certificate accessor, so _certificate is non-null
        /// afterwards unless LoadCertificateData throws.
        /// </summary>
        protected void CheckCertificate()
        {
            if (_certificate == null)
            {
                LoadCertificateData();
            }
        }
        /// <summary>
        /// An unknown zone gets a new locked record that is not added to the dictionary, so asking
        /// never creates save entries.
        /// </summary>
        public virtual CertificatePersistentData GetCertificateForZone(string zone)
        {
            CheckCertificate();
            if (_certificate.ContainsKey(zone))
            {
                return _certificate[zone];
            }

            return new CertificatePersistentData(zone, false);
        }
        /// <summary>
        /// Replaces any existing record for the zone and writes the certificate file at once,
        /// whether or not automatic saving is locked.
        /// </summary>
        public virtual void SetCertificateUnlocked(string zone, bool unlocked = true)
        {
            CheckCertificate();
            var information = new CertificatePersistentData(zone, false);
            information.zone = zone;
            information.unlocked = unlocked;
            _certificate[zone] = information;
            SaveCertificateData();
        }

        /// <summary>
        /// Does nothing while the cache was never loaded or has been deleted, so a save after
        /// DeleteCertificateData does not recreate the file; otherwise the dictionary is wrapped
        /// and File.Create overwrites the old file.
        /// </summary>
        protected virtual void SaveCertificateData()
        {
            if (_certificate == null)
            {
                return;
            }

            CertificateDictPersistentData data = new CertificateDictPersistentData(_certificate);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + CERTIFICATE_PERSISTENT_DATA_FILENAME + ".dat");
                bf.Serialize(file, data);
                file.Close();
            }
            catch (System.Exception e)
            {
                // Each save, load and delete in this class logs and then rethrows, so the caller
                // still sees the failure.
                Debug.LogError("Error saving file CERTIFICATE.");
                throw e;
            }
        }
        /// <summary>
        /// Replaces the cache with the file's contents, or with an empty dictionary when no file
        /// exists; anything unsaved in memory is discarded.
        /// </summary>
        protected virtual void LoadCertificateData()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + CERTIFICATE_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + CERTIFICATE_PERSISTENT_DATA_FILENAME + ".dat", FileMode.Open);
                    // The as cast yields null for a file holding another type, and reading
                    // certificates from null then throws; _certificate keeps its previous value
                    // because the assignment never happens.
                    _certificate = (bf.Deserialize(file) as CertificateDictPersistentData).certificates;
                    file.Close();
                }
                else
                {
                    _certificate = new Dictionary<string, CertificatePersistentData>();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file CERTIFICATE.");
                throw e;
            }
        }
        /// <summary>
        /// The cache is cleared before the file is touched, so even if the delete throws, the next
        /// access reloads from whatever remains on disk.
        /// </summary>
        public virtual void DeleteCertificateData()
        {
            _certificate = null;
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + CERTIFICATE_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + CERTIFICATE_PERSISTENT_DATA_FILENAME + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file.");
                throw e;
            }
        }
        /// <summary>
        /// Logs each zone key followed by that record's own printInfo output; with no entries it
        /// logs nothing, not even the header.
        /// </summary>
        public virtual void PrintAllCertificateData()
        {
            CheckCertificate();

            // se ho nessuna entry non stampo nulla
            if (_certificate.Count <= 0)
                return;

            // stampo tutti gli elementi del dictionary
            Debug.LogFormat("<color=green>CERTIFICATE</color> \n");
            foreach (var information in _certificate)
            {
                Debug.LogFormat("<color=darkblue>CERTIFICATE " + information.Key + "</color>");
                information.Value.printInfo();
            }
            Debug.Log("---------------");
        }
        // CERTIFICATE END

        // CHARACTER START
        protected Dictionary<string, CharacterPersistentData> _character;
        /// <summary>
        /// Lazy-load guard for the character dictionary, same rules as CheckCertificate.
        /// </summary>
        protected void CheckCharacter()
        {
            if (_character == null)
            {
                LoadCharacterData();
            }
        }
        /// <summary>
        /// Reads the one entry kept under CHARACTER_INFO_PATH; with none, returns a default
        /// CharacterPersistentData that is not stored.
        /// </summary>
        public virtual CharacterPersistentData GetSelectedCharacter()
        {
            CheckCharacter();
            if (_character.ContainsKey(CHARACTER_INFO_PATH))
            {
                return _character[CHARACTER_INFO_PATH];
            }

            return new CharacterPersistentData();
        }
        /// <summary>
        /// Same lookup as GetSelectedCharacter but returns only the id; the fallback is whatever id
        /// a default-constructed record carries.
        /// </summary>
        public virtual string GetNameOfSelectedCharacter()
        {
            CheckCharacter();
            if (_character.ContainsKey(CHARACTER_INFO_PATH))
            {
                return _character[CHARACTER_INFO_PATH].id;
            }
            return new CharacterPersistentData().id;
        }
        /// <summary>
        /// Overwrites the selection and saves the character file immediately; SaveAllData does not
        /// write this file, so this call is what persists it.
        /// </summary>
        public virtual void SetSelectedCharacter(string characterName)
        {
            CheckCharacter();
            var information = new CharacterPersistentData(characterName);
            _character[CHARACTER_INFO_PATH] = information;
            SaveCharacterData();
        }

        protected virtual void SaveCharacterData()
        {
            if (_character == null)
            {
                return;
            }

            CharacterDictPersistentData data = new CharacterDictPersistentData(_character);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + CHARACTER_PERSISTENT_DATA_FILENAME + ".dat");
                bf.Serialize(file, data);
                file.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error saving file CHARACTER.");
                throw e;
            }
        }
        /// <summary>
        /// Replaces the character cache from disk, or with an empty dictionary when there is no
        /// file.
        /// </summary>
        protected virtual void LoadCharacterData()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + CHARACTER_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + CHARACTER_PERSISTENT_DATA_FILENAME + ".dat", FileMode.Open);
                    _character = (bf.Deserialize(file) as CharacterDictPersistentData).character;
                    file.Close();
                }
                else
                {
                    _character = new Dictionary<string, CharacterPersistentData>();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file CHARACTER.");
                throw e;
            }
        }
        /// <summary>
        /// Nulls the cache first, then removes the file if present; the next access starts with no
        /// selection.
        /// </summary>
        public virtual void DeleteCharacterData()
        {
            _character = null;
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + CHARACTER_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + CHARACTER_PERSISTENT_DATA_FILENAME + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file.");
                throw e;
            }
        }
        public virtual void PrintAllCharacterData()
        {
            CheckCharacter();

            // se ho nessuna entry non stampo nulla
            if (_character.Count <= 0)
                return;

            // stampo tutti gli elementi del dictionary
            Debug.LogFormat("<color=green>CHARACTER</color> \n");
            foreach (var information in _character)
            {
                Debug.LogFormat("<color=darkblue>CHARACTER " + information.Key + "</color>");
                information.Value.printInfo();
            }
            Debug.Log("---------------");
        }
        // END CHARACTER

        protected override void Awake()
        {
            // Runs the base singleton setup first, then gives the GameObject a fixed name matching
            // the class.
            base.Awake();
            this.gameObject.name = "CCSaveManagerToolbox";
        }


        /// <summary>
        /// Gates the file write in the bytecoin setters, the kit setters and the per-field level
        /// setters; the other setters save regardless.
        /// </summary>
        private bool _automaticSave = true;
        /// <summary>
        /// While locked, the gated setters change memory only; the changes reach disk through a
        /// later explicit save, for example SaveAllData, which covers economy, levels and kit.
        /// </summary>
        public void LockAutomaticSave()
        {
            _automaticSave = false;
        }
        public void UnlockAutomaticSave()
        {
            _automaticSave = true;
        }
        /// <summary>
        /// Writes seven parts; the character file and the three inventories are not included. A
        /// part whose cache is still null is skipped by its own save method, so untouched parts are
        /// not written out as empty files.
        /// </summary>
        public virtual void SaveAllData()
        {
            SaveEconomyData();
            SaveLevelData();
            SaveCyberbookData();
            SaveFirmwareData();
            SaveKitData();
            SaveCertificateData();
            SaveSettingsData();
        }
        /// <summary>
        /// Reloads the same seven parts from disk, overwriting unsaved in-memory changes; the
        /// character cache and inventory caches stay as they are.
        /// </summary>
        public virtual void LoadAllData()
        {
            LoadEconomyData();
            LoadLevelData();
            LoadCyberbookData();
            LoadFirmwareData();
            LoadKitData();
            LoadCertificateData();
            LoadSettingsData();
        }
        /// <summary>
        /// Removes every file this class manages, character and inventories included, and clears
        /// every cache.
        /// </summary>
        public virtual void DeleteAllData()
        {
            DeleteEconomyData();
            DeleteLevelData();
            DeleteCyberbookData();
            DeleteFirmwareData();
            DeleteKitData();
            DeleteCharacterData();
            DeleteCertificateData();
            DeleteSettingsData();
            DeleteInventoryKit();
            DeleteInventoryWeapon();
            DeleteInventoryBackpack();
        }
        /// <summary>
        /// Same as DeleteAllData except settings are kept, so the privacy-policy flag and the music
        /// and sound-effect choices survive a new game.
        /// </summary>
        public void DeleteDataForNewGame()
        {
            DeleteEconomyData();
            DeleteLevelData();
            DeleteCyberbookData();
            DeleteFirmwareData();
            DeleteKitData();
            DeleteCharacterData();
            DeleteCertificateData();

            DeleteInventoryKit();
            DeleteInventoryWeapon();
            DeleteInventoryBackpack();
        }
        /// <summary>
        /// Public wrappers over the protected loaders; each forces a fresh read from disk even if
        /// the part is already cached.
        /// </summary>
        public virtual void LoadKit()
        {
            LoadKitData();
        }
        public virtual void LoadEconomy()
        {
            LoadEconomyData();
        }
        public virtual void LoadCyberbook()
        {
            LoadCyberbookData();
        }
        public virtual void LoadFirmware()
        {
            LoadFirmwareData();
        }
        public virtual void LoadLevel()
        {
            LoadLevelData();
        }
        public virtual void LoadCertificate()
        {
            LoadCertificateData();
        }
        public virtual void LoadSettings()
        {
            LoadSettingsData();
        }
        /// <summary>
        /// The CheckPersistent methods only log the matching part; CheckPersistentSettings has an
        /// empty body and logs nothing.
        /// </summary>
        public virtual void CheckPersistentKit()
        {
            PrintAllKitData();
        }
        public virtual void CheckPersistentEconomy()
        {
            PrintAllEconomyData();
        }
        public virtual void CheckPersistentCyberbook()
        {
            PrintAllCyberbookData();
        }
        public virtual void CheckPersistentFirmware()
        {
            PrintAllFirmwareData();
        }
        public virtual void CheckPersistentLevel()
        {
            PrintAllLevelData();
        }
        public virtual void CheckPersistentCertificate()
        {
            PrintAllCertificateData();
        }
        public virtual void CheckPersistentSettings()
        {
        }
        /// <summary>
        /// Logs every part except settings while stack traces are switched off for Log-type
        /// messages, which keeps the dump compact.
        /// </summary>
        public virtual void CheckAllPersistentData()
        {
            Application.SetStackTraceLogType(UnityEngine.LogType.Log, StackTraceLogType.None);

            PrintAllCharacterData();
            PrintAllKitData();
            PrintAllEconomyData();
            PrintAllCyberbookData();
            PrintAllFirmwareData();
            PrintAllLevelData();
            PrintAllCertificateData();

            // Sets Log-type stack traces to ScriptOnly afterwards, whatever the setting was before
            // the call.
            Application.SetStackTraceLogType(UnityEngine.LogType.Log, StackTraceLogType.ScriptOnly);
        }

        // CYBERBOOK START
        protected Dictionary<string, CyberbookPersistentData> _cyberbook;
        /// <summary>
        /// Lazy-load guard for the cyberbook dictionary, same rules as CheckCertificate.
        /// </summary>
        protected void CheckCyberbook()
        {
            if (_cyberbook == null)
            {
                LoadCyberbookData();
            }
        }
        /// <summary>
        /// Unknown word ids return a default record that is not stored, so lookups never add
        /// entries.
        /// </summary>
        public virtual CyberbookPersistentData GetCyberbookWord(string wordId)
        {
            CheckCyberbook();
            if (_cyberbook.ContainsKey(wordId))
            {
                return _cyberbook[wordId];
            }

            return new CyberbookPersistentData();
        }
        /// <summary>
        /// True only for ids actually stored, unlike GetCyberbookWord, which returns something for
        /// any id.
        /// </summary>
        public virtual bool CyberbookHasWord(string wordId)
        {
            CheckCyberbook();
            return _cyberbook.ContainsKey(wordId);
        }
        /// <summary>
        /// For an unknown word this is the seen value of a default-constructed record.
        /// </summary>
        public virtual bool CyberbookWordSeen(string wordId)
        {
            CheckCyberbook();
            return GetCyberbookWord(wordId).seen;
        }
        /// <summary>
        /// Creates or replaces the entry, resetting seen to the given value (false by default),
        /// then saves the cyberbook file.
        /// </summary>
        public virtual void SetCyberbookWord(string wordId, bool seen = false)
        {
            CheckCyberbook();
            CyberbookPersistentData information = new CyberbookPersistentData(wordId, seen);
            _cyberbook[wordId] = information;
            SaveCyberbookData();
        }
        /// <summary>
        /// Note the argument order: flag first, then id. Changes seen on the record
        /// GetCyberbookWord returns and saves, but only when that record's id is non-empty.
        /// </summary>
        public void SetSeenForWord(bool s, string wordId)
        {
            CheckCyberbook();
            var info = GetCyberbookWord(wordId);
            if (info.id.Length > 0)
            {
                info.seen = s;
                SaveCyberbookData();
            }
        }

        /// <summary>
        /// Skips when the cache is null, otherwise wraps and overwrites the cyberbook file.
        /// </summary>
        protected virtual void SaveCyberbookData()
        {
            if (_cyberbook == null)
            {
                return;
            }

            CyberbookDictPersistentData data = new CyberbookDictPersistentData(_cyberbook);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + CYBERBOOK_PERSISTENT_DATA_FILENAME + ".dat");
                bf.Serialize(file, data);
                file.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error saveing file.");
                throw e;
            }
        }
        /// <summary>
        /// Replaces the cyberbook cache from disk, or with an empty dictionary when there is no
        /// file.
        /// </summary>
        protected virtual void LoadCyberbookData()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + CYBERBOOK_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + CYBERBOOK_PERSISTENT_DATA_FILENAME + ".dat", FileMode.Open);
                    _cyberbook = (bf.Deserialize(file) as CyberbookDictPersistentData).cyberbook;
                    file.Close();
                }
                else
                {
                    _cyberbook = new Dictionary<string, CyberbookPersistentData>();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file CYBERBOOK.");
                throw e;
            }
        }
        /// <summary>
        /// Nulls the cache and removes the file, so the next access starts with no words.
        /// </summary>
        public virtual void DeleteCyberbookData()
        {
            _cyberbook = null;
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + CYBERBOOK_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + CYBERBOOK_PERSISTENT_DATA_FILENAME + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file CYBERBOOK.");
                throw e;
            }
        }
        /// <summary>
        /// Logs each word id and its printInfo output, or nothing at all when empty.
        /// </summary>
        public virtual void PrintAllCyberbookData()
        {
            CheckCyberbook();
            // se ho nessuna entry non stampo nulla
            if (_cyberbook.Count <= 0)
                return;

            // stampo tutti gli elementi del dictionary
            Debug.LogFormat("<color=green>CYBERBOOK DATA</color> \n");
            foreach (var information in _cyberbook)
            {
                Debug.LogFormat("<color=darkblue>WORD " + information.Key + "</color>");
                information.Value.printInfo();
            }
            Debug.Log("--------------");
        }
        // CYBERBOOK END

        // ECONOMY START
        protected int? _bytecoin;
        /// <summary>
        /// Reading the balance loads it on first use; after LoadEconomyData it holds the stored
        /// value, or 0 when no file exists.
        /// </summary>
        public int bytecoin
        {
            get
            {
                if (!_bytecoin.HasValue)
                    LoadEconomyData();

                return _bytecoin.Value;
            }
        }
        /// <summary>
        /// Sets the balance and writes it immediately, without raising EconomyChanged and without
        /// looking at the automatic-save lock.
        /// </summary>
        public virtual void SaveEconomyInfo(int bytecoin)
        {
            _bytecoin = bytecoin;
            SaveEconomyData();
        }
        /// <summary>
        /// Overwrites the balance, notifies EconomyChanged subscribers, then writes the file only
        /// while automatic saving is unlocked.
        /// </summary>
        public void SetBytecoin(int b)
        {
            if (!_bytecoin.HasValue)
                LoadEconomyData();

            _bytecoin = b;
            EconomyChanged();
            if (_automaticSave)
            {
                SaveEconomyData();
            }
        }
        /// <summary>
        /// The load before += matters: adding to a null int? leaves it null. Example: stored 40,
        /// AddBytecoin(15) gives 55; b is added as given, with no range check.
        /// </summary>
        public void AddBytecoin(int b)
        {
            if (!_bytecoin.HasValue)
                LoadEconomyData();

            _bytecoin += b;
            EconomyChanged();
            if (_automaticSave)
            {
                SaveEconomyData();
            }
        }
        /// <summary>
        /// Refuses any withdrawal that would go below zero, logging an error and changing nothing.
        /// Example: balance 50, remove 80 gives -30, so false and no event; remove 30 leaves 20,
        /// raises EconomyChanged, saves if unlocked and returns true.
        /// </summary>
        public bool RemoveBytecoin(int b)
        {
            if (!_bytecoin.HasValue)
                LoadEconomyData();

            if ((_bytecoin - b) < 0)
            {
                Debug.LogError("Possible Bytecoin negative value");
                return false;
            }

            _bytecoin -= b;
            EconomyChanged();
            if (_automaticSave)
            {
                SaveEconomyData();
            }
            return true;
        }
        /// <summary>
        /// Same test as RemoveBytecoin with no side effects beyond the first-use load: balance 30
        /// and b 30 gives true, b 31 gives false.
        /// </summary>
        public bool RemoveBytecoinHasPossible(int b)
        {
            if (!_bytecoin.HasValue)
                LoadEconomyData();

            return ((_bytecoin - b) >= 0);
        }

        /// <summary>
        /// Skips when no balance is loaded, so after DeleteEconomyData the file is not rewritten as
        /// zero until the balance is read or set again.
        /// </summary>
        public virtual void SaveEconomyData()
        {
            if (!_bytecoin.HasValue)
                return;

            try
            {
                EconomyPersistentData data = new EconomyPersistentData();
                // Reading through the property cannot trigger a load here, because the value was
                // just checked to exist.
                data.bytecoin = bytecoin;

                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + ECONOMY_PERSISTENT_DATA_FILENAME + ".dat");
                bf.Serialize(file, data);
                file.Close();
                // Assigns back the value just written; the balance is unchanged by saving.
                _bytecoin = data.bytecoin;
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error saving file.");
                throw e;
            }
        }
        /// <summary>
        /// Replaces the cached balance from disk, discarding any unsaved change.
        /// </summary>
        public virtual void LoadEconomyData()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + ECONOMY_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + ECONOMY_PERSISTENT_DATA_FILENAME + ".dat", FileMode.Open);
                    // A file of another type gives null here, and reading its bytecoin then throws
                    // into the catch below.
                    EconomyPersistentData data = bf.Deserialize(file) as EconomyPersistentData;
                    file.Close();
                    _bytecoin = data.bytecoin;
                }
                else
                {
                    // No file means a starting balance of zero.
                    _bytecoin = 0;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file ECONOMY.");
                throw e;
            }
        }
        /// <summary>
        /// Setting null makes the next read reload, find no file and start at 0.
        /// </summary>
        public virtual void DeleteEconomyData()
        {
            _bytecoin = null;
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + ECONOMY_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + ECONOMY_PERSISTENT_DATA_FILENAME + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file ECONOMY.");
                throw e;
            }
        }
        /// <summary>
        /// Unlike the other printers, this always logs, even a zero balance.
        /// </summary>
        public virtual void PrintAllEconomyData()
        {
            if (!_bytecoin.HasValue)
                LoadEconomyData();
            Debug.LogFormat("<color=green>ECONOMY DATA</color> \n");
            Debug.LogFormat("bytecoin: {0} ", _bytecoin.Value);
            Debug.Log("---------------");
        }
        // ECONOMY END

        // FIRMWARE START
        protected Dictionary<string, FirmwarePersistentData> _firmware;
        /// <summary>
        /// Lazy-load guard for the firmware dictionary, same rules as CheckCertificate.
        /// </summary>
        protected void CheckFirmware()
        {
            if (_firmware == null)
            {
                LoadFirmwareData();
            }
        }
        /// <summary>
        /// Unknown ids return a default record that is not stored.
        /// </summary>
        public virtual FirmwarePersistentData GetFirmwareWord(string wordId)
        {
            CheckFirmware();
            if (_firmware.ContainsKey(wordId))
            {
                return _firmware[wordId];
            }
            return new FirmwarePersistentData();
        }
        /// <summary>
        /// True only for ids actually stored in the firmware dictionary.
        /// </summary>
        public virtual bool FirmwareHasWord(string wordId)
        {
            CheckFirmware();
            return _firmware.ContainsKey(wordId);
        }
        /// <summary>
        /// Does its own null check before GetFirmwareWord, which checks again; the result follows
        /// the same rules as CyberbookWordSeen.
        /// </summary>
        public virtual bool FirmwareWordSeen(string wordId)
        {
            if (_firmware == null)
            {
                LoadFirmwareData();
            }
            return GetFirmwareWord(wordId).seen;
        }
        /// <summary>
        /// Creates or replaces the entry with the given seen flag (false by default) and saves the
        /// firmware file.
        /// </summary>
        public virtual void SetFirmwareWord(string wordId, bool seen = false)
        {
            CheckFirmware();
            FirmwarePersistentData information = new FirmwarePersistentData(wordId, seen);
            _firmware[wordId] = information;
            SaveFirmwareData();
        }
        /// <summary>
        /// Unlike SetSeenForWord there is no id check: it changes the returned record and writes
        /// the firmware file on every call.
        /// </summary>
        public void SetFirmwareSeenForWord(bool s, string wordId)
        {
            CheckFirmware();
            var info = GetFirmwareWord(wordId);
            info.seen = s;
            SaveFirmwareData();
        }

        /// <summary>
        /// Skips when the cache is null, otherwise wraps and overwrites the firmware file.
        /// </summary>
        protected virtual void SaveFirmwareData()
        {
            if (_firmware == null)
            {
                return;
            }

            FirmwareDictPersistentData data = new FirmwareDictPersistentData(_firmware);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + FIRMWARE_PERSISTENT_DATA_FILENAME + ".dat");
                bf.Serialize(file, data);
                file.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error writing file.");
                throw e;
            }
        }
        /// <summary>
        /// Replaces the firmware cache from disk, or with an empty dictionary when there is no
        /// file.
        /// </summary>
        protected virtual void LoadFirmwareData()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + FIRMWARE_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + FIRMWARE_PERSISTENT_DATA_FILENAME + ".dat", FileMode.Open);
                    _firmware = (bf.Deserialize(file) as FirmwareDictPersistentData).firmware;
                    file.Close();
                }
                else
                {
                    _firmware = new Dictionary<string, FirmwarePersistentData>();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file FIRMWARE.");
                throw e;
            }
        }
        /// <summary>
        /// Nulls the cache and removes the file, so the next access starts empty.
        /// </summary>
        public virtual void DeleteFirmwareData()
        {
            _firmware = null;
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + FIRMWARE_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + FIRMWARE_PERSISTENT_DATA_FILENAME + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file FIRMWARE.");
                throw e;
            }
        }
        /// <summary>
        /// Logs each firmware id and its printInfo output, or nothing when empty.
        /// </summary>
        public virtual void PrintAllFirmwareData()
        {
            CheckFirmware();
            // se ho nessuna entry non stampo nulla
            if (_firmware.Count <= 0)
                return;

            // stampo tutti gli elementi del dictionary
            Debug.LogFormat("<color=green>FIRMWARE DATA</color> \n");
            foreach (var information in _firmware)
            {
                Debug.LogFormat("<color=darkblue>FIRMWARE " + information.Key + "</color>");
                information.Value.printInfo();
            }
            Debug.Log("---------------");
        }
        // FIRMWARE END

        // INVENTORY START
        #region INVENTORY START
        // GENERICS
        protected virtual void SaveInventoryData(InventoryDictPersistentData data, string savePath)
        {
            // Shared writer for the three inventory files: savePath is the bare name, extended to
            // persistentDataPath + "/" + savePath + ".dat" and overwritten. Failures log the path
            // and the exception message, then rethrow.
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + savePath + ".dat");
                bf.Serialize(file, data);
                file.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error writing file INVENTORY " + savePath + " .");
                Debug.Log(e.Message);
                throw e;
            }
        }
        protected virtual InventoryDictPersistentData LoadInventoryData(string savePath)
        {
            // Returns the deserialized object, or a new InventoryDictPersistentData when the file
            // is absent; the inventory cache fields are set by the per-inventory loaders, not
            // here.
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + savePath + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + savePath + ".dat", FileMode.Open);
                    var dataLoaded = (bf.Deserialize(file) as InventoryDictPersistentData);
                    file.Close();
                    return dataLoaded;
                }
                else
                {
                    return new InventoryDictPersistentData();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file INVENTORY " + savePath + " .");
                Debug.Log(e.Message);

                throw e;
            }
        }
        protected virtual void DeleteInventoryData(string savePath)
        {
            // Does nothing when the file is absent; other errors are logged and rethrown.
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + savePath + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + savePath + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file.");
                Debug.Log(e.Message);

                throw e;
            }
        }

        // BACKPACK
        public virtual Object[] GetAllResoucesBackpack()
        {
            // Loads every BaseItem asset under the backpack folder of the Resources directories;
            // it does not read the saved backpack data.
            return Resources.LoadAll(INVENTORY_BACKPACK_RESOURCE_DATA_FOLDER, typeof(BaseItem));
        }
        /// <summary>
        /// Rebuilds the dictionary from the inventory's current slots on every call, so items no
        /// longer in the inventory drop out of the file.
        /// </summary>
        public virtual void SaveInventoyBackpack(Inventory inventoryToSave)
        {
            InventoryDictPersistentData data = new InventoryDictPersistentData();
            foreach (var item in inventoryToSave.Content)
            {
                // Null slots are empty and skipped.
                if (item != null)
                {
                    InventoryPersistentData info = new InventoryPersistentData();
                    info.id = item.ItemID;
                    info.quantity = item.Quantity;
                    // Entries are keyed by ItemID, so slots sharing an ID collapse into one entry
                    // with the quantity of the last such slot: slots of 3 and 5 of one item are
                    // saved as 5, not 8.
                    data.inventory[info.id] = info;
                }
            }
            // The cache is set to the dictionary just written, so it matches the file without a
            // reload.
            _inventoryBackpack = data.inventory;
            SaveInventoryData(data, INVENTORY_BACKPACK_PERSISTENT_DATA_FILENAME);
        }
        /// <summary>
        /// Always reads the file, with no lazy guard; the dictionary returned is the cache itself,
        /// so edits to it change the cache too.
        /// </summary>
        public virtual Dictionary<string, InventoryPersistentData> LoadInventoryBackpack()
        {
            var data = LoadInventoryData(INVENTORY_BACKPACK_PERSISTENT_DATA_FILENAME);
            _inventoryBackpack = data.inventory;
            return _inventoryBackpack;
        }
        /// <summary>
        /// Clears the cache and removes the backpack file if present.
        /// </summary>
        public virtual void DeleteInventoryBackpack()
        {
            _inventoryBackpack = null;
            DeleteInventoryData(INVENTORY_BACKPACK_PERSISTENT_DATA_FILENAME);
        }

        // KIT
        public virtual Object[] GetAllResoucesKit()
        {
            // Loads every CCInventoryItem asset under the kit folder of the Resources directories.
            return Resources.LoadAll(INVENTORY_KIT_RESOURCE_DATA_FOLDER, typeof(CCInventoryItem));
        }
        /// <summary>
        /// Same slot-to-dictionary rules as the backpack save, written to the kit inventory file.
        /// </summary>
        public virtual void SaveInventoyKit(Inventory inventoryToSave)
        {
            InventoryDictPersistentData data = new InventoryDictPersistentData();
            foreach (var item in inventoryToSave.Content)
            {
                if (item != null)
                {
                    InventoryPersistentData info = new InventoryPersistentData();
                    info.id = item.ItemID;
                    info.quantity = item.Quantity;
                    data.inventory[info.id] = info;
                }
            }
            _inventoryKit = data.inventory;
            SaveInventoryData(data, INVENTORY_KIT_PERSISTENT_DATA_FILENAME);
        }
        /// <summary>
        /// Reads the kit inventory file each call and returns the cached dictionary itself.
        /// </summary>
        public virtual Dictionary<string, InventoryPersistentData> LoadInventoryKit()
        {
            var data = LoadInventoryData(INVENTORY_KIT_PERSISTENT_DATA_FILENAME);
            _inventoryKit = data.inventory;
            return _inventoryKit;
        }
        /// <summary>
        /// Clears the cache and removes the kit inventory file if present.
        /// </summary>
        public virtual void DeleteInventoryKit()
        {
            _inventoryKit = null;
            DeleteInventoryData(INVENTORY_KIT_PERSISTENT_DATA_FILENAME);
        }

        // WEAPON
        public virtual Object[] GetAllResoucesWeapon()
        {
            // Loads InventoryEngineWeapon assets from the shared weapons folder.
            return Resources.LoadAll(INVENTORY_WEAPON_RESOURCE_DATA_FOLDER, typeof(InventoryEngineWeapon));
        }
        /// <summary>
        /// Loads BaseItem assets from the same folder, so anything there that is a BaseItem is
        /// returned.
        /// </summary>
        public virtual Object[] GetAllResoucesAmmo()
        {
            return Resources.LoadAll(INVENTORY_AMMO_RESOURCE_DATA_FOLDER, typeof(BaseItem));
        }
        /// <summary>
        /// Same slot rules as the backpack save; with saveAmmo false, the default, ammo-class items
        /// are left out of the file while every other class is kept.
        /// </summary>
        public virtual void SaveInventoyWeapon(Inventory inventoryToSave, bool saveAmmo = false)
        {
            InventoryDictPersistentData data = new InventoryDictPersistentData();
            foreach (var item in inventoryToSave.Content)
            {
                if (item != null)
                {
                    if (item.ItemClass == ItemClasses.Ammo && !saveAmmo)
                        continue;

                    InventoryPersistentData info = new InventoryPersistentData();
                    info.id = item.ItemID;
                    info.quantity = item.Quantity;
                    data.inventory[info.id] = info;
                }
            }
            _inventoryWeapon = data.inventory;
            SaveInventoryData(data, INVENTORY_WEAPON_PERSISTENT_DATA_FILENAME);
        }
        /// <summary>
        /// Reads the weapon inventory file each call and returns the cached dictionary itself.
        /// </summary>
        public virtual Dictionary<string, InventoryPersistentData> LoadInventoryWeapon()
        {
            var data = LoadInventoryData(INVENTORY_WEAPON_PERSISTENT_DATA_FILENAME);
            _inventoryWeapon = data.inventory;
            return _inventoryWeapon;
        }
        /// <summary>
        /// Clears the cache and removes the weapon inventory file if present.
        /// </summary>
        public virtual void DeleteInventoryWeapon()
        {
            _inventoryWeapon = null;
            DeleteInventoryData(INVENTORY_WEAPON_PERSISTENT_DATA_FILENAME);
        }

        /// <summary>
        /// Last saved or loaded inventory dictionaries; null until one of those calls and again
        /// after the matching delete.
        /// </summary>
        protected Dictionary<string, InventoryPersistentData> _inventoryBackpack;
        protected Dictionary<string, InventoryPersistentData> _inventoryKit;
        protected Dictionary<string, InventoryPersistentData> _inventoryWeapon;
        #endregion INVENTORY END

        // KIT START
        protected Dictionary<string, KitPersistentData> _kit;
        /// <summary>
        /// Lazy-load guard for the kit dictionary, same rules as CheckCertificate.
        /// </summary>
        protected void CheckKit()
        {
            if (_kit == null)
            {
                LoadKitData();
            }
        }
        /// <summary>
        /// For an unknown item returns a new record built from the id passed through
        /// GameUtils.CovertItemIdToGDEid; the record is not stored.
        /// </summary>
        public virtual KitPersistentData GetKitItemInfo(string itemId)
        {
            CheckKit();
            if (_kit.ContainsKey(itemId))
            {
                return _kit[itemId];
            }
            return new KitPersistentData(PrileRel.Cybercity.Tools.GameUtils.CovertItemIdToGDEid(itemId));
        }
        /// <summary>
        /// Same lookup, but the fallback record keeps kitId unchanged.
        /// </summary>
        public virtual KitPersistentData GetKitInfo(string kitId)
        {
            CheckKit();
            if (_kit.ContainsKey(kitId))
            {
                return _kit[kitId];
            }
            return new KitPersistentData(kitId); ;
        }
        public virtual bool KitHasItem(string itemId)
        {
            CheckKit();
            return _kit.ContainsKey(itemId);
        }
        /// <summary>
        /// Creates or replaces the entry with the given type and level (default 1), so an existing
        /// level is overwritten; saves only while unlocked.
        /// </summary>
        public virtual void SetKitItem(string itemId, CCKitType type, int level = 1)
        {
            CheckKit();
            KitPersistentData information = new KitPersistentData(itemId, type, level);
            _kit[itemId] = information;
            if (_automaticSave)
            {
                SaveKitData();
            }
        }
        /// <summary>
        /// Fails with a logged error and false for an item not stored, instead of creating it; the
        /// level is written as given, with no limit to KIT_MAX_LEVEL.
        /// </summary>
        public virtual bool SetKitItemLevel(string itemId, int level = 1)
        {
            CheckKit();
            if (!KitHasItem(itemId))
            {
                Debug.LogError("not found for kit " + itemId);
                return false;
            }
            KitPersistentData information = GetKitItemInfo(itemId);
            information.level = level;
            // Writing the record back into the dictionary keeps the stored entry current whether
            // KitPersistentData is a class or a struct.
            _kit[itemId] = information;
            if (_automaticSave)
            {
                SaveKitData();
            }
            return true;
        }
        /// <summary>
        /// Logs an error and returns false for an unknown item; otherwise removes it and saves
        /// while unlocked.
        /// </summary>
        public virtual bool RemoveKitItem(string itemId)
        {
            CheckKit();
            if (!KitHasItem(itemId))
            {
                Debug.LogError("not found kit " + itemId);
                return false;
            }

            _kit.Remove(itemId);
            if (_automaticSave)
            {
                SaveKitData();
            }
            return true;
        }

        /// <summary>
        /// False for unknown items and for an item whose level equals KIT_MAX_LEVEL; any other
        /// stored level counts as upgradable.
        /// </summary>
        public virtual bool CanUpgradeKitItem(string itemId)
        {
            CheckKit();
            KitPersistentData info = GetKitItemInfo(itemId);
            if (!KitHasItem(itemId))
            {
                Debug.LogError("not found for kit " + itemId);
                return false;
            }
            if (info.level == KIT_MAX_LEVEL)
                return false;
            return true;
        }
        /// <summary>
        /// Cost of going from the current level to the next, read from CCLevelToolbox at level+1
        /// for the item's type. Example: an Attack item at level 3 costs
        /// GetKitAttackData(4).costUpgrade. Returns -1 for unknown items, for items at
        /// KIT_MAX_LEVEL and for a type no case matches.
        /// </summary>
        public virtual int GetUpgradeCostKitItem(string itemId)
        {
            CheckKit();
            if (!KitHasItem(itemId))
            {
                Debug.LogError("not found for kit " + itemId);
                return -1;
            }
            KitPersistentData info = GetKitItemInfo(itemId);
            if (info.level == KIT_MAX_LEVEL)
                return -1;

            int cost = -1;
            switch (info.type)
            {
                case CCKitType.Attack:
                    cost = CCLevelToolbox.Instance.GetKitAttackData(info.level + 1).costUpgrade;
                    break;
                case CCKitType.Defense:
                    cost = CCLevelToolbox.Instance.GetKitDefenseData(info.level + 1).costUpgrade;

                    break;
                case CCKitType.Stamina:
                    cost = CCLevelToolbox.Instance.GetKitStaminaData(info.level + 1).costUpgrade;

                    break;
                case CCKitType.Tech:
                    cost = CCLevelToolbox.Instance.GetKitTechData(info.level + 1).costUpgrade;

                    break;
            }
            return cost;
        }
        /// <summary>
        /// A negative level, the default -1, means the item's current level; the table is read at
        /// that level itself, whereas the cost reads level+1. Returns -1 when the item is unknown
        /// or its stored level is KIT_MAX_LEVEL or more, whatever level was passed.
        /// </summary>
        public virtual float GetUpgradeDurationKitItem(string itemId, int level = -1)
        {
            CheckKit();
            if (!KitHasItem(itemId))
            {
                Debug.LogError("not found for kit " + itemId);
                return -1;
            }
            KitPersistentData info = GetKitItemInfo(itemId);
            float duration = -1;
            if (level < 0)
            {
                level = info.level;
            }
            if (info.level >= KIT_MAX_LEVEL)
                return duration;

            switch (info.type)
            {
                case CCKitType.Attack:
                    duration = CCLevelToolbox.Instance.GetKitAttackData(level).duration;
                    break;
                case CCKitType.Defense:
                    duration = CCLevelToolbox.Instance.GetKitDefenseData(level).duration;

                    break;
                case CCKitType.Stamina:
                    duration = CCLevelToolbox.Instance.GetKitStaminaData(level).duration;

                    break;
                case CCKitType.Tech:
                    duration = CCLevelToolbox.Instance.GetKitTechData(level).duration;

                    break;
            }
            return duration;
        }

        /// <summary>
        /// Checks in order that the item is stored, below the maximum and affordable; only then is
        /// the cost charged and the level raised by one. Example: level 3, cost 100, balance 150
        /// ends with balance 50 and level 4.
        /// </summary>
        public virtual bool UpgradeKitItem(string itemId)
        {
            CheckKit();
            KitPersistentData info = GetKitItemInfo(itemId);
            if (!KitHasItem(itemId))
            {
                Debug.LogError("not found for kit " + itemId);
                return false;
            }
            if (!CanUpgradeKitItem(itemId))
            {
                Debug.LogError("max level reached for kit " + itemId);
                return false;
            }

            // The cost is looked up again for the charge; nothing between the two calls changes
            // the level, so both calls give the same value.
            if (GetUpgradeCostKitItem(itemId) > bytecoin)
            {
                Debug.LogError("not enough money for kit " + itemId);
                return false;
            }
            // RemoveBytecoin raises EconomyChanged and saves the economy file under its own lock
            // check; the comparison above has already made sure the balance covers the cost.
            this.RemoveBytecoin(GetUpgradeCostKitItem(itemId));
            info.level++;
            _kit[itemId] = info;
            if (_automaticSave)
            {
                SaveKitData();
            }
            return true;
        }

        /// <summary>
        /// Skips when the cache is null, otherwise wraps and overwrites the kit file.
        /// </summary>
        protected virtual void SaveKitData()
        {
            if (_kit == null)
            {
                return;
            }

            KitDictPersistentData data = new KitDictPersistentData(_kit);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + KIT_PERSISTENT_DATA_FILENAME + ".dat");
                bf.Serialize(file, data);
                file.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error saving file KIT.");
                throw e;
            }
        }
        /// <summary>
        /// Replaces the kit cache from disk, or with an empty dictionary when there is no file.
        /// </summary>
        protected virtual void LoadKitData()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + KIT_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + KIT_PERSISTENT_DATA_FILENAME + ".dat", FileMode.Open);
                    _kit = (bf.Deserialize(file) as KitDictPersistentData).kit;
                    file.Close();
                }
                else
                {
                    _kit = new Dictionary<string, KitPersistentData>();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file KIT.");
                throw e;
            }
        }
        /// <summary>
        /// Nulls the cache and removes the kit file, so the next access starts with no items.
        /// </summary>
        public virtual void DeleteKitData()
        {
            _kit = null;
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + KIT_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + KIT_PERSISTENT_DATA_FILENAME + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file.");
                throw e;
            }
        }
        /// <summary>
        /// Logs each kit id and its printInfo output, or nothing when empty.
        /// </summary>
        public virtual void PrintAllKitData()
        {
            CheckKit();
            // se ho nessuna entry non stampo nulla
            if (_kit.Count <= 0)
                return;

            // stampo tutti gli elementi del dictionary
            Debug.LogFormat("<color=green>KIT DATA</color> \n");
            foreach (var information in _kit)
            {
                Debug.LogFormat("<color=darkblue>KIT " + information.Key + "</color>");
                information.Value.printInfo();
            }
            Debug.Log("--------------- \n");
        }
        // KIT END

        // LEVELS START
        protected Dictionary<string, LevelPersistentData> _levels;
        /// <summary>
        /// Exposes the cached dictionary itself, loaded on first access; changes made through it
        /// reach disk only on a later level save, such as SaveAllData or a level setter.
        /// </summary>
        public Dictionary<string, LevelPersistentData> Levels
        {
            get
            {
                CheckLevel();
                return _levels;
            }
        }
        protected void CheckLevel()
        {
            if (_levels == null)
            {
                LoadLevelData();
            }
        }
        /// <summary>
        /// Unknown levels yield a default record not yet stored; the per-field setters below store
        /// it.
        /// </summary>
        public virtual LevelPersistentData GetLevelInfo(string levelName)
        {
            CheckLevel();
            if (_levels.ContainsKey(levelName))
            {
                return _levels[levelName];
            }
            return new LevelPersistentData();
        }
        /// <summary>
        /// The per-field getters return 0 (0f for time) for unknown levels rather than reading a
        /// default record.
        /// </summary>
        public virtual int GetQuestPassedForLevel(string levelName)
        {
            CheckLevel();
            if (_levels.ContainsKey(levelName))
            {
                return _levels[levelName].questPassed;
            }
            return 0;
        }
        public virtual int GetEnemyKilledForLevel(string levelName)
        {
            CheckLevel();
            if (_levels.ContainsKey(levelName))
            {
                return _levels[levelName].enemyKilled;
            }
            return 0;
        }
        public virtual int GetMinigameHighscoreForLevel(string levelName)
        {
            CheckLevel();
            if (_levels.ContainsKey(levelName))
            {
                return _levels[levelName].minigameScore;
            }
            return 0;
        }
        public virtual int GetBytecoinCollectedForLevel(string levelName)
        {
            CheckLevel();
            if (_levels.ContainsKey(levelName))
            {
                return _levels[levelName].bytecoinCollected;
            }
            return 0;
        }
        public virtual int GetRankLevel(string levelName)
        {
            CheckLevel();
            if (_levels.ContainsKey(levelName))
            {
                return _levels[levelName].rank;
            }
            return 0;
        }
        public virtual int GetHighscoreForLevel(string levelName)
        {
            CheckLevel();
            if (_levels.ContainsKey(levelName))
            {
                return _levels[levelName].levelHighScore;
            }
            return 0;
        }
        public virtual float GetCompletedTimeForLevel(string levelName)
        {
            CheckLevel();
            if (_levels.ContainsKey(levelName))
            {
                return _levels[levelName].completedTime;
            }
            return 0f;
        }
        /// <summary>
        /// Replaces the whole record and saves even while automatic saving is locked; the level
        /// name is only the key and is not passed into the record.
        /// </summary>
        public virtual void SetLevelInfo(int questPassed, int enemyKilled, int minigameScore, int bytecoinCollected, int rank, int levelHighscore, float completedTime, string levelName, bool played = true)
        {
            CheckLevel();
            var information = new LevelPersistentData(questPassed, enemyKilled, minigameScore, bytecoinCollected, rank, levelHighscore, completedTime, played);
            _levels[levelName] = information;
            SaveLevelData();
        }

        /// <summary>
        /// Skips when the cache is null, otherwise wraps and overwrites the level file.
        /// </summary>
        protected virtual void SaveLevelData()
        {
            if (_levels == null)
            {
                return;
            }

            LevelDictPersistentData data = new LevelDictPersistentData(_levels);
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + LEVEL_PERSISTENT_DATA_FILENAME + ".dat");
                bf.Serialize(file, data);
                file.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error saving file LEVEL.");
                throw e;
            }
        }
        /// <summary>
        /// Replaces the level cache from disk, or with an empty dictionary when there is no file.
        /// </summary>
        protected virtual void LoadLevelData()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + LEVEL_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + LEVEL_PERSISTENT_DATA_FILENAME + ".dat", FileMode.Open);
                    _levels = (bf.Deserialize(file) as LevelDictPersistentData).levels;
                    file.Close();
                }
                else
                {
                    _levels = new Dictionary<string, LevelPersistentData>();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file LEVEL.");
                throw e;
            }
        }
        /// <summary>
        /// Nulls the cache and removes the level file, so every level reads as unplayed defaults
        /// afterwards.
        /// </summary>
        public virtual void DeleteLevelData()
        {
            _levels = null;
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + LEVEL_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + LEVEL_PERSISTENT_DATA_FILENAME + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file.");
                throw e;
            }
        }

        /// <summary>
        /// The per-field setters each read the record, or a default one for a new level, change one
        /// field, store it back and save only while unlocked. Example: SetRankForLevel(2, name) on
        /// an unknown level stores a default record whose rank is 2.
        /// </summary>
        public void SetQuestPassedForLevel(int q, string levelName)
        {
            CheckLevel();
            var info = GetLevelInfo(levelName);
            info.questPassed = q;
            _levels[levelName] = info;
            if (_automaticSave)
            {
                SaveLevelData();
            }
        }
        public void SetEnemyKilledForLevel(int e, string levelName)
        {
            CheckLevel();
            var info = GetLevelInfo(levelName);
            info.enemyKilled = e;
            _levels[levelName] = info;
            if (_automaticSave)
            {
                SaveLevelData();
            }
        }

        public void SetMinigameScoreForLevel(int m, string levelName)
        {
            CheckLevel();
            var info = GetLevelInfo(levelName);
            info.minigameScore = m;
            _levels[levelName] = info;
            if (_automaticSave)
            {
                SaveLevelData();
            }
        }
        public void SetBytecoinEarnedForLevel(int b, string levelName)
        {
            CheckLevel();
            var info = GetLevelInfo(levelName);
            info.bytecoinCollected = b;
            _levels[levelName] = info;
            if (_automaticSave)
            {
                SaveLevelData();
            }
        }
        public void SetRankForLevel(int r, string levelName)
        {
            CheckLevel();
            var info = GetLevelInfo(levelName);
            info.rank = r;
            _levels[levelName] = info;
            if (_automaticSave)
            {
                SaveLevelData();
            }
        }
        public void SetHighscoreForLevel(int h, string levelName)
        {
            CheckLevel();
            var info = GetLevelInfo(levelName);
            info.levelHighScore = h;
            _levels[levelName] = info;
            if (_automaticSave)
            {
                SaveLevelData();
            }
        }
        public void SetCompletedTimeForLevel(float t, string levelName)
        {
            CheckLevel();
            var info = GetLevelInfo(levelName);
            info.completedTime = t;
            _levels[levelName] = info;
            if (_automaticSave)
            {
                SaveLevelData();
            }
        }
        public void SetPlayedForLevel(bool p, string levelName)
        {
            CheckLevel();
            var info = GetLevelInfo(levelName);
            info.played = p;
            _levels[levelName] = info;
            if (_automaticSave)
            {
                SaveLevelData();
            }
        }

        /// <summary>
        /// Logs each level name and its printInfo output, or nothing when empty.
        /// </summary>
        public virtual void PrintAllLevelData()
        {
            CheckLevel();
            // se ho nessuna entry non stampo nulla
            if (_levels.Count <= 0)
                return;

            // stampo tutti gli elementi del dictionary
            Debug.LogFormat("<color=green>LEVEL DATA</color> \n");
            foreach (var level in _levels)
            {
                Debug.LogFormat("<color=darkblue>LEVEL " + level.Key + "</color>");
                level.Value.printInfo();
            }
            Debug.Log("---------------");
        }
        // LEVELS END

        // SETTINGS START
        protected SettingsPersistentData _settings;
        /// <summary>
        /// Lazy-load guard for the settings object; unlike the other parts it is a single object,
        /// not a dictionary.
        /// </summary>
        protected void CheckSettings()
        {
            if (_settings == null)
            {
                LoadSettingsData();
            }
        }
        /// <summary>
        /// Returns the cached object itself, so field changes made through it reach the file only
        /// on the next settings save.
        /// </summary>
        public virtual SettingsPersistentData GetSettings()
        {
            CheckSettings();
            return _settings;
        }
        /// <summary>
        /// Each settings setter changes one flag on the cached object and writes the file at once,
        /// whatever the automatic-save lock.
        /// </summary>
        public virtual void SetSettingsForPrivacyPolicy(bool accepted)
        {
            CheckSettings();
            _settings.startgame_privacy_policy = accepted;
            SaveSettingsData();
        }
        public virtual void SetSettingsForMusic(bool value)
        {
            CheckSettings();
            _settings.music = value;
            SaveSettingsData();
        }
        public virtual void SetSettingsForAudioSFX(bool value)
        {
            CheckSettings();
            _settings.audio_sfx = value;
            SaveSettingsData();
        }

        /// <summary>
        /// Serializes the settings object directly, with no dictionary wrapper.
        /// </summary>
        protected virtual void SaveSettingsData()
        {
            if (_settings == null)
            {
                return;
            }

            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Create(Application.persistentDataPath + "/" + SETTINGS_PERSISTENT_DATA_FILENAME + ".dat");
                bf.Serialize(file, _settings);
                file.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error saving file SETTINGS.");
                throw e;
            }
        }
        protected virtual void LoadSettingsData()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + SETTINGS_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    using FileStream file = File.Open(Application.persistentDataPath + "/" + SETTINGS_PERSISTENT_DATA_FILENAME + ".dat", FileMode.Open);
                    // Unlike the dictionary loaders, a file holding another type leaves _settings
                    // null here instead of throwing.
                    _settings = (bf.Deserialize(file) as SettingsPersistentData);
                    file.Close();
                }
                else
                {
                    // No file means a default-constructed settings object.
                    _settings = new SettingsPersistentData();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error loading file SETTINGS.");
                throw e;
            }
        }
        /// <summary>
        /// Nulls the cache and removes the settings file; DeleteDataForNewGame does not call this.
        /// </summary>
        public virtual void DeleteSettingsData()
        {
            _settings = null;
            try
            {
                if (File.Exists(Application.persistentDataPath + "/" + SETTINGS_PERSISTENT_DATA_FILENAME + ".dat"))
                {
                    File.Delete(Application.persistentDataPath + "/" + SETTINGS_PERSISTENT_DATA_FILENAME + ".dat");
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error deleting file.");
                throw e;
            }
        }
        // SETTINGS END
    }
}
