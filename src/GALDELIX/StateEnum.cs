using System;


namespace GALDELIX
{
    /// <summary>
    /// Состояние модема
    /// </summary>
    enum StateEnum
    {
        Unknown,
        Ready,
        CommCSD,
        CommVoice
    }
}
