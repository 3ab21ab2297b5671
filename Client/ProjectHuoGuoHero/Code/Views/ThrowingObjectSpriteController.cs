/*
 * Sprite-based view for a thrown object, drawn through a SpriteRenderer, with its skins taken from
 * the sprites of Image prefabs under Resources. It maps the base class's order, color, hide and
 * opacity hooks onto that renderer. Loaded prefabs are cached in a static dictionary that every
 * instance shares until CleanUp clears it. Reset events blink the alpha through iTween, whose
 * callbacks reach UpdateValue and OnResetingComplete by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MeltaLin.Protocol;
using UnityEngine.UI;

namespace ProjectHuoGuoHero.Code.Views
{
    public class ThrowingObjectSpriteController : ThrowingObjectViewController
    {
        public static Dictionary<string, Image> PrefabDict = new Dictionary<string, Image>();
        public SpriteRenderer SpriteSkin;
        public Color OriginColor;
        void Awake()
        {
            Type = ThrowingObjectViewType.Sprite;
            if (SpriteSkin == null)
            {
                SpriteSkin = GetComponent<SpriteRenderer>();
                // OriginColor is captured only when SpriteSkin is found here; a SpriteSkin
                // assigned in the inspector keeps whatever OriginColor was serialized.
                OriginColor = SpriteSkin.color;
            }

            // BaseOrder holds the sorting order at wake, so SetRenderOrder offsets are relative to
            // it; for example, base 10 and order 3 gives 13.
            BaseOrder = GetRenderOrder();
        }

        public static void CleanUp()
        {
            PrefabDict.Clear();
        }

        public override void ChangeSkin(string skinName, float scale, bool updateOnce = false)
        {
            Image originImage = null;
            var prefabName = "UI/StaticItems/" + skinName;

            // load from cache
            if (!PrefabDict.TryGetValue(prefabName, out originImage) || originImage == null)
            {
                originImage = Resources.Load<Image>(prefabName);
                PrefabDict[prefabName] = originImage;
            }


            SpriteSkin.sprite = originImage.sprite;
            this._originScale = scale;
            this.transform.localScale = new Vector3(scale, scale, scale);
        }

        public override void SetRenderOrder(int order)
        {
            SpriteSkin.sortingOrder = BaseOrder + order;
        }

        public override int GetRenderOrder()
        {
            return SpriteSkin.sortingOrder;
        }

        public override void SetColor(Color color)
        {
            SpriteSkin.color = color;
        }

        public override Color GetColor()
        {
            return SpriteSkin.color;
        }

        public override void HandleObjectReseted(ThrowingObjectInfo info)
        {
            this.StartCoroutine(OnResetedComplete(0.2f));
        }

        public override void HandleObjectReseting(ThrowingObjectInfo info)
        {
            // Ping-pongs alpha between 0.5 and 1 three times over 0.2 s legs, and the completion
            // callback then sets alpha to 0.
            iTween.ValueTo(SpriteSkin.gameObject, iTween.Hash("from", 0.5f, "to", 1.0f, "time", 0.2, "looptype", iTween.LoopType.pingPong, "loopcount", 3, "onupdate", "UpdateValue",
                "oncomplete", "OnResetingComplete", "oncompletetarget", this.gameObject));
        }

        public void UpdateValue(float v)
        {
            Color c = this.SpriteSkin.color;
            c.a = v;
            this.SpriteSkin.color = c;
        }

        public IEnumerator OnResetedComplete(float waittime)
        {
            yield return new WaitForSeconds(waittime);
            ResetScale();

            iTween.ValueTo(SpriteSkin.gameObject, iTween.Hash("from", 0.5f, "to", 1.0f, "time", 0.25, "looptype", iTween.LoopType.pingPong, "loopcount", 3, "onupdate", "UpdateValue"));
        }

        public void OnResetingComplete()
        {
            Color c = this.SpriteSkin.color;
            c.a = 0.0f;
            this.SpriteSkin.color = c;
        }

        public override void Hide(bool needHide)
        {
            SpriteSkin.enabled = !needHide;
        }

        public override void ChangeOpacity(float v)
        {
            // Scales all four channels, alpha included, so v = 0.5 on white gives grey at half
            // alpha.
            SpriteSkin.color = this.OriginColor * v;
        }
    }
}
