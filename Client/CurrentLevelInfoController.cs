/*
 * Fills a grid with one BigInfoButton per skill item template, titled with its level and showing
 * the linked item's icon. The layout element's height is then set to fit all rows. Clicking a
 * button expands it to the group's DefaultWidth and collapses every other one. Clicking an
 * expanded button collapses it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Code.Utils;

public class CurrentLevelInfoController : MonoBehaviour {
    public Transform Content;
    public MyGridLayoutGroup Group;
    public LayoutElement ThisLayoutElement;

    private GameObject _prefab;

    private List<BigInfoButtonController> _buttonList = new List<BigInfoButtonController>();
    
    void Start () {
        _prefab = Resources.Load<GameObject>("Prefabs/UI/BigInfoButton");
        LoadCurrentLevelInfo();
    }

    private void LoadCurrentLevelInfo() {
        var skillItemTemplates = SkillItemManager.Instance.SkillItemDictionary;
        int index = 0;


        float height = 60;
        float cellHeight = Group.cellSize.y;
        float spacing = Group.spacing.y;
        int column = Group.constraintCount;

        foreach (var skillItemTemplate in skillItemTemplates.Values) {
            var go = Instantiate(_prefab);
            var controller = go.GetComponent<BigInfoButtonController>();

            var title = "等级" + skillItemTemplate.Level;

            controller.MyGroup = Group;
            ItemInfoTemplate itemInfo;
            // The icon comes from the item template whose key is the skill item's ItemId.
            TemplateDataManager.ItemTemplateManager.ItemDictionary.TryGetValue(skillItemTemplate.ItemId, out itemInfo);
            controller.UpdateUI(title, skillItemTemplate.Name, skillItemTemplate.Description, itemInfo.Icon);

            go.transform.SetParent(Content);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            // Every button reports to OnShowInfo, which handles expanding and collapsing.
            controller.OnClickAction += OnShowInfo;
            _buttonList.Add(controller);
        }

        // Row count is (count - 1) / column + 1. With 7 items in 3 columns that is 6 / 3 + 1 = 3
        // rows, added to the base 60. Zero items still reserve one row, since -1 / 3 truncates to
        // 0.
        height += ((skillItemTemplates.Values.Count - 1)/ column + 1) * (cellHeight + spacing);

        ThisLayoutElement.preferredHeight = height;
    }

    private void OnShowInfo(BigInfoButtonController controller) {
        if (controller.IsClicked) {
            controller.ChangeWidth(Group.DefaultWidth);
        }
        foreach (var button in _buttonList) {
            // True for every other button, and also for the clicked one when its click turned it
            // off.
            if (button != controller || (button == controller && !controller.IsClicked)) {
                button.IsClicked = false;
                button.ChangeWidth(Group.MinWidth);
            }
        }
    }
}
