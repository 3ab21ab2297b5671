/*
 * Plain data holder for a purchase: type, id, cost as text, and name.
 */
using UnityEngine;

public class PurchaseContext {
    public int BuyType;

    public int BuyId;

    public string Cost;

    public string Name;
}
