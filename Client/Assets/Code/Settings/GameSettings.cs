/*
 * Holds the client's static paths and start-up settings. InitSettings maps each networked object
 * type to a prefab and, for some types, to a despawn handler on LidgrenGameObject, and
 * RevertSettings clears those mappings through UnregisterAll. Load reads the server URL config and
 * then loads template and drop data. ReadFileInPersistentOrDefault and WriteFileInPersistent work
 * as a pair: writes go only to persistent storage, and once a file is there, reads take it in
 * place of the bundled default.
 */
using System.IO;
using Assets.Code.Models;
using GameServer.ServerGameEngine.Network.Client;
using Newtonsoft.Json;
using UnityEngine;
using Assets.Code.Utils;
using Assets.Code.Settings.TemplateData;
using BehaviorDesigner.Runtime;
using MeltaLin.Protocol;
using MeltaLinServer.GameLogic.Settings;
using MeltaLinServer.GameLogic.Settings.DropBag;

namespace Assets.Code.Settings
{
  public class GameSettings
  {

    #region Static variables
    /// <summary>
    /// Persistent files take priority over the bundled ones under ResourceConfigPath; see
    /// ReadFileInPersistentOrDefault.
    /// </summary>
    public static readonly string DataSavePath = Application.persistentDataPath + "/";
    public static readonly string ResourcePath = Application.dataPath + "/Resources/";
    /// <summary>
    /// Unlike ResourceConfigPath, this is an absolute file-system path built on
    /// Application.dataPath.
    /// </summary>
    public static readonly string InitSettingPath = ResourcePath + "/Configs/";
    /// <summary>
    /// Relative to a Resources folder, as Resources.Load expects.
    /// </summary>
    public static readonly string ResourceConfigPath = "Configs/";
    public static readonly string ResourceSoundPath = "Sounds/";
    public static readonly string ResourcePrefabsPath = "Prefabs/";
    public static readonly string CompanyTitle = "DalbeFen-2016";
    #endregion

    /// <summary>
    /// Stays null until Load has run.
    /// </summary>
    public static ServerUrlConfig ServerUrlConfig;
    public static DropManager DropManager = new DropManager();

    /// <summary>
    /// Created when the class is first initialised. Every member shown is static, so Instance only
    /// hands out this one empty object.
    /// </summary>
    private static GameSettings _instance = new GameSettings();

    public static GameSettings Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// Prefab and handler registration happens here rather than in Load, so it can be undone on its
    /// own through RevertSettings.
    /// </summary>
    public static void InitSettings()
    {
      RegisterPrefabs();

      // A global static switch on the snapshot type, set to false each time InitSettings runs.
      LidgrenTransformSnapShot.SyncAtSameSync = false;
    }

    public static void RevertSettings()
    {
      UnregisterAll();
    }

    /// <summary>
    /// The URL config has to exist either in persistent storage or in the bundled resources.
    /// </summary>
    public static void Load()
    {
      // The name is fixed, so a persistent file with this same name overrides the bundled config.
      string configFileName = "ServerUrlConfig_android_release_taptap.json";
      var jsonString = ReadFileInPersistentOrDefault(configFileName);
      // If neither copy can be read and the helper gives null, Json.NET's DeserializeObject throws
      // on the null string, so Load stops before the template data is loaded.
      ServerUrlConfig = JsonConvert.DeserializeObject<ServerUrlConfig>(jsonString);

      // Runs after the URL config is read, so it only starts once that config has been
      // deserialised.
      TemplateDataManager.LoadTemplateData();
      DropManager.Load();

      Logger.LogFormat("load url config, {0}", ServerUrlConfig);
    }

    /// <summary>
    /// All of the rune types share one prefab, and both obstacle types share one prefab.
    /// </summary>
    private static void RegisterPrefabs()
    {
      // Resources.Load returns null for a missing asset, and "as GameObject" then passes null on
      // to RegisterPrefab.
      LidgrenGameObject.RegisterPrefab(GameObjectType.HeroNetController, Resources.Load(ResourcePrefabsPath + "HeroNet") as GameObject);
      LidgrenGameObject.RegisterPrefab(GameObjectType.HeroRankNpc, Resources.Load(ResourcePrefabsPath + "RankListObject") as GameObject);

      {
        LidgrenGameObject.RegisterPrefab(GameObjectType.BombController1, Resources.Load(ResourcePrefabsPath + "Trap1Object") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.BombController2, Resources.Load(ResourcePrefabsPath + "Trap2Object") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.BombController3, Resources.Load(ResourcePrefabsPath + "Trap3Object") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.FireController, Resources.Load(ResourcePrefabsPath + "TrapFireObject") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.BlackHoleController, Resources.Load(ResourcePrefabsPath + "TrapBlackHoleObject") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.IceController, Resources.Load(ResourcePrefabsPath + "TrapIceObject") as GameObject);
      }

      {
        LidgrenGameObject.RegisterPrefab(GameObjectType.ThrowingObjectController, Resources.Load(ResourcePrefabsPath + "ThrowingObject") as GameObject);
        // Both obstacle types use the same asset path, so they get the same prefab.
        LidgrenGameObject.RegisterPrefab(GameObjectType.ThrowingObstacleController1, Resources.Load(ResourcePrefabsPath + "ThrowingObstacleObject") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.ThrowingObstacleController2, Resources.Load(ResourcePrefabsPath + "ThrowingObstacleObject") as GameObject);
      }

      {
        LidgrenGameObject.RegisterPrefab(GameObjectType.RuneEnergyController, Resources.Load(ResourcePrefabsPath + "RuneObject") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.RuneLifeController, Resources.Load(ResourcePrefabsPath + "RuneObject") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.RuneSpeedController, Resources.Load(ResourcePrefabsPath + "RuneObject") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.RuneAttackController, Resources.Load(ResourcePrefabsPath + "RuneObject") as GameObject);
      }

      {
        // Item prefabs sit in an Items subfolder under Prefabs.
        LidgrenGameObject.RegisterPrefab(GameObjectType.ItemFanController, Resources.Load(ResourcePrefabsPath + "Items/Fan") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.ItemBounceController, Resources.Load(ResourcePrefabsPath + "Items/Bounce") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.ItemTransPortController, Resources.Load(ResourcePrefabsPath + "Items/TransPort") as GameObject);
        LidgrenGameObject.RegisterPrefab(GameObjectType.ItemMissileController, Resources.Load(ResourcePrefabsPath + "Items/Missile") as GameObject);
      }

      {
        // Only these types get a despawn handler. Fire and black hole objects are handled by
        // BombController.
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.HeroNetController,
          arg => HeroNetController.SelfDestroy(GameObjectType.HeroNetController, arg));

        // Each lambda passes its own type constant, so a SelfDestroy shared by several types is
        // told which type is being removed.
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.ThrowingObjectController,
          arg => ThrowingObjectController.SelfDestroy(GameObjectType.ThrowingObjectController, arg));

        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.RuneEnergyController,
          arg => RuneController.SelfDestroy(GameObjectType.RuneEnergyController, arg));
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.RuneLifeController,
          arg => RuneController.SelfDestroy(GameObjectType.RuneLifeController, arg));
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.RuneSpeedController,
          arg => RuneController.SelfDestroy(GameObjectType.RuneSpeedController, arg));
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.RuneAttackController,
          arg => RuneController.SelfDestroy(GameObjectType.RuneAttackController, arg));

        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.BombController1,
          arg => BombController.SelfDestroy(GameObjectType.BombController1, arg));
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.BombController2,
          arg => BombController.SelfDestroy(GameObjectType.BombController2, arg));
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.BombController3,
          arg => BombController.SelfDestroy(GameObjectType.BombController3, arg));
        // Fire and black hole objects reuse BombController.SelfDestroy, each passing its own type.
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.FireController,
          arg => BombController.SelfDestroy(GameObjectType.FireController, arg));
        LidgrenGameObject.RegisterUnSpawnHandler(GameObjectType.BlackHoleController,
          arg => BombController.SelfDestroy(GameObjectType.BlackHoleController, arg));
      }
    }

    private static void UnregisterAll()
    {
      LidgrenGameObject.UnregisterAll();
    }

    /// <summary>
    /// A copy in persistent storage overrides the bundled default. Returns whatever the helper
    /// returns when neither copy exists.
    /// </summary>
    public static string ReadFileInPersistentOrDefault(string fileName)
    {
      // DataSavePath already ends in "/", so the name is appended directly: "tasks.json" becomes
      // persistentDataPath + "/tasks.json".
      var savePath = DataSavePath + fileName;
      string jsonString = null;

      if (!File.Exists(savePath))
      {
        // 没有的话，就上Resource里面找
        savePath = GameSettings.ResourceConfigPath + fileName;
        // The fallback path is relative, for example "Configs/tasks.json", and is read through
        // FileHelper.SimpleLoad rather than from disk with File.
        jsonString = FileHelper.SimpleLoad(savePath);
      }
      else
      {
        jsonString = FileHelper.ReadFile(savePath, true);
      }

      return jsonString;
    }

    public static void WriteFileInPersistent(string fileName, string content)
    {
      // TaskManager.Save writes through here. Its next Load then reads this persistent copy rather
      // than any bundled file.
      FileHelper.WriteFile(DataSavePath + fileName, content, true);
    }
  }
}
