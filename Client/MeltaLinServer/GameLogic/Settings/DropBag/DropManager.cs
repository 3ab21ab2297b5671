/*
 * Loads the drop bag and drop box tables from CSV resources into two DrogItemSet instances and
 * rolls drops in two stages: a bag id picks a weighted bag entry, and the box id it leads to picks
 * a weighted box entry. Weights can also be changed at runtime, either for one item entry in boxes
 * numbered 3000 or above, or for every bag entry leading to a given box. Load must run first;
 * until then every roll gives null or adds nothing.
 */
using System.Collections.Generic;
using Assets.Code.Settings;
using LumenWorks.Framework.IO.Csv;
using UnityEngine;

namespace MeltaLinServer.GameLogic.Settings.DropBag
{
  public class DropManager
  {
    private DrogItemSet _dropBagSet = new DrogItemSet();
    private DrogItemSet _dropBoxSet = new DrogItemSet();

    public DrogItemSet DropBagSet
    {
      get { return _dropBagSet; }
    }

    public DrogItemSet DropBoxSet
    {
      get { return _dropBoxSet; }
    }

    public bool Load()
    {
      var dropBagList = new List<DropBagItem>();
      var dropBoxList = new List<DropBoxItem>();

      // The CSV has a header row, so columns are read by name; a missing resource or a non-integer
      // cell throws an exception rather than making Load return false.
      using (var reader = new CsvReader(new System.IO.StreamReader(new System.IO.MemoryStream(Resources.Load<TextAsset>(GameSettings.ResourceConfigPath + "Csv/DropBag").bytes)), true))
      {
        while (reader.ReadNextRecord())
        {
          var t = new DropBagItem();

          t.DropBagId = int.Parse(reader["DropBagId"]);
          t.DropBoxId = int.Parse(reader["DropBoxId"]);
          t.Weight = int.Parse(reader["Weight"]);

          dropBagList.Add(t);
        }
      }

      using (var reader = new CsvReader(new System.IO.StreamReader(new System.IO.MemoryStream(Resources.Load<TextAsset>(GameSettings.ResourceConfigPath + "Csv/DropBox").bytes)), true))
      {
        while (reader.ReadNextRecord())
        {
          var t = new DropBoxItem();

          t.ItemId = int.Parse(reader["ItemId"]);
          t.DropBoxId = int.Parse(reader["DropBoxId"]);
          t.Weight = int.Parse(reader["Weight"]);

          dropBoxList.Add(t);
        }
      }

      // Each call adds to the existing sets rather than replacing them.
      _dropBagSet.AddList(dropBagList.ToArray());
      _dropBoxSet.AddList(dropBoxList.ToArray());
      return true;

    }

    /// <summary>
    /// Example: bag 10 picks its entry for box 3001 by weight, then box 3001 picks an item entry;
    /// an unknown bag or box id at either stage gives null.
    /// </summary>
    public DropItemBase RandomDrop(int dropBagId)
    {
      var bagItem = _dropBagSet.RandomDrop(dropBagId);
      if (bagItem == null)
      {
        return null;
      }

      return _dropBoxSet.RandomDrop(bagItem.GetDropItemId());
    }

    /// <summary>
    /// Both stages are redrawn on each pass, so different boxes can be used, and the loop stops at
    /// the first failure, leaving fewer than num entries.
    /// </summary>
    public void RandomDrop(int dropBagId, int num, ref List<DropItemBase> dropList)
    {
      for (var i = 0; i < num; ++i)
      {
        var bagItem = _dropBagSet.RandomDrop(dropBagId);
        if (bagItem == null)
        {
          break;
        }

        var boxItem = _dropBoxSet.RandomDrop(bagItem.GetDropItemId());
        if (boxItem == null)
        {
          break;
        }

        dropList.Add(boxItem);
      }
    }

    // return drop box id
    public int UpdateDropBoxItemWeight(int itemId, int weight)
    {
      var itemSetDict = _dropBoxSet.ItemDictonary;

      foreach (var itemList in itemSetDict.Values)
      {
        foreach (var item in itemList)
        {
          // Only the first match in dictionary order, within a box numbered 3000 or above, is
          // changed; entries in lower-numbered boxes are never touched, and -1 means no match.
          if (item.GetDropItemId() == itemId && item.GetId() >= 3000)
          {
            item.SetWeight(weight);
            return item.GetId();
          }
        }
      }

      return -1;
    }

    public int GetDropBoxIdByItemId(int itemId)
    {
      var itemSetDict = _dropBoxSet.ItemDictonary;

      foreach (var itemList in itemSetDict.Values)
      {
        foreach (var item in itemList)
        {
          // Same search as UpdateDropBoxItemWeight, but nothing is changed.
          if (item.GetDropItemId() == itemId && item.GetId() >= 3000)
          {
            return item.GetId();
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// Unlike the box update, every bag entry that leads to dropBoxId, in any bag, gets the new
    /// weight, and nothing is returned.
    /// </summary>
    public void UpdateDropBagItemWeight(int dropBoxId, int weight)
    {
      var itemSetDict = _dropBagSet.ItemDictonary;

      foreach (var itemList in itemSetDict.Values)
      {
        foreach (var item in itemList)
        {
          if (item.GetDropItemId() == dropBoxId)
          {
            item.SetWeight(weight);
          }
        }
      }
    }
  }
}
