/*
 * Plain data holder for an avatar's name and its numeric stats and counts.
 */
using System;


namespace Assets.Code.Views.Common
{
    public class AvatarDetailInfo
    {
        public String Name;
        public int Heart;
        public int Hand;
        public int Level;
        public int Quality;
        public int MaxCount;
        public int CurrentCount;
    }
}
