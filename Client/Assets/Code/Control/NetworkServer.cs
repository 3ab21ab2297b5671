/*
 * Holds one server entry's connection fields and its measured lag, lets listeners hear about
 * updates by the entry's Id, and turns the lag into a coloured rich-text label.
 */
using UnityEngine;
using System;

namespace Assets.Code.Control
{
    public class NetworkServer
    {
        public int Id;
        public string Name;
        public string Domain;
        public int Port;
        public string Group = string.Empty;
        /// <summary>
        /// Starts at 999, which GetLagStr treats as unknown and shows as "-".
        /// </summary>
        public int Lag = 999;

        public event Action<int> OnValueUpdate;
        public void NotifyValueUpdate()
        {
            if (OnValueUpdate != null)
            {
                OnValueUpdate(Id);
            }
        }
        /// <summary>
        /// Lag 250 gives yellow "250", 999 gives red "-", and -1 matches no colour branch, so it
        /// gives grey "-".
        /// </summary>
        public string GetLagStr()
        {
            string color = "grey";
            if (Lag >= 0 && Lag < 100)
            {
                color = "green";
            }
            else if (Lag >= 100 && Lag < 400)
            {
                color = "yellow";
            }
            else if (Lag >= 400)
            {
                color = "red";
            }

            string lagNum = Lag.ToString();
            if (Lag >= 999 || Lag < 0)
            {
                lagNum = "-";
            }

            return string.Format("<color={0}>■{1}</color>", color, lagNum);
        }
    }
}
