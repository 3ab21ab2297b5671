/*
 * Tallies network messages per command id: how many arrived and how many bytes they totalled.
 * AddMessageInfo creates an entry the first time a command appears and increases it on later
 * calls, under a lock on the shared dictionary. PrintAverageLog logs the tallies sorted by byte
 * volume and then empties the dictionary, so each report covers only what was recorded since the
 * last one. Add merges another collector's tallies into this one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using GameServer.ServerGameEngine.Network.Client;
using UnityEngine;

namespace Assets.Code.Utils
{
    public class MessageStatisInfo
    {
        public int Command;
        public int MessageCount;
        public int MessageTotalLength;

        /// <summary>
        /// Sums counts and lengths into a new instance; Command is left at its default of zero.
        /// </summary>
        public static MessageStatisInfo operator +(MessageStatisInfo a, MessageStatisInfo b)
        {
            MessageStatisInfo temp = new MessageStatisInfo() { MessageCount = a.MessageCount + b.MessageCount, MessageTotalLength = a.MessageTotalLength + b.MessageTotalLength };
            return temp;
        }

        public void Add(MessageStatisInfo other)
        {
            this.MessageCount += other.MessageCount;
            this.MessageTotalLength += other.MessageTotalLength;
        }

        /// <summary>
        /// All fields are value types, so this shallow copy is independent of its source.
        /// </summary>
        public MessageStatisInfo Clone()
        {
            return (MessageStatisInfo)MemberwiseClone();
        }
    }

    public class MessageStatis
    {
        private Dictionary<int, MessageStatisInfo> _messageIdLength = new Dictionary<int, MessageStatisInfo>();

        public void AddMessageInfo(NetMessage message, int length)
        {
            this.AddMessageInfo(message.Command, length);
        }

        public void AddMessageInfo(int command, int length)
        {
            // Serializes recording with PrintAverageLog, which reads and clears the same
            // dictionary.
            lock (this._messageIdLength)
            {
                MessageStatisInfo msgStat;
                if (!this._messageIdLength.TryGetValue(command, out msgStat))
                {
                    msgStat = new MessageStatisInfo();
                    this._messageIdLength.Add(command, msgStat);
                    msgStat.Command = command;
                }

                msgStat.MessageCount += 1;
                msgStat.MessageTotalLength += length;
            }
        }

        public void PrintLog(string info)
        {
            StringBuilder sb = null;
        }
    

        /// <summary>
        /// time is the sampled interval, and counts and bytes are divided by it to give per-second
        /// rates, e.g. 50 messages over 10 gives 5; each row also shows its share of all bytes, so
        /// 300 of 1200 prints as 25%.
        /// </summary>
        public void PrintAverageLog(float time, string info)
        {
            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("----avg statis log:{0}----\n",info);
            lock (this._messageIdLength)
            {
                var stats = this._messageIdLength.Select(stat => stat.Value).OrderByDescending(g => g.MessageTotalLength);
                var totalCount = stats.Sum(g => g.MessageCount);
                var totalLength = stats.Sum(g => g.MessageTotalLength);
                sb.AppendFormat("total packet:{0}, sum bytes:{1}\n",
                    totalCount, totalLength);

                foreach (var stat in stats)
                {
                    sb.AppendFormat("total in {3:00.0}, cmd:0x{0:X},count:{1},length:{2}({4:##.##%})\n", stat.Command, stat.MessageCount, stat.MessageTotalLength,time,
                        stat.MessageTotalLength/(float)totalLength);
                    sb.AppendFormat("avg per second cmd:0x{0:X},count:{1},length:{2}\n", stat.Command, stat.MessageCount/time, stat.MessageTotalLength/(float)time,time);
                }
                // Must follow the loop, because the lazy query above reads the dictionary each
                // time it is enumerated.
                this._messageIdLength.Clear();

                Logger.Log(sb.ToString());
            }
        }

        public void Add(MessageStatis other)
        {
            foreach (var pair in other._messageIdLength)
            {
                MessageStatisInfo msgStat;
                if (!this._messageIdLength.TryGetValue(pair.Key, out msgStat))
                {
                    // A clone is stored, not the other collector's object, so later updates here
                    // leave the other collector's tallies unchanged.
                    msgStat = pair.Value.Clone();
                    this._messageIdLength[pair.Key] = msgStat;
                    continue;
                }

                msgStat.Add(pair.Value);
            }
        }
    }
}
