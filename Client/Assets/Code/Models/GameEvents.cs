/*
 * Defines game events that each report their data as a new string-keyed dictionary built by
 * GetContent. GameEvent is the abstract base with an empty payload, and each subclass carries an
 * event name and fills the dictionary with its own keys. Several events add a fixed count of 1 per
 * event.
 */
using System.Collections.Generic;

namespace Assets.Code.Models
{
    public class PaymentEvent : GameEvent
    {
        public string
            EventName = "Payment";

        public int PayType;
        public int Id;
        public int Price;

        public override Dictionary<string, object> GetContent()
        {
            var result = new Dictionary<string, object>();
            // The product id joins the pay type and the id: PayType 2 and Id 5 give "Product2-5".
            // PurchaseEvent builds its id the same way from Type and Id.
            result.Add("ProductId", string.Format("Product{0}-{1}", PayType, Id));
            result.Add("Price", Price);
            return result;
        }
    }

    public class PurchaseEvent : GameEvent
    {
        public string
            EventName = "Purchase";

        public int Type;
        public int Id;
        /// <summary>
        /// Price is a string here but an int in PaymentEvent, so the "Price" value type differs
        /// between the two events.
        /// </summary>
        public string Price;

        public override Dictionary<string, object> GetContent()
        {
            var result = new Dictionary<string, object>();
            result.Add("ProductId", string.Format("Product{0}-{1}", Type, Id));
            result.Add("Price", Price);
            return result;
        }
    }

    public class GameEndEvent : GameEvent
    {
        public string
            EventName = "GameEnd";

        public int DeadCount;
        public int ManualRespownCount;
        public int Skill1Count;
        public int SKill2Count;

        public override Dictionary<string, object> GetContent()
        {
            var result = new Dictionary<string, object>();
            result.Add("DeadCount", DeadCount);
            result.Add("ManualRespownCount", ManualRespownCount);
            result.Add("Skill1Count", Skill1Count);
            // The SKill2Count field is reported under the key "Skill2Count".
            result.Add("Skill2Count", SKill2Count);
            // Every end event reports a fixed GameFinishCount of 1.
            result.Add("GameFinishCount", 1);
            return result;
        }
    }

    public class WatchAVEvent : GameEvent
    {
        public string
            EventName = "WatchAV";

        public override Dictionary<string, object> GetContent()
        {
            var result = new Dictionary<string, object>();
            result.Add("Count", 1);
            return result;
        }
    }

    public class ShareContentEvent : GameEvent
    {
        public string
            EventName = "ShareContent";

        public override Dictionary<string, object> GetContent()
        {
            var result = new Dictionary<string, object>();
            result.Add("Count", 1);
            return result;
        }
    }

    public class RateEvent : GameEvent
    {
        public string
            EventName = "Rate";

        public bool IsRate;

        public override Dictionary<string, object> GetContent()
        {
            var result = new Dictionary<string, object>();
            // Exactly one of the two counts is 1. IsRate true gives RateCount 1 and NotRateCount
            // 0, and false gives the reverse.
            result.Add("RateCount", IsRate ? 1 : 0);
            result.Add("NotRateCount", IsRate ? 0 : 1);
            return result;
        }
    }

    public abstract class GameEvent
    {
        /// <summary>
        /// Each subclass declares its own EventName field, which hides this one rather than
        /// assigning it. Code holding a GameEvent-typed reference therefore reads this empty
        /// string.
        /// </summary>
        public string EventName = string.Empty;

        public virtual Dictionary<string, object> GetContent()
        {
            // The default payload is a new empty dictionary on each call.
            return new Dictionary<string, object>();
        }
    }
}
