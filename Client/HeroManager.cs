/*
 * Scene component that tracks hero controllers in two tables: one keyed by the player id string
 * and one keyed by a persistent hash of that string. In network mode, Init clears the tables,
 * subscribes OnAddHero to the network client and sends a serialized create request for the local
 * player. Heroes then arrive through OnAddHero, which records them, raises OnAddPlayer with their
 * net id and marks the local one as CurrentPlayer. In offline mode, Init spawns the player and
 * MaxAINum AI heroes through AddHero coroutines, and RemoveHero schedules a respawn. The GetHero
 * overloads read these tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HeroManager : MonoBehaviour {

    /// <summary>
    /// Both events carry the hero's net id and game object, and only the network callbacks
    /// OnAddHero and OnRemoveHero raise them.
    /// </summary>
    public event Action<uint, GameObject> OnAddPlayer;
    public event Action<uint, GameObject> OnRemovePlayer;

    /// <summary>
    /// Set in Awake, so it is null until the first HeroManager wakes, and each later instance
    /// overwrites it.
    /// </summary>
    public static HeroManager Instance
    {
        get
        {
            return _inst;
        }
        private set
        {
            _inst = value;
        }
    }

    public HeroBaseController CurrentPlayer;

    /// <summary>
    /// Chooses both the prefab loaded in Awake and the branch Init takes; changing it after Awake
    /// leaves the earlier prefab in place.
    /// </summary>
    public bool UseNet = true;
    public int MaxAINum = 3;
    /// <summary>
    /// Keyed by the network PlayerId in network mode or by the controller's UID offline.
    /// </summary>
    private Dictionary<string, HeroBaseController> _heroList = new Dictionary<string, HeroBaseController>();
    /// <summary>
    /// Keyed by GetPersistentHashCode of the same string as _heroList; every add and remove updates
    /// both tables together.
    /// </summary>
    private Dictionary<int, HeroBaseController> _heroIdHashDictionary = new Dictionary<int, HeroBaseController>();
    /// <summary>
    /// Static, so it is shared by all instances; OnDestroy sets it back to null.
    /// </summary>
    private static GameObject _heroPrefab;
    private static HeroManager _inst = null;

    /// <summary>
    /// The sceneLoaded subscription made here is removed in OnDestroy, and the handler itself is
    /// empty.
    /// </summary>
    private HeroManager()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void Awake()
    {
        _inst = this;

        if (UseNet)
        {
            _heroPrefab = Resources.Load("Prefabs/HeroNet") as GameObject;
        }
        else
        {
            _heroPrefab = Resources.Load("Prefabs/Hero") as GameObject;
        }
    }

    // Use this for initialization
    void Start () {
        Init();
    }

    /// <summary>
    /// Detaches from the scene and network callbacks, drops the static prefab and clears both
    /// canvas controllers' static state.
    /// </summary>
    void OnDestroy()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
        Assets.Code.Control.NetworkManager.Instance.Client.OnAddNetworkObject -= OnAddHero;
        _heroPrefab = null;
        HeroCanvasController.CleanUp();
        ScoreCanvasController.CleanUp();
    }

    private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
    }

    public void Init()
    {
        if (!UseNet)
        {
            // The player spawns at the origin; passing null makes AddHero pick a random spot for
            // each AI hero.
            StartCoroutine(AddHero(Vector2.zero, true));
            for (int i = 0; i < MaxAINum; i++)
            {
                StartCoroutine(AddHero(null));
            }
        }
        else
        {
            // Init is public and can run again, so the tables are emptied before new heroes are
            // announced.
            _heroList.Clear();
            _heroIdHashDictionary.Clear();

            // Removing before adding keeps repeated Init calls at a single subscription; removing
            // a handler that is not attached is a no-op.
            Assets.Code.Control.NetworkManager.Instance.Client.OnAddNetworkObject -= OnAddHero;
            Assets.Code.Control.NetworkManager.Instance.Client.OnAddNetworkObject += OnAddHero;

            string localPlayerId = Assets.Code.Control.NetworkManager.Instance.Client.PlayerId;

            // An empty name is replaced with a generated one before the settings are copied into
            // the create info.
            if (Assets.Code.Settings.PlayerSettings.Instance.Name == String.Empty)
            {
                Assets.Code.Settings.PlayerSettings.Instance.Name = Assets.Code.Utils.Utils.GenerateRandomName();
            }
            var roleInfo = new Assets.Code.Control.PlayerCreateInfo();
            roleInfo.FromPlayerSetting(Assets.Code.Settings.PlayerSettings.Instance);
            // The create info is written through a BinaryWriter into a stream with 1024 bytes of
            // starting capacity; ToArray copies only the bytes actually written.
            System.IO.MemoryStream memMoStream = new System.IO.MemoryStream(1024);
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(memMoStream);
            roleInfo.OnSerialize(writer);

            Assets.Code.Control.NetworkManager.Instance.Client.SendAddPlayer(localPlayerId, localPlayerId, memMoStream.ToArray());
        }
    }

    

    /// <summary>
    /// Acts only on objects with PrefabId 1, the same filter OnAddHero uses. Dictionary.Remove on a
    /// missing key simply returns false.
    /// </summary>
    public void OnRemoveHero(GameServer.ServerGameEngine.Network.Client.LidgrenGameObject go)
    {
        if (go.PrefabId == 1u)
        {
            var heroController = go.GetComponent<HeroBaseController>();
            var uuid = heroController.GetComponent<GameServer.ServerGameEngine.Network.Client.LidgrenGameObject>().PlayerId;
            _heroList.Remove(uuid);
            _heroIdHashDictionary.Remove(Logos.Utility.HashCodeUtility.GetPersistentHashCode(uuid));
            if (OnRemovePlayer != null)
            {
                var netId = go.GetComponent<GameServer.ServerGameEngine.Network.Client.LidgrenNetworkBehaviour>().MyNetworkIdentity.NetId;
                OnRemovePlayer(netId, heroController.gameObject);
            }
        }
    }

    /// <summary>
    /// Uses indexer assignment, so a second add for the same player replaces the entry instead of
    /// throwing.
    /// </summary>
    public void OnAddHero(GameServer.ServerGameEngine.Network.Client.LidgrenGameObject go)
    {
        if (go.PrefabId == 1u)
        {
            var heroController = go.GetComponent<HeroBaseController>();
            heroController.IsPlayer = go.IsLocalPlayer;

            var uuid = heroController.GetComponent<GameServer.ServerGameEngine.Network.Client.LidgrenGameObject>().PlayerId;
            Logger.Log("Add hero [" + uuid + "]");
            _heroList[uuid] = heroController;
            _heroIdHashDictionary[Logos.Utility.HashCodeUtility.GetPersistentHashCode(uuid)] = heroController;
            if (OnAddPlayer != null)
            {
                var netId = go.GetComponent<GameServer.ServerGameEngine.Network.Client.LidgrenNetworkBehaviour>().MyNetworkIdentity.NetId;
                OnAddPlayer(netId, heroController.gameObject);
            }
            // Only the hero owned by this client becomes CurrentPlayer.
            if (heroController.IsPlayer)
            {
                CurrentPlayer = heroController;
            }
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so a random spawn lands on integer
    /// coordinates from -4 to 3, for example (-4, 3).
    /// </summary>
    public IEnumerator AddHero(Vector2? pos, bool isPlayer = false, float delayTime = 0f)
    {
        yield return new WaitForSeconds(delayTime);

        if (!pos.HasValue)
        {
            pos = new Vector2(UnityEngine.Random.Range(-4, 4), UnityEngine.Random.Range(-4, 4));
        }

        Vector2 bornPlace = (Vector2)pos;
        // The hero is spawned rotated 10 degrees about the z axis.
        GameObject heroObject = Instantiate(_heroPrefab, (Vector3)bornPlace, Quaternion.Euler(0, 0, 10));
        var heroController = heroObject.GetComponent<HeroBaseController>();
        heroController.IsPlayer = isPlayer;
        // Dictionary.Add throws if this UID is already present, unlike the indexer used in
        // OnAddHero.
        _heroList.Add(heroController.UID, heroController);
        _heroIdHashDictionary[Logos.Utility.HashCodeUtility.GetPersistentHashCode(heroController.UID)] = heroController;
    }

    /// <summary>
    /// Only drops the hero from both tables and does not destroy its object. A replacement with the
    /// same IsPlayer flag spawns at a random spot after 5 seconds; an unknown uid does nothing.
    /// </summary>
    public void RemoveHero(string uid)
    {
        HeroBaseController heroController = null;
        if (_heroList.TryGetValue(uid, out heroController))
        {
            bool isPlayer = heroController.IsPlayer;
            _heroList.Remove(uid);
            _heroIdHashDictionary.Remove(Logos.Utility.HashCodeUtility.GetPersistentHashCode(uid));
            StartCoroutine(AddHero(null, isPlayer, 5.0f));
        }
    }

    /// <summary>
    /// Returns a new list of every stored hero whose UID property differs from uid.
    /// </summary>
    public List<HeroBaseController> GetOthers(string uid)
    {
        List<HeroBaseController> list = new List<HeroBaseController>();
        foreach (var item in _heroList)
        {
            if (item.Value.UID != uid)
            {
                list.Add(item.Value);
            }
        }

        return list;
    }

    /// <summary>
    /// Skips entries whose controller compares equal to null, which includes destroyed Unity
    /// objects.
    /// </summary>
    public List<GameObject> GetAllHeroes()
    {
        List<GameObject> list = new List<GameObject>();
        foreach (var item in _heroList)
        {
            if (item.Value != null)
            {
                list.Add(item.Value.gameObject);
            }
        }
        return list;
    }

    public HeroBaseController GetHero(string uid)
    {
        HeroBaseController controller = null;
        _heroList.TryGetValue(uid, out controller);

        return controller;
    }

    /// <summary>
    /// An int argument selects this hash lookup, while a uint needs the netId overload below; the
    /// hash must come from GetPersistentHashCode of the player id.
    /// </summary>
    public HeroBaseController GetHero(int playerIdHash)
    {
        HeroBaseController controller = null;
        _heroIdHashDictionary.TryGetValue(playerIdHash, out controller);
        return controller;
    }

    /// <summary>
    /// Unlike the other overloads this is a linear scan, reading each hero's network behaviour
    /// until a NetId matches.
    /// </summary>
    public HeroBaseController GetHero(uint netId)
    {
        HeroBaseController result = null;
        foreach (var item in _heroList)
        {
            if (item.Value != null && netId == item.Value.GetComponent<GameServer.ServerGameEngine.Network.Client.LidgrenNetworkBehaviour>().MyNetworkIdentity.NetId)
            {
                result = item.Value.GetComponent<HeroBaseController>();
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Falls back to the uid itself when no hero is found.
    /// </summary>
    public string GetHeroName(string uid)
    {
        HeroBaseController controller = GetHero(uid);
        string name = uid;
        if (controller != null)
        {
            name = controller.HeroObject.Name;
        }
        return name;
    }

}
