/*
 * Builds a layered avatar icon from four Image children, shape, face and two accessories, whose
 * sprites come from Image prefabs. These prefabs are loaded through Resources and cached in a
 * static dictionary shared by all instances. LoadAvatar walks the fixed part order and looks up
 * each part's AttachConfig through GetAttachConfig. For each part it sets ImageResource, then
 * PartType, then PartId; the PartId setter reads the first two to pick the target image and copy
 * the prefab's sprite. PreloadImage and PreloadAvatar fill the same cache ahead of time, and
 * CleanResource empties it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;



using Assets.Code.Settings;
using Assets.Code.Models;
using Assets.Code.Core;

public class IconAvatarController : MonoBehaviour
{

    public Image ShapeImage, FaceImage, Accessory1Image, Accessory2Image;

    public bool IsPlayer;


    /// <summary>
    /// Ordered shape, face, Accessory2, Accessory1; OnlyShowType indexes it by the PartType value
    /// minus one, so each enum value must match this position.
    /// </summary>
    private List<Image> _imageList = new List<Image>();

    

    /// <summary>
    /// Part order used by LoadAvatar and PreloadAvatar; positions line up with the shape, face, hat
    /// and glass id arguments.
    /// </summary>
    static private List<PartType> typeList = new List<PartType>()
    {
        PartType.ShapeType,
        PartType.FaceType,
        PartType.HatType,
        PartType.GlassType
    };

    /// <summary>
    /// Keyed by resource path; whatever Resources.Load returns is cached, so a path is loaded at
    /// most once until CleanResource clears the cache.
    /// </summary>
    static Dictionary<string, Image> _preloadPrefabs = new Dictionary<string, Image>();

    /// <summary>
    /// Must be set before PartId, since the setter loads from this path; the literal string "null"
    /// marks an accessory with no image.
    /// </summary>
    public string ImageResource = "UI/CharactorSelect/BodyAttach1";

    private PartType _partType = PartType.ShapeType;


    public PartType PartType
    {

        set
        {

            _partType = value;
        }

        get
        {

            return _partType;
        }
    }


    private int _partId = 1;

    public int PartId
    {

        set
        {

            // The setter copies the sprite of the Image prefab at ImageResource onto the child
            // chosen by PartType; if that child is missing it returns early and PartId keeps its
            // old value.
            if (PartType == PartType.ShapeType)
            {

                var newImage = this.FetchImage();


                if (ShapeImage != null)
                {
                    ShapeImage.sprite = newImage.sprite;

                    ShapeImage.SetNativeSize();
                    var pos = ShapeImage.rectTransform.anchoredPosition;
                    // The y position becomes half the sprite's texture height, e.g. a
                    // 200-pixel-tall sprite gives y = 100.
                    pos.y = ShapeImage.sprite.textureRect.height / 2.0f;
                    ShapeImage.rectTransform.anchoredPosition = pos;

                }
                else
                {
                    return;
                }
            }
            else if (PartType == PartType.FaceType)
            {
                var newImage = this.FetchImage();

                if (FaceImage != null)
                {
                    FaceImage.enabled = true;
                    FaceImage.sprite = newImage.sprite;
                    FaceImage.SetNativeSize();

                }
                else
                {
                    return;
                }
            }
            else if (PartType == PartType.GlassType)
            {
                // An id of 1, or a resource path of "null", hides the accessory; its sprite is
                // still replaced whenever a real path is given.
                if (value != 1 && ImageResource != "null")
                {

                    Accessory1Image.enabled = true;

                }
                else
                {

                    Accessory1Image.enabled = false;
                }

                if (ImageResource != "null")
                {

                    var newImage = this.FetchImage();

                    if (Accessory1Image != null)
                    {

                        Accessory1Image.sprite = newImage.sprite;
                    }
                    else
                    {
                        return;
                    }
                }

                Accessory1Image.SetNativeSize();
            }
            else if (PartType == PartType.HatType)
            {

                // Same rule as the glass accessory, applied to Accessory2.
                if (value != 1 && ImageResource != "null")
                {

                    Accessory2Image.enabled = true;

                }
                else
                {

                    Accessory2Image.enabled = false;
                }

                if (ImageResource != "null")
                {

                    var newImage = this.FetchImage();

                    if (Accessory2Image)
                    {

                        Accessory2Image.sprite = newImage.sprite;
                    }
                    else
                    {

                        return;
                    }
                }

                Accessory2Image.SetNativeSize();
            }

            _partId = value;
        }
        get
        {
            return _partId;
        }
    }


    public static void PreloadImage(string path)
    {

        Image prefab = null;
        // Only paths not yet cached are loaded, so repeated preloads of one path cost a single
        // load.
        if (!_preloadPrefabs.TryGetValue(path, out prefab))
        {
            prefab = Resources.Load<Image>(path);
            _preloadPrefabs.Add(path, prefab);
        }

    }

    private Image FetchImage()
    {

        Image prefab = null;
        if (!_preloadPrefabs.TryGetValue(this.ImageResource, out prefab))
        {
            prefab = Resources.Load<Image>(this.ImageResource);
            _preloadPrefabs.Add(this.ImageResource, prefab);
        }
        return prefab;
    }

    void Awake()
    {
        // Children must be named Shape, Face, Accessory1 and Accessory2; face and accessories
        // start hidden and are enabled by the PartId setter.
        ShapeImage = this.transform.Find("Shape").gameObject.GetComponent<Image>();
        FaceImage = this.transform.Find("Face").gameObject.GetComponent<Image>();
        FaceImage.enabled = false;

        
        
        Accessory1Image = this.transform.Find("Accessory1").gameObject.GetComponent<Image>();
        Accessory1Image.enabled = false;
        

        Accessory2Image = this.transform.Find("Accessory2").gameObject.GetComponent<Image>();
        Accessory2Image.enabled = false;
        


        // Player icons take their part ids from PlayerSettings; LoadAvatar works on the image
        // fields directly, so filling _imageList afterwards does not affect it.
        if (IsPlayer)
        {

            IconAvatarController.LoadAvatar(
                this,
                PlayerSettings.Instance.ShapeId, PlayerSettings.Instance.FaceId, PlayerSettings.Instance.HatId, PlayerSettings.Instance.GlassId);

        }

        _imageList.Add(ShapeImage);
        _imageList.Add(FaceImage);
        _imageList.Add(Accessory2Image);
        _imageList.Add(Accessory1Image);
    }

    public void Hide()
    {
        // Only resets the shape's material; no image is disabled.
        ShapeImage.material = null;
    }


    static public void CleanResource()
    {

        _preloadPrefabs.Clear();
    }

    static public void LoadAvatar(IconAvatarController co, int shapeId, int faceId, int hatId = 0, int glassId = 0)
    {
        // Ids are matched to typeList by position; hat and glass default to 0.
        List<int> keys = new List<int>()
        {
            shapeId, faceId, hatId, glassId
        };

        int i = 0;
        foreach (var type in typeList)
        {



            var key = keys[i];

            var config = IconAvatarController.GetAttachConfig(type, key);

            // Resource and type must be set before PartId, because the PartId setter reads both.
            co.ImageResource = config.AttachImage;

            co.PartType = type;

            co.PartId = key;
            ++i;
        }
    }

    static public void PreloadAvatar(int shapeId, int faceId, int hatId = 0, int glassId = 0)
    {
        List<int> keys = new List<int>()
        {
            shapeId, faceId, hatId, glassId
        };

        int i = 0;
        foreach (var type in typeList)
        {



            var key = keys[i];

            var config = IconAvatarController.GetAttachConfig(type, key);

            // Same caching as PreloadImage, repeated for each part's config path without touching
            // any instance.
            var resource = config.AttachImage;

            Image prefab = null;
            if (!_preloadPrefabs.TryGetValue(resource, out prefab))
            {
                prefab = Resources.Load<Image>(resource);
                _preloadPrefabs.Add(resource, prefab);
            }


            ++i;
        }
    }

    static public AttachConfig GetAttachConfig(PartType type, int key)
    {

        switch (type)
        {
            case PartType.ShapeType:
                return RawDataManager.Instance.GetShapeConfig(key);

            case PartType.FaceType:
                return RawDataManager.Instance.GetFaceConfig(key);

            case PartType.HatType:
                return RawDataManager.Instance.GetHatConfig(key);

            case PartType.GlassType:
                return RawDataManager.Instance.GetGlassConfig(key);

            // Any other part type gets RawDataManager.DefaultConfig.
            default:
                return RawDataManager.DefaultConfig;
        }
    }

    public void OnlyShowType(PartType type)
    {
        foreach (var i in typeList)
        {

            if (i != type)
            {

                // Every other part is hidden; the chosen one is shown and moved to the local
                // origin.
                _imageList[(int)i-1].enabled = false;
            }
            else
            {
                _imageList[(int)i - 1].enabled = true;
                _imageList[(int)i - 1].transform.localPosition = Vector3.zero;
            }
        }
    }

}
