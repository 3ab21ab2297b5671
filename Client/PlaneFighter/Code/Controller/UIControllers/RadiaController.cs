/*
 * Places edge-of-screen indicators that point at other heroes and at a tutorial target. Setting
 * CurrentPlayerTransform rebuilds one PlayerIndicator per other hero from HeroManager and
 * subscribes to its add and remove events. Each frame Update projects the player and each hero to
 * screen space, finds where the segment between them crosses an inset screen rectangle with
 * GetCrossPoint, and moves that hero's indicator there; the indicator is hidden when there is no
 * crossing. The rectangle corners come from the indicator prefab's size in Start, and the prefabs
 * are static and are released in OnDestroy.
 */
#region

using System;
using System.Collections.Generic;
using GameServer.ServerGameEngine.Network.Client;
using UnityEngine;

#endregion

namespace PlaneFighter.Code.Controller.UIControllers
{
    public class RadiaController : MonoBehaviour
    {
        #region Public Fields

        /// <summary>
        /// The instance.
        /// </summary>
        public static RadiaController Instance = null;

        public float RadiaRange;

        #endregion

        #region Fields

        /// <summary>
        /// Loaded in Start only when null; OnDestroy sets both back to null so the next controller
        /// loads them again.
        /// </summary>
        private static GameObject _planeIndicatorPrefab;

        private static GameObject _targetIndicatorPrefab;

        #endregion

        #region Fields

        private Transform _currentPlayerTransform;

        /// <summary>
        /// Created by RookieTargetAdded; Update shows the guide arrow only while this is set.
        /// </summary>
        private PlayerIndicator _rookieTargetIndicator;

        /// <summary>
        /// One SmoothDamp velocity shared by every indicator moved in the same frame.
        /// </summary>
        private Vector3 _moveSpeed;

        /// <summary>
        /// Pixel inset, used only when GetCrossPoint is given an explicit screen size.
        /// </summary>
        private float _offset = 70f;

        /// <summary>
        /// Corners of the inset screen rectangle in pixels, set in Start and zero until then.
        /// </summary>
        private Vector2 _bottomLeft = Vector2.zero;

        private Vector2 _bottomRight = Vector2.zero;

        private Vector2 _upLeft = Vector2.zero;

        private Vector2 _upRight = Vector2.zero;

        /// <summary>
        /// Indicators for the other heroes, keyed by each hero's network id.
        /// </summary>
        private Dictionary<uint, PlayerIndicator> _otherPlaneIndicators = new Dictionary<uint, PlayerIndicator>();

        /// <summary>
        /// Reference resolution; only its height is used, to scale the tutorial guide's distances.
        /// </summary>
        private Vector2 nativeSize = new Vector2(1136, 640);
        private float guiScaleFactor = 1f;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the current player transform.
        /// </summary>
        public Transform CurrentPlayerTransform
        {
            get
            {
                return _currentPlayerTransform;
            }

            // A non-null value destroys the existing indicators, creates one for each hero except
            // the new player, and subscribes again. Removing the handlers before adding them keeps
            // exactly one subscription across repeated sets. A null value only clears the field,
            // leaving indicators and subscriptions in place while Update stops.
            set
            {
                _currentPlayerTransform = value;
                if (value != null)
                {
                    foreach (PlayerIndicator indicator in _otherPlaneIndicators.Values)
                    {
                        DestroyImmediate(indicator.gameObject);
                    }

                    _otherPlaneIndicators.Clear();

                    List<GameObject> list = HeroManager.Instance.GetAllHeroes();
                    foreach (GameObject go in list)
                    {
                        if (_currentPlayerTransform != go.transform)
                        {
                            uint id = go.GetComponent<LidgrenNetworkBehaviour>().MyNetworkIdentity.NetId;
                            
                            OnPlayerAdded(id, go);
                        }
                    }
                    
                    HeroManager.Instance.OnAddPlayer -= OnPlayerAdded;
                    HeroManager.Instance.OnRemovePlayer -= OnPlayerRemoved;

                    HeroManager.Instance.OnAddPlayer += OnPlayerAdded;
                    HeroManager.Instance.OnRemovePlayer += OnPlayerRemoved;
                }
            }
        }

        #endregion
        #region Methods and Operators

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
            Instance = this;
            if (_planeIndicatorPrefab == null)
            {
                _planeIndicatorPrefab = Resources.Load("UI/Battle/PlayerIndicator") as GameObject;
            }

            if (_targetIndicatorPrefab == null)
            {
                _targetIndicatorPrefab = Resources.Load("UI/Battle/TargetIndicator") as GameObject;
            }

            // For example, a 1080 pixel tall screen gives 1080 / 640 = 1.6875.
            guiScaleFactor = (Screen.height) / nativeSize.y;

            RectTransform indicatorTrans = _planeIndicatorPrefab.GetComponent<RectTransform>();
 
            // Prefab rect size times its lossyScale; these margins keep an indicator fully inside
            // the screen.
            float width = indicatorTrans.rect.width * indicatorTrans.lossyScale.x;
            float height = indicatorTrans.rect.height * indicatorTrans.lossyScale.y;
      
            _bottomLeft = new Vector2(width, height);
            _bottomRight = new Vector2(Screen.width - width, height);
            // The top corners sit 1.5 indicator heights below the top edge. With a 1920x1080
            // screen and a 60x40 indicator the corners are (60,40), (1860,40), (60,1020) and
            // (1860,1020).
            _upLeft = new Vector2(width, Screen.height - height * 1.5f);
            _upRight = new Vector2(Screen.width - width, Screen.height - height * 1.5f);
        }

        /// <summary>
        /// Called when [destroy].
        /// </summary>

        private void OnDestroy()
        {
            // Unsubscribes so HeroManager no longer calls into this destroyed controller.
            HeroManager.Instance.OnAddPlayer -= OnPlayerAdded;
            HeroManager.Instance.OnRemovePlayer -= OnPlayerRemoved;
            Instance = null;
            _targetIndicatorPrefab = null;
            _planeIndicatorPrefab = null;
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            if (CurrentPlayerTransform != null)
            {
                List<GameObject> heroes = HeroManager.Instance.GetAllHeroes();
                // Screen depth is dropped when these points are passed as Vector2 to
                // GetCrossPoint.
                Vector3 curPos = Camera.main.WorldToScreenPoint(_currentPlayerTransform.position);
                foreach (GameObject go in heroes)
                {
                    if (go.transform != _currentPlayerTransform)
                    {
                        Vector3 targetPos = Camera.main.WorldToScreenPoint(go.transform.position);
                        // Null when the segment does not cross the rectangle's border, for example
                        // when both points are inside it and the hero is on screen.
                        Vector2? target = GetCrossPoint(curPos, targetPos);
                        uint id = go.GetComponent<LidgrenNetworkBehaviour>().MyNetworkIdentity.NetId;
                        PlayerIndicator indicator = null;
                        // Heroes that have no indicator yet are skipped.
                        if (_otherPlaneIndicators.TryGetValue(id, out indicator))
                        {
                            if (target == null)
                            {
                                indicator.gameObject.SetActive(false);
                            }
                            else
                            {
                                if (indicator.gameObject.activeSelf == false)
                                {
                                    // A newly shown indicator jumps straight to the crossing
                                    // instead of sliding from its old position.
                                    indicator.gameObject.SetActive(true);
                                    indicator.transform.position = target.Value;
                                }
                                else
                                {
                                    // The smooth time of twice the frame time makes the indicator
                                    // trail the crossing point by roughly two frames.
                                    indicator.transform.position = Vector3.SmoothDamp(
                                        indicator.transform.position,
                                        target.Value,
                                        ref _moveSpeed,
                                        Time.deltaTime * 2);
                                }

                                // Turns the arrow so its downward axis points from the player
                                // toward the hero.
                                indicator.Arrow.rotation = Quaternion.FromToRotation(Vector2.down, targetPos - curPos);
                            }
                        }
                    }
                }

                if (RookieGuideController.Instance != null
                    && RookieGuideController.Instance.TargetPoint != null 
                    && _rookieTargetIndicator != null)
                {
                    PlayerIndicator indicator = _rookieTargetIndicator;
                    Vector3 targetPosition = Camera.main.WorldToScreenPoint(RookieGuideController.Instance.TargetPoint.transform.position);
                    // The guide shows only beyond 80 scaled pixels and while NeedGuide is set. At
                    // a factor of 1.6875 that is 135 px, and the arrow is placed 168.75 px from
                    // the player along the direction to the target.
                    if (Vector2.Distance(targetPosition, curPos) > 80f * guiScaleFactor && RookieGuideController.Instance.NeedGuide)
                    {
                        Vector3 pos = (targetPosition - curPos).normalized * 100f * guiScaleFactor + curPos;
                        indicator.gameObject.SetActive(true);
                        indicator.transform.position = Vector3.SmoothDamp(
                           indicator.transform.position,
                           pos,
                           ref _moveSpeed,
                           Time.deltaTime);
                        indicator.Arrow.rotation = Quaternion.FromToRotation(Vector2.down, targetPosition - curPos);
                    }
                    else
                    {
                        indicator.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the tutorial target indicator under this object with an empty name and its star
        /// text hidden, keeps it for Update and returns it.
        /// </summary>
        public PlayerIndicator RookieTargetAdded()
        {
            GameObject go = Instantiate(_targetIndicatorPrefab);
            _rookieTargetIndicator = go.GetComponent<PlayerIndicator>();
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector2.zero;
            _rookieTargetIndicator.Name.text = string.Empty;
            _rookieTargetIndicator.Star.gameObject.SetActive(false);
            return _rookieTargetIndicator;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for an id that already has an indicator. The
        /// indicator follows the hero's name and star events, and its star panel stays hidden until
        /// OnStarChanged gets a positive count.
        /// </summary>
        private void OnPlayerAdded(uint id, GameObject go)
        {
            GameObject plane = Instantiate(_planeIndicatorPrefab);
            PlayerIndicator indicator = plane.GetComponent<PlayerIndicator>();
            HeroNetController tank = go.GetComponent<HeroNetController>();
            indicator.NetId = id;
            indicator.Name.text = tank.HeroObject.Name;
            tank.HeroObject.OnNameChanged += indicator.OnNameChanged;
            tank.HeroObject.OnStarNumChanged += indicator.OnStarChanged;
            indicator.StarPanel.SetActive(false);
            _otherPlaneIndicators.Add(id, indicator);
            plane.transform.SetParent(transform);
            plane.transform.localScale = Vector3.one;
            plane.transform.localPosition = Vector2.zero;
        }

        private void OnPlayerRemoved(uint id, GameObject go)
        {
            Logger.LogFormat("on player{0} remove", id);
            PlayerIndicator indicator = null;
            if (_otherPlaneIndicators.TryGetValue(id, out indicator))
            {
                // Ids with no indicator are ignored; for a known id, the indicator is destroyed
                // and its handlers are removed from the hero's events.
                DestroyImmediate(indicator.gameObject);
                _otherPlaneIndicators.Remove(id);
                HeroNetController tank = go.GetComponent<HeroNetController>();
                tank.HeroObject.OnNameChanged -= indicator.OnNameChanged;
                tank.HeroObject.OnStarNumChanged -= indicator.OnStarChanged;
            }
        }

        /// <summary>
        /// Gets the cross point with screen, a and b should be calculated with Camera.main.WorldToScreenPoint
        /// </summary>
        /// <returns>The cross point.</returns>
        /// <param name="a">The start point on screen.</param>
        /// <param name="b">The end point on screen.</param>
        /// <param name="sz">Screen size</param>
        private Vector2? GetCrossPoint(Vector2 a, Vector2 b, Vector2? sz = null)
        {
            // By default the rectangle from Start is used.
            Vector2 bl = _bottomLeft;
            Vector2 ul = _upLeft;
            Vector2 br = _bottomRight;
            Vector2 ur = _upRight;
            // An explicit size uses a uniform _offset inset instead; Update never passes one.
            if (sz != null)
            {
                Vector2 size = sz.Value;
                bl = new Vector2(_offset, _offset);
                br = new Vector2(size.x - _offset, _offset);
                ul = new Vector2(_offset, size.y - _offset);
                ur = new Vector2(size.x - _offset, size.y - _offset);
            }

            // Edges are tested left, top, right, then bottom, and the first hit is returned; a
            // segment from inside to outside crosses one edge unless it passes exactly through a
            // corner.
            Vector2? pos = GetPointFrom(a, b, bl, ul);
            if (pos != null)
            {
                return pos;
            }

            pos = GetPointFrom(a, b, ul, ur);
            if (pos != null)
            {
                return pos;
            }

            pos = GetPointFrom(a, b, ur, br);
            if (pos != null)
            {
                return pos;
            }

            pos = GetPointFrom(a, b, br, bl);
            if (pos != null)
            {
                return pos;
            }

            return null;
        }

        /// <summary>
        /// Gets the intersection point of segment a-b with segment c-d.
        /// </summary>
        /// <param name="a">The start of the first segment.</param>
        /// <param name="b">The end of the first segment.</param>
        /// <param name="c">The start of the second segment.</param>
        /// <param name="d">The end of the second segment.</param>
        private Vector2? GetPointFrom(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            // (A1, B1) is a normal of line a-b, and (A2, B2) is a normal of line c-d.
            float A1 = b.y - a.y;
            float B1 = a.x - b.x;

            float A2 = d.y - c.y;
            float B2 = c.x - d.x;

            // The determinant of the two normals; below 0.01 the lines are treated as parallel and
            // there is no single crossing.
            float DetLines = A1 * B2 - B1 * A2;
            if (Math.Abs(DetLines) < 0.01f)
            {
                return null;
            }
            
            // C1 and C3 are the signed sides of a and b relative to line c-d; a product of zero or
            // more means they are on the same side or touching, so the segments do not cross.
            float C2 = A2 * c.x + B2 * c.y;
            float C1 = A2 * a.x + B2 * a.y - C2;
            float C3 = A2 * b.x + B2 * b.y - C2;

            if (C1 * C3 >= 0)
            {
                return null;
            }

            // The same side test for c and d against line a-b.
            float C4 = A1 * a.x + B1 * a.y;
            float C5 = A1 * c.x + B1 * c.y - C4;
            float C6 = A1 * d.x + B1 * d.y - C4;

            if (C5 * C6 >= 0)
            {
                return null;
            }

            // The result is a - ratio*(b - a). For a=(0,0), b=(10,0), c=(5,-5), d=(5,5): Det=100,
            // C1=-50, ratio=-0.5, giving (5,0).
            float ratio = C1 / (DetLines);

            float x = ratio * (B1);
            float y = -ratio * (A1);

            return new Vector2(a.x + x, a.y + y);
        }

        #endregion
    }
}
