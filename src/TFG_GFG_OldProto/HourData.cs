using System;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Одна часовая запись архива
    /// </summary>
    class HourData
    {
        public float V, T, P;
        public int NSCode;
        public int NSTime;
    }
}
