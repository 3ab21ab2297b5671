namespace MeltaLinServer.GameLogic.Settings
{
    /// <summary>
    /// Keys of the server's GameUpdateValueMsg key/value pairs; the number is the key on the wire.
    /// </summary>
    public enum CustomKeyType
    {
        KeyPlayerCollision = 1,
        KeyHpChange = 2,
        KeyMaxHpChange = 3,
        KeyCarryCountChange = 4,
        KeyMaxCarryCountChange = 5,
        KeyGainRune = 6,
        KeyComboChange = 7,
        KeyComboCDChange = 8,
        KeyShieldChange = 9,
        KeyMaxExpChange = 10,
        KeyExpChange = 11,
        KeyStarNumChange = 12,
        KeyPlayerFallInTrap = 13,
        KeyMakeDamage = 14,
        KeyPaperFlight = 15,
        KeyTransportStart = 16,
        KeyHappiness = 17,
        KeyFanLevel = 18,
    }
}
