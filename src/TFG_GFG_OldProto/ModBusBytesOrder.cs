using System;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Порядок байтов 4-байтного значения в пакете
    /// </summary>
    enum ModBusBytesOrder
    {
        LE_1234,
        LE_2143,
        BE_3412,
        BE_4321
    }
}
