using System;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Тип прибора
    /// </summary>
    enum DeviceType
    {
        TFG,
        GFG
    }
}
