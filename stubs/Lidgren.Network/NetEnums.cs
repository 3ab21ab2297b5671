// Small working replacement for Lidgren.Network: the enums (delivery methods keep values below 100, the client casts them to byte).
using System;

namespace Lidgren.Network
{
    public enum NetDeliveryMethod
    {
        Unknown = 0,
        Unreliable = 1,
        UnreliableSequenced = 2,
        ReliableUnordered = 34,
        ReliableSequenced = 35,
        ReliableOrdered = 67,
    }

    [Flags]
    public enum NetIncomingMessageType
    {
        Error = 0,
        StatusChanged = 1 << 0,
        UnconnectedData = 1 << 1,
        ConnectionApproval = 1 << 2,
        Data = 1 << 3,
        Receipt = 1 << 4,
        DiscoveryRequest = 1 << 5,
        DiscoveryResponse = 1 << 6,
        VerboseDebugMessage = 1 << 7,
        DebugMessage = 1 << 8,
        WarningMessage = 1 << 9,
        ErrorMessage = 1 << 10,
        NatIntroductionSuccess = 1 << 11,
        ConnectionLatencyUpdated = 1 << 12,
    }

    public enum NetConnectionStatus
    {
        None,
        InitiatedConnect,
        ReceivedInitiation,
        RespondedAwaitingApproval,
        RespondedConnect,
        Connected,
        Disconnecting,
        Disconnected,
    }

    public enum NetSendResult
    {
        FailedNotConnected,
        Sent,
        Queued,
        Dropped,
    }

    public enum NetPeerStatus
    {
        NotRunning,
        Starting,
        Running,
        ShutdownRequested,
    }
}
