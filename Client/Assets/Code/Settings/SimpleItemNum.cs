/*
 * Parses item-and-count lists written as id:num pairs joined by '='. Example: "101:5=102:3" gives
 * two entries, (101, 5) and (102, 3).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Code.Settings
{
    public class SimpleItemNum
    {
        public int ItemId;
        public int Num;

        public static List<SimpleItemNum> ParseSimpleItemList(string itemNumString)
        {
            // An empty string splits into one empty part, which is skipped, so the result is an
            // empty list.
            var itemStrings = itemNumString.Split(new char[] { '=' });
            var itemList = new List<SimpleItemNum>();
            foreach (var itemString in itemStrings)
            {
                var item = ParseSimpleItemNum(itemString);
                if (item != null)
                {
                    itemList.Add(item);
                }
            }

            return itemList;
        }

        public static SimpleItemNum ParseSimpleItemNum(string itemString)
        {
            var nums = itemString.Split(new char[] { ':' });
            // Parts without a ':' are dropped rather than failing, and anything after a second ':'
            // is ignored. Non-numeric ids or counts make int.Parse throw.
            if (nums.Length < 2)
            {
                return null;
            }
            var item = new SimpleItemNum()
            {
                ItemId = int.Parse(nums[0]),
                Num = int.Parse(nums[1])
            };
            return item;
        }
    }
}
