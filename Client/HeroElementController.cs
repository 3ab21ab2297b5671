/*
 * Holds the state of one carousel element: shape, quality, ownership and its avatar view. On
 * start, the background takes the quality colour and is then hidden. After each frame's updates,
 * an unowned avatar is recoloured black.
 */
using Assets.Code.Settings;
using UnityEngine;
using UnityEngine.UI;

public class HeroElementController : MonoBehaviour
{
    bool _isOwned;
    public bool IsNew;
    public int ShapeId;
    public int Quality;
    public Image Background;
    public UIAvatarController AvatarController;

    public bool IsOwned
    {
        get { return _isOwned; }
        set
        {
            if (_isOwned != value)
            {
				_isOwned = value;
			}
        }
    }

    // Use this for initialization
    void Start () {
        var color = Assets.Code.Utils.Utils.GetQualityColor(Quality);
        Background.color = color;
        Background.gameObject.SetActive(false);
    }

    private void LateUpdate()
    {
        if (!IsOwned)
        {
            AvatarController.ChangeColor(Color.black);
        }
    }
}
