/*
 * Builds a Spine avatar from four part ids (shape, face, hat, glasses) by copying slots from part
 * prefabs into the avatar's skeleton. It works with either a world SkeletonAnimation or a UI
 * SkeletonGraphic, using whichever it finds at Start. A player avatar follows the PlayerSettings
 * change events and starts from the saved ids, while any other avatar uses the inspector ids. Each
 * applied part raises OnAvatarChanged, and every frame the mesh materials are kept on StencilID.
 */
using Assets.Code.Core;
using Assets.Code.Models;
using Assets.Code.Settings;
using Spine.Unity;
using UnityEngine;

public class UIAvatarController : MonoBehaviour
{
    public SkeletonAnimation Avatar;
    public SkeletonGraphic AvatarGraphic;
    /// <summary>
    /// Written into each shared material's _Stencil property by LateUpdate.
    /// </summary>
    public float StencilID = 0;

    public int ShapeId;
    public int FaceId;
    public int HatId;
    public int GlassesId;

    public bool IsPlayer = true;

    public event System.Action OnAvatarChanged;

    private float _updateTimeOut = 10f;

    private SkeletonRenderer _avatarRenderer;
    private Spine.Skeleton _avatarSkeleton;

    private MeshRenderer _renderer;
    private bool _lateUpdateOnce;

    void Start()
    {
        if (Avatar == null)
        {
            Avatar = GetComponent<SkeletonAnimation>();
        }

        if (Avatar != null)
        {
            _avatarRenderer = Avatar.GetComponent<SkeletonRenderer>();
            // Reload runs before the skeleton is cached, so later part changes target the reloaded
            // skeleton.
            _avatarRenderer.Reload();
            _avatarSkeleton = _avatarRenderer.skeleton;
        }
        else
        {
            // Without a SkeletonAnimation, this path expects a SkeletonGraphic on the same object.
            AvatarGraphic = GetComponent<SkeletonGraphic>();
            AvatarGraphic.Reload();
            _avatarSkeleton = AvatarGraphic.Skeleton;
        }

        if (IsPlayer)
        {
            Assets.Code.Settings.PlayerSettings.Instance.OnShapeChanged += OnShapeChanged;
            Assets.Code.Settings.PlayerSettings.Instance.OnFaceChanged += OnFaceChanged;
            Assets.Code.Settings.PlayerSettings.Instance.OnHatChanged += OnHatChanged;
            Assets.Code.Settings.PlayerSettings.Instance.OnGlassChanged += OnGlassChanged;

            ShapeId = PlayerSettings.Instance.ShapeId;
            FaceId = PlayerSettings.Instance.FaceId;
            HatId = PlayerSettings.Instance.HatId;
            GlassesId = PlayerSettings.Instance.GlassId;
        }

        // Applied for player and non-player avatars alike, so a non-player shows the ids set in
        // the inspector.
        OnShapeChanged(ShapeId);
        OnFaceChanged(FaceId);
        OnHatChanged(HatId);
        OnGlassChanged(GlassesId);

        // If there is no MeshRenderer, LateUpdate does nothing.
        _renderer = GetComponent<MeshRenderer>();
    }

    void LateUpdate()
    {
        if (_renderer != null)
        {
            for (int i = 0, size = _renderer.sharedMaterials.Length; i < size; i++)
            {
                // The materials are shared, so writing _Stencil affects every renderer that uses
                // them; the approximate comparison avoids setting it each frame once it matches.
                if (!Mathf.Approximately(_renderer.sharedMaterials[i].GetFloat("_Stencil"), StencilID))
                {
                    _renderer.sharedMaterials[i].SetFloat("_Stencil", StencilID);
                }
            }
        }
    }

    void OnDestroy()
    {
        // Unsubscribes even when IsPlayer is false; removing a handler that was never added has no
        // effect.
        Assets.Code.Settings.PlayerSettings.Instance.OnShapeChanged -= OnShapeChanged;
        Assets.Code.Settings.PlayerSettings.Instance.OnFaceChanged -= OnFaceChanged;
        Assets.Code.Settings.PlayerSettings.Instance.OnHatChanged -= OnHatChanged;
        Assets.Code.Settings.PlayerSettings.Instance.OnGlassChanged -= OnGlassChanged;
    }

    public void OnShapeChanged(int partId)
    {
        AttachConfig config = RawDataManager.Instance.GetShapeConfig(partId);
        // An unknown id leaves the avatar and the stored id untouched and raises no event.
        if (config != null)
        {
            ShapeId = partId;
            // Each prefab entry maps a part name to a resource path, and the name selects the
            // target, so a key K uses KSlot and KBone.
            foreach (var p in config.Prefabs)
            {
                GameObject go = Resources.Load(p.Value) as GameObject;
                var skeleton = go.GetComponent<SkeletonRenderer>();
                skeleton.Reload();
                SpineUtils.ChangeSlot(skeleton.skeleton, _avatarSkeleton, p.Key + "Slot", p.Key + "Bone");
            }
            CheckChangeAction();
        }
    }

    public void OnFaceChanged(int partId)
    {
        AttachConfig config = RawDataManager.Instance.GetFaceConfig(partId);
        if (config != null)
        {
            FaceId = partId;
            foreach (var p in config.Prefabs)
            {
                GameObject go = Resources.Load(p.Value) as GameObject;
                var skeleton = go.GetComponent<SkeletonRenderer>();
                // The Eye entry is one prefab applied twice, to LeftEyeSlot/LeftEyeBone and to
                // RightEyeSlot/RightEyeBone, with the source reloaded before each copy.
                if (p.Key == "Eye")
                {
                    skeleton.Reload();
                    SpineUtils.ChangeSlot(skeleton.skeleton, _avatarSkeleton, "Left" + p.Key + "Slot", "Left" + p.Key + "Bone");
                    skeleton.Reload();
                    SpineUtils.ChangeSlot(skeleton.skeleton, _avatarSkeleton, "Right" + p.Key + "Slot", "Right" + p.Key + "Bone");
                }
                else
                {
                    skeleton.Reload();
                    SpineUtils.ChangeSlot(skeleton.skeleton, _avatarSkeleton, p.Key + "Slot", p.Key + "Bone");
                }
            }
            CheckChangeAction();
        }
    }

    public void OnHatChanged(int partId)
    {
        AttachConfig config = RawDataManager.Instance.GetHatConfig(partId);
        if (config != null)
        {
            HatId = partId;
            foreach (var p in config.Prefabs)
            {
                GameObject go = Resources.Load(p.Value) as GameObject;
                var skeleton = go.GetComponent<SkeletonRenderer>();
                skeleton.Reload();
                SpineUtils.ChangeSlot(skeleton.skeleton, _avatarSkeleton, p.Key + "Slot", p.Key + "Bone");
            }
            CheckChangeAction();
        }
    }

    public void OnGlassChanged(int partId)
    {
        AttachConfig config = RawDataManager.Instance.GetGlassConfig(partId);
        if (config != null)
        {
            GlassesId = partId;
            foreach (var p in config.Prefabs)
            {
                GameObject go = Resources.Load(p.Value) as GameObject;
                var skeleton = go.GetComponent<SkeletonRenderer>();
                skeleton.Reload();
                SpineUtils.ChangeSlot(skeleton.skeleton, _avatarSkeleton, p.Key + "Slot", p.Key + "Bone");
            }
            CheckChangeAction();
        }
    }

    void CheckChangeAction()
    {
        // Raised once per applied part, so Start can raise it up to four times.
        if (OnAvatarChanged != null)
            OnAvatarChanged();

        _lateUpdateOnce = false;
    }

    public void ChangeColor(Color c)
    {
        // Tints whichever skeleton type Start settled on.
        if (Avatar != null)
            Avatar.Skeleton.SetColor(c);
        else
            AvatarGraphic.Skeleton.SetColor(c);
    }
}
