// The host's part of Unity for the battle: the battle scene, the level scene, the end window, the
// rank window and the prefabs they load, in their plainest form (blank art).
using System;
using Assets.Code.Control;
using Assets.Code.Core.Window;
using Code.Control.ItemControllers;
using Com.LuisPedroFonseca.ProCamera2D;
using GameServer.ServerGameEngine.Network.Client;
using PlaneFighter.Code.Controller.UIControllers;
using ProjectHuoGuoHero.Code.Views;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>The level scene that the stand-in's join reply names.</summary>
    public const string BattleLevel = "BattleLevel1";

    static partial void RegisterBattle()
    {
        Scene("RankWindow", new[] { typeof(RankWindowController) }, new[] { typeof(DailyRankItemController) }, RankWindow);
        Scene("BattleNet", new[] { typeof(HeroManager), typeof(BattleStatsManager), typeof(ItemObjectManager), typeof(ObjectContainerManager) },
            new[] { typeof(ComboController), typeof(BattleRankController), typeof(BattleEndTimeCounter) }, BattleScene);
        Scene(BattleLevel, new[] { typeof(RookieGuideController) }, null, RookieGuide);
        Scene("BattleNetEndWindow", new[] { typeof(WindowContextInitializer), typeof(GameFinishManager) },
            new[] { typeof(StartGameButton), typeof(DailyTaskPanelController) }, end => GiftPanel(end, "bg/FreeGiftPanel"));

        // What GameSettings.RegisterPrefabs hands to the network layer.
        Prefab("Prefabs/HeroNet", new[] { typeof(LidgrenGameObject), typeof(HeroMessageHandler), typeof(HeroObject), typeof(HeroBuffManager),
            typeof(LidgrenTransformSnapShot), typeof(HeroNetController) },
            new[] { typeof(RangeObject), typeof(TaskPanelController), typeof(ChatPanelController), typeof(HeroCanvasController), typeof(BuffPanelController) }, Hero);
        Prefab("Prefabs/RankListObject", typeof(LidgrenGameObject), typeof(HotpotGameControllerHandler), typeof(RankListMessageHandler));
        foreach (var trap in new[] { "Trap1Object", "Trap2Object", "Trap3Object", "TrapFireObject", "TrapBlackHoleObject", "TrapIceObject" })
        {
            Prefab("Prefabs/" + trap, typeof(LidgrenGameObject), typeof(LidgrenTransformSnapShot), typeof(BombController));
        }
        foreach (var thing in new[] { "ThrowingObject", "ThrowingObstacleObject" })
        {
            Prefab("Prefabs/" + thing, new[] { typeof(LidgrenGameObject), typeof(LidgrenTransformSnapShot), typeof(ThrowingObjectMessageHandler),
                typeof(ThrowingObjectViewController), typeof(ThrowingObjectController) }, new[] { typeof(RangeObject) }, null);
        }
        Prefab("Prefabs/RuneObject", typeof(LidgrenGameObject), typeof(LidgrenTransformSnapShot), typeof(RuneMessageHandler), typeof(RuneController));
        Prefab("Prefabs/Items/Fan", typeof(LidgrenGameObject), typeof(LidgrenTransformSnapShot), typeof(FanController));
        Prefab("Prefabs/Items/Bounce", typeof(LidgrenGameObject), typeof(LidgrenTransformSnapShot), typeof(BounceController));
        Prefab("Prefabs/Items/TransPort", typeof(LidgrenGameObject), typeof(LidgrenTransformSnapShot));
        Prefab("Prefabs/Items/Missile", typeof(LidgrenGameObject), typeof(LidgrenTransformSnapShot), typeof(MissileController));

        // What the battle's views load.
        Prefab("Prefabs/GraveStone", typeof(GraveStoneController));
        Prefab("Prefabs/BattleRankItem", typeof(BattleRankItem));
        Prefab("Prefabs/Buff", new[] { typeof(BuffController) }, null, buff => Child<Text>(buff, "Value"));
        // The effects of hits, falls, deaths and the free gift.
        Prefab("Prefabs/CollideEffect", typeof(SkeletonAnimation));
        Prefab("Prefabs/Particles/ItemTrailParticle", typeof(ParticleSystem));
        Prefab("Prefabs/Particles/InkPaintOnCamera", typeof(InkPaintParticleController));
        Prefab("UI/Battle/GainStar");
        Prefab("UI/Battle/TaskTarget", typeof(TaskTargetController));
        Prefab("UI/Battle/PlayerIndicator", typeof(PlayerIndicator));
        Prefab("UI/Battle/TargetIndicator", typeof(PlayerIndicator));
        foreach (var bubble in new[] { "MoveBubble", "StarBubble", "ThrowBubble" })
        {
            Prefab("UI/Guide/" + bubble, typeof(BubbleController));
        }
        Prefab("Prefabs/UI/RankWindow/DailyRankItem", typeof(Image), typeof(DailyRankItemController));
    }

    /// <summary>The row colours its saved scene sets: the player's own row, the others.</summary>
    private static void RankWindow(GameObject root)
    {
        var window = root.GetComponent<RankWindowController>();
        window.Self = Color.yellow;
        window.Other = Color.white;
    }

    /// <summary>
    /// The rookie guide as its saved scene holds it: the first target a few steps from where the
    /// hero starts, the guide canvas open on its first page with the close button that closes it,
    /// and the mask.
    /// </summary>
    private static void RookieGuide(GameObject root)
    {
        var guide = root.GetComponent<RookieGuideController>();
        guide.TargetPoint = Child<Transform>(root, "TargetPoint").gameObject;
        guide.TargetPoint.transform.position = new Vector3(0, 4, 0);
        guide.GuideCanvas = Child<Canvas>(root, "GuideCanvas");
        guide.Content = Child<RectTransform>(guide.GuideCanvas.gameObject, "Content");
        guide.CloseButton = Child<Button>(guide.GuideCanvas.gameObject, "CloseButton");
        guide.CloseButton.onClick.AddListener(guide.OnCloseGuideCanvas);
        guide.MaskPanel = Child<Transform>(root, "MaskPanel").gameObject;
    }

    /// <summary>
    /// The battle scene: the canvas with its panels, the main camera, and the UI binder through
    /// which the spawned battle controller finds its views.
    /// </summary>
    private static void BattleScene(GameObject root)
    {
        var canvas = Child<BattleCanvasController>(root, "BattleCanvas");
        Child<BattleNotifyController>(canvas.gameObject, "NotifyPanel");
        Child<DeadUIManager>(canvas.gameObject, "DeadPanel");
        Child<RadiaController>(canvas.gameObject, "RadiaPanel");
        canvas.MoveJoystick = Child<ETCJoystick>(canvas.gameObject, "MoveJoystick").gameObject;
        canvas.ThrowPanel = SkillPanel<FasterPanelController>(canvas, "ThrowPanel");
        canvas.BiggerPanel = SkillPanel<BiggerPanelController>(canvas, "BiggerPanel");
        SkillPanel<FasterPanelController>(canvas, "FasterPanel");
        SkillPanel<RuneSkillPanelController>(canvas, "RunePanel");

        var camera = Child<Camera>(root, "Main Camera");
        camera.tag = "MainCamera";
        camera.gameObject.AddComponent<ProCamera2D>();
        camera.gameObject.AddComponent<ProCamera2DShake>();
        camera.gameObject.AddComponent<BattleCameraController>();

        var binder = Child<UIBinder>(root, "UIBinder");
        // The rank list's rows are the only children of its object.
        var rank = Child<BattleRankController>(canvas.gameObject, "RankPanel");
        rank.Content = rank.gameObject;
        rank.ItemPrefab = Resources.Load<GameObject>("Prefabs/BattleRankItem");
        rank.SelfText = Child<Text>(canvas.gameObject, "RankSelfText");
        Bind(binder, "RankController", rank);
        Bind(binder, "GameTime", Child<Text>(canvas.gameObject, "GameTime"));
        Bind(binder, "EndTimeCounter", Child<BattleEndTimeCounter>(canvas.gameObject, "EndTimeCounter"));
    }

    private static GameObject SkillPanel<T>(BattleCanvasController canvas, string name) where T : Component
    {
        var panel = Child<T>(canvas.gameObject, name).gameObject;
        Child<Button>(panel, "Button");
        return panel;
    }

    private static void Bind(UIBinder binder, string key, UnityEngine.Object ui)
    {
        binder.BindedUIs.Add(new KeyToUIObject { Key = key, Object = ui });
    }

    /// <summary>The hero: its spine sprite, selection circle and arrow; the rest its fields hold.</summary>
    private static void Hero(GameObject go)
    {
        go.tag = "Hero";
        var hero = go.GetComponent<HeroNetController>();
        var sprite = Child<SkeletonAnimation>(go, "Sprite");
        sprite.gameObject.AddComponent<MeshRenderer>();
        sprite.gameObject.AddComponent<HeroSpineController>();
        hero.Sprite = sprite.gameObject;
        hero.Circle = Child<MeshRenderer>(go, "Circle");
        hero.CircleAnimation = hero.Circle.gameObject.AddComponent<SkeletonAnimation>();
        hero.Arrow = Child<SpriteRenderer>(go, "Arrow").gameObject;
    }
}
