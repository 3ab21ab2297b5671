namespace Assets.Code.Settings
{
    /// <summary>
    /// Result of PlayerSettings.BuyItem. OK, Success and None are one value, 0, which windows also
    /// read back as an int.
    /// </summary>
    public enum BuyItemError
    {
        OK = 0,
        Success = OK,
        None = OK,
        ItemNotFound,
        AlreadyOwned,
        NotEnoughMoney,
    }
}
