/*
 * Fills a grid with buttons for the current template's prizes whose item type is SkillItem or
 * Skin. It sizes the layout element to fit them, or destroys its own GameObject when none qualify.
 * Each button is titled as a new item or with its level; skins show a black avatar. Clicks expand
 * one button to the group's PreferedWidth and collapse the others.
 */
using System.Collections.Generic;
using Code.Utils;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Core;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Core;

public class NextLevelInfoController : MonoBehaviour {
    public Transform Content;
    public MyGridLayoutGroup MyGroup;
    public LayoutElement ThisLayoutElement;

    private GameObject _prefab;

    private List<BigInfoButtonController> _buttonList = new List<BigInfoButtonController>();

    void Start() {
        _prefab = Resources.Load<GameObject>("Prefabs/UI/BigInfoButton");
        LoadNextLevelInfo();
    }

    private void LoadNextLevelInfo() {
        var prizeList = MasterLevelInfo.Instance.CurrentTemplate.Prize;
        int index = 0;

        float height = 60;
        float cellHeight = MyGroup.cellSize.y;
        float spacing = MyGroup.spacing.y;
        int column = MyGroup.constraintCount;

        var add = 0;
        foreach (var prize in prizeList) {
            ItemInfoTemplate itemInfoTemplate = null;
            // Prizes whose ItemId has no item template are skipped.
            if (TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(prize.ItemId, out itemInfoTemplate)) {
                if (itemInfoTemplate.Type == ItemType.SkillItem || itemInfoTemplate.Type == ItemType.Skin) {

                    var go = Instantiate(_prefab);
                    var controller = go.GetComponent<BigInfoButtonController>();
                    controller.MyGroup = MyGroup;
                    var skillItemTemplate = TemplateDataManager.SkillItemInfoTemplateManager.GetByItemId(prize.ItemId);
                    if (skillItemTemplate != null) {
                        var title = "新道具";
                        // Level 1 keeps the new-item title; level 2 and above show the level.
                        if (skillItemTemplate.Level > 1) {
                            title = "等级" + skillItemTemplate.Level;
                        }

                        controller.UpdateUI(title, skillItemTemplate.Name, skillItemTemplate.Description,
                            itemInfoTemplate.Icon);
                    } else {
                        // Items without a skill template show the item template's own name and
                        // description.
                        controller.UpdateUI("新道具", itemInfoTemplate.Name, itemInfoTemplate.Description, itemInfoTemplate.Icon);
                    }


                    go.transform.SetParent(Content);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;

                    controller.OnClickAction += OnShowInfo;
                    controller.Title.color = Color.yellow;
                    _buttonList.Add(controller);

                    if (itemInfoTemplate.Type == ItemType.Skin) {
                        // A black tint multiplies the sprite to black, so the skin is shown as a
                        // silhouette.
                        controller.Avatar.color = Color.black;
                    }
                    add++;
                }
            }
        }
        // With no qualifying prize the whole section is removed at once and no height is set.
        if (add == 0) {
            DestroyImmediate(gameObject);
        } else if (add != 0) {
            // With 4 buttons in 3 columns: (4 - 1) / 3 + 1 = 2 rows, added to the base 60.
            height += ((add - 1) / column + 1) * (cellHeight + spacing);
            ThisLayoutElement.preferredHeight = height;
        }
    }

    private void OnShowInfo(BigInfoButtonController controller) {
        if (controller.IsClicked) {
            // ChangeWidth shows the expanded layout only when this width is at least the group's
            // DefaultWidth.
            controller.ChangeWidth(MyGroup.PreferedWidth);
        }
        foreach (var button in _buttonList) {
            if (button != controller || (button == controller && !controller.IsClicked)) {
                button.IsClicked = false;
                button.ChangeWidth(MyGroup.MinWidth);
            }
        }
    }
}
