using System;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Результат разбора ответного пакета прибора
    /// </summary>
    enum AnswerPacketStatus
    {
        NotDefined,
        PacketOK,
        BadPacket,
        LowLevelPasswordOK,
        HighLevelPasswordOK
    }
}
