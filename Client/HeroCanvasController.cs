/*
 * Keeps a hero's overhead canvas in step with its hero object: name, rank crown, heart and bullet
 * icons, and star count. Awake fills in missing references from the parent and named children,
 * subscribes to the hero's change events, and loads shared sprites and prefabs into static fields.
 * Max-value events add or remove icon objects, and current-value events only swap sprites on the
 * icons that already exist. The hero's born and dead states show and hide the whole canvas object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroCanvasController : MonoBehaviour
{
    public HeroObject HeroObject;
    public HeroBaseController Controller;
    public Text NameLabel;
    public Image Crown;
    public GameObject HeartPanel;
    public GameObject BulletPanel;
    public BuffPanelController BuffPanel;
    public GameObject StarPanel;
    public Text StarNum;

    private int _currentHp;
    public List<Image> HeartList = new List<Image>();
    public List<Image> BulletList = new List<Image>();
    /// <summary>
    /// These are static, so they are loaded once and shared by every hero canvas. CleanUp clears
    /// the references it lists, which makes the next Awake load those again.
    /// </summary>
    static Sprite OneHeartSprite = null;
    private static Sprite HalfHeartSprite;
    private static Sprite EmptyHeartSprite;
    private static Sprite OneBulletSprite;
    private static Sprite EmptyBulletSprite;
    private Canvas _canvas;
    private static Image _heartPrefab;
    private static Image _bulletPrefab;

    public static void CleanUp()
    {
        OneHeartSprite = null;
        EmptyHeartSprite = null;
        OneBulletSprite = null;
        EmptyBulletSprite = null;
        _heartPrefab = null;
        _bulletPrefab = null;
    }

    // Use this for initialization
    void Awake()
    {
        // The canvas is expected to sit under the hero object, because the hero and controller
        // references are taken from the parent when they are not assigned.
        if (HeroObject == null)
        {
            HeroObject = transform.parent.gameObject.GetComponent<HeroObject>();
        }
        if (Controller == null)
        {
            Controller = transform.parent.gameObject.GetComponent<HeroBaseController>();
        } 
        if (NameLabel == null)
        {
            NameLabel = transform.Find("NameBg/Name").gameObject.GetComponent<Text>();
        }

        if (Crown == null)
        {
            Crown = transform.Find("Crown").gameObject.GetComponent<Image>();
        }

        // These subscriptions are made in Awake, which runs before any Start, so value changes
        // raised during other components' Start calls still reach this canvas.
        HeroObject.OnRankChanged += OnRankChange;
        HeroObject.OnHpChanged += OnHpChanged;
        HeroObject.OnMaxHpChanged += OnMaxHpChanged;
        HeroObject.OnCarryCountChanged += OnCarryCountChanged;
        HeroObject.OnMaxCarryCountChanged += OnMaxCarryCountChanged;
        HeroObject.OnStarNumChanged += OnStarNumChanged;
        // The star panel and crown stay hidden until the first star or rank event turns them on.
        StarPanel.SetActive(false);
        Crown.gameObject.SetActive(false);
        if (OneHeartSprite == null)
        {
            // Resources.Load<Image> loads the prefab at this path through its Image component, and
            // only its sprite is kept.
            OneHeartSprite = Resources.Load<Image>("UI/Battle/battle_heart1").sprite;
        }

        if (HalfHeartSprite == null)
        {
            HalfHeartSprite = Resources.Load<Image>("UI/Battle/battle_heart2").sprite;
        }

        if (EmptyHeartSprite == null)
        {
            EmptyHeartSprite = Resources.Load<Image>("UI/Battle/battle_heart3").sprite;
        }

        if (OneBulletSprite == null)
        {
            OneBulletSprite = Resources.Load<Image>("UI/Battle/battle_bullet1").sprite;
        }

        if (EmptyBulletSprite == null)
        {
            EmptyBulletSprite = Resources.Load<Image>("UI/Battle/battle_bullet2").sprite;
        }

        if (_heartPrefab == null)
        {
            _heartPrefab = Resources.Load<Image>("Prefabs/Heart");
        }

        if (_bulletPrefab == null)
        {
            _bulletPrefab = Resources.Load<Image>("Prefabs/Bullet");
        }

        if (_canvas == null)
        {
            _canvas = GetComponent<Canvas>();
        }

    }

    // Use this for initialization
    void Start()
    {
        NameLabel.text = HeroObject.Name;
        // Born and dead switch the whole canvas GameObject on and off.
        Controller.MyStateMachine.OnBorn += OnBorn;
        Controller.MyStateMachine.OnDead += OnDead;
        _currentHp = HeroObject.CurrentHp;
    }

    private void OnDestroy()
    {
        if (HeroObject != null)
        {
            HeroObject.OnHpChanged -= OnHpChanged;
            HeroObject.OnMaxHpChanged -= OnMaxHpChanged;
            HeroObject.OnCarryCountChanged -= OnCarryCountChanged;
            HeroObject.OnMaxCarryCountChanged -= OnMaxCarryCountChanged;
            HeroObject.OnStarNumChanged -= OnStarNumChanged;
        }

        if (Controller != null)
        {
            Controller.MyStateMachine.OnBorn -= OnBorn;
            Controller.MyStateMachine.OnDead -= OnDead;
        }
    }

    /// <summary>
    /// Ranks 1 to 3 show a crown whose sprite path ends in the rank, so rank 2 loads
    /// "UI/Battle/crown2". Any higher rank hides the crown.
    /// </summary>
    private void OnRankChange(int rankId)
    {
        if (rankId <= 3)
        {
            Crown.gameObject.SetActive(true);
            Crown.sprite = Resources.Load<Image>("UI/Battle/crown" + rankId).sprite;
        }
        else
        {
            Crown.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The first currentHp hearts get the full sprite and the rest get the empty one. For example,
    /// currentHp 2 with 5 hearts gives 2 full and 3 empty.
    /// </summary>
    private void OnHpChanged(int currentHp, bool isIncreased)
    {
        int needFix = 0;
        int maxCount = currentHp;
        int emptyHeartCount = 0;

        for (needFix = 0; (needFix < maxCount && HeartList.Count >= maxCount); needFix++)
        {
            HeartList[needFix].sprite = OneHeartSprite;
        }

        for (; needFix < HeartList.Count; needFix++)
        {
            HeartList[needFix].sprite = EmptyHeartSprite;
        }

        // _currentHp only ever rises here.
        if (currentHp > _currentHp)
        {
            _currentHp = currentHp;
        }
    }

    /// <summary>
    /// changedHp is the size of the change, not the new maximum. On an increase, changedHp full
    /// hearts are added only while the list holds fewer hearts than MaxHp. For example, MaxHp going
    /// from 3 to 5 with 3 hearts adds 2.
    /// </summary>
    private void OnMaxHpChanged(int changedHp, bool isIncreased)
    {
        if (isIncreased)
        {
            //增血，从左侧增加
            if (HeartList.Count < HeroObject.MaxHp)
            {
                var changed = changedHp;
                for (; changed > 0; changed--)
                {
                    var heart = Instantiate(_heartPrefab);
                    heart.sprite = OneHeartSprite;
                    heart.transform.SetParent(HeartPanel.transform);
                    // The local transform is reset after SetParent so the new icon sits at the
                    // panel's origin with unit scale and no rotation.
                    heart.transform.localPosition = Vector2.zero;
                    heart.transform.localScale = Vector3.one;
                    heart.transform.localRotation = Quaternion.identity;
                    HeartList.Add(heart);
                }
            }
        }
        else
        {
            //减血，从右侧减少
            int changed = changedHp;
            int needFix = 0;
            // Hearts are removed from the end of the list, so the indices of the remaining hearts
            // stay valid. changedHp must not exceed the heart count, or lastIndex goes below zero.
            int lastIndex = HeartList.Count - 1;
            while (changed > 0)
            {
                DestroyImmediate(HeartList[lastIndex].gameObject);
                HeartList.RemoveAt(lastIndex);
                changed--;
                lastIndex--;
            }
        }
    }

    /// <summary>
    /// The first carryCount bullets show full and the rest up to MaxCarryCount show empty. For
    /// example, carry 2 with max 4 fills indices 0 and 1 and empties 2 and 3. BulletList must
    /// already hold MaxCarryCount icons, which OnMaxCarryCountChanged builds.
    /// </summary>
    private void OnCarryCountChanged(int carryCount)
    {
        int needFix = 0;
        //more old sprite
        for (needFix = 0; needFix < carryCount; needFix++)
        {
            BulletList[needFix].sprite = OneBulletSprite;
        }

        //less new sprite
        for (; needFix < HeroObject.MaxCarryCount; needFix++)
        {
            BulletList[needFix].sprite = EmptyBulletSprite;
        }
    }

    private void OnStarNumChanged(int starNum)
    {
        if (starNum > 0)
        {
            StarPanel.SetActive(true);
        }
        else
        {
            StarPanel.SetActive(false);
        }
        StarNum.text = starNum.ToString();
        // The number gets a punch-scale pulse on every change, including a change to zero.
        iTween.PunchScale(StarNum.gameObject, Vector3.one * 2, 0.5f);
    }

    /// <summary>
    /// New bullet icons start empty, and OnCarryCountChanged fills them afterwards. A decrease
    /// removes changedCarryCount icons from the end, so it must not exceed the list size.
    /// </summary>
    private void OnMaxCarryCountChanged(int changedCarryCount, bool isIncreased = true)
    {
        
        if (isIncreased)
        {
            for (; changedCarryCount > 0; changedCarryCount--)
            {
                var bullet = Instantiate(_bulletPrefab);
                bullet.sprite = EmptyBulletSprite;
                bullet.transform.SetParent(BulletPanel.transform);
                bullet.transform.localPosition = Vector2.zero;
                bullet.transform.localScale = Vector3.one;
                bullet.transform.localRotation = Quaternion.identity;
                BulletList.Add(bullet);
            }
        }
        else
        {
            int lastIndex = BulletList.Count - 1;
            while (changedCarryCount > 0)
            {
                DestroyImmediate(BulletList[lastIndex].gameObject);
                BulletList.RemoveAt(lastIndex);
                changedCarryCount--;
                lastIndex--;
            }
        }
    }

    private void OnBorn()
    {
        gameObject.SetActive(true);
    }

    private void OnDead()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the Canvas component is toggled. Unlike OnDead, the GameObject stays active.
    /// </summary>
    public void NeedHide(bool hide)
    {
        _canvas.enabled = !hide;
    }
}
