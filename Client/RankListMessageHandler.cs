/*
 * Receives rank list updates from the server and numbers the known heroes 1, 2, 3 in the order the
 * server listed them. It then passes the full list to OnRankUpdate subscribers. At start it
 * registers itself with the battle rank controller found through the scene's UIBinder.
 */
using System;
using System.Collections.Generic;
using GameServer.ServerGameEngine.Network;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;
using UnityEngine;

public class RankListMessageHandler : LidgrenNetworkBehaviour
{
    
    private UIBinder _uiBinder;
    public event Action<List<RankInfo>> OnRankUpdate;
    private GameObject ScoreRankList;
    // Use this for initialization
    void Start()
    {
        _uiBinder = GameObject.Find("UIBinder").GetComponent<UIBinder>();
        var rankController = _uiBinder.GetBindedUI("RankController") as BattleRankController;
        rankController.RegisterHandler(this);

    }

    [Message((int)ItemPhysicsMessageId.ERankListUpdate, typeof(RankListUpdateRsp))]
    private void OnRankListUpdate(NetMessage message)
    {
        var rsp = message.GetMessage<RankListUpdateRsp>();
        var rank = 1;
        foreach (var pa in rsp.RankList.RankItems)
        {
            var hero = HeroManager.Instance.GetHero(pa.PlayerIdHash);
            if (hero != null)
            {
                name = hero.HeroObject.Name;
                // Players that HeroManager cannot find are skipped without using up a rank, so
                // ranks stay consecutive among known heroes.
                hero.HeroObject.RankId = rank++;
            }
        }

        if (OnRankUpdate != null)
            OnRankUpdate(rsp.RankList.RankItems);
    }

    protected override uint MyHandlerId()
    {
        return (uint)HandlerId.HandlerItemPhysic;
    }
}
