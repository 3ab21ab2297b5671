namespace Assets.Code.Settings
{
    /// <summary>
    /// Type column of StoreList.csv; the billing bridge passes it back by name. Gem offers form the
    /// gem store, the others the gold store: Free and Daily are ad rewards, Forever removes ads.
    /// </summary>
    public enum StoreProductType
    {
        Gem = 1,
        Free = 2,
        Daily = 3,
        Forever = 4,
    }
}
