/*
 * Groups drop entries by their GetId value so that a weighted random pick can be made among all
 * entries sharing one id. DropBagItem entries are keyed by bag id and lead to a box id;
 * DropBoxItem entries are keyed by box id and lead to an item id. Both carry a weight that can be
 * changed after loading.
 */
using System.Collections.Generic;
using Assets.Code.Utils;

namespace MeltaLinServer.GameLogic.Settings.DropBag
{
  public class DrogItemSet
  {
    private Dictionary<int, List<DropItemBase>> _itemDictionary = new Dictionary<int, List<DropItemBase>>();

    public Dictionary<int, List<DropItemBase>> ItemDictonary
    {
      get { return _itemDictionary; }
    }

    /// <summary>
    /// The first item with a new id creates its list, and later items with that id are appended in
    /// the order they are added.
    /// </summary>
    public void Add(DropItemBase item)
    {
      List<DropItemBase> list;
      if (!_itemDictionary.TryGetValue(item.GetId(), out list))
      {
        list = new List<DropItemBase>();
        _itemDictionary.Add(item.GetId(), list);
      }

      list.Add(item);
    }

    public void AddList(IEnumerable<DropItemBase> itemList)
    {
      foreach (var item in itemList)
      {
        Add(item);
      }
    }

    // 随机一个掉落
    public DropItemBase RandomDrop(int id)
    {
      List<DropItemBase> itemList;
      // An unknown id gives null rather than throwing.
      if (!_itemDictionary.TryGetValue(id, out itemList))
      {
        return null;
      }

      return Utils.WeightedRandom(Utils.Random, itemList);
    }

    /// <summary>
    /// Draws num times from the same list, each draw on its own, and appends to dropList, which
    /// must already exist; an unknown id or a num of zero or less adds nothing.
    /// </summary>
    public void RandomDrop(int id, int num, ref List<DropItemBase> dropList)
    {
      List<DropItemBase> itemList;
      if (!_itemDictionary.TryGetValue(id, out itemList))
      {
        return;
      }

      for (var i = 0; i < num; ++i)
      {
        var t = Utils.WeightedRandom(Utils.Random, itemList);
        if (t == null)
        {
          // Stops at the first empty draw, so fewer than num entries may be added.
          break;
        }

        dropList.Add(t);
      }
    }
  }

  /// <summary>
  /// Entry in a drop bag: GetId gives the bag it belongs to and GetDropItemId the box it leads to.
  /// </summary>
  public class DropBagItem : DropItemBase
  {
    public int DropBoxId;
    public int DropBagId;
    public int Weight;

    public override int GetId()
    {
      return DropBagId;
    }

    public override int GetDropItemId()
    {
      return DropBoxId;
    }

    public override int GetWeight()
    {
      return Weight;
    }

    public override void SetWeight(int weight)
    {
      Weight = weight;
    }
  }

  /// <summary>
  /// Entry in a drop box: keyed by box id and leading to an item id.
  /// </summary>
  public class DropBoxItem : DropItemBase
  {
    public int DropBoxId;
    public int ItemId;
    public int Weight;

    public override int GetId()
    {
      return DropBoxId;
    }

    public override int GetDropItemId()
    {
      return ItemId;
    }

    public override int GetWeight()
    {
      return Weight;
    }

    public override void SetWeight(int weight)
    {
      Weight = weight;
    }
  }

  /// <summary>
  /// Common shape stored by DrogItemSet; the weight accessors fulfil Utils.IWeight.
  /// </summary>
  public abstract class DropItemBase : IDropInfo, Utils.IWeight
  {
    public abstract int GetId();

    public abstract int GetDropItemId();

    public abstract int GetWeight();

    public abstract void SetWeight(int weight);
  }
}
