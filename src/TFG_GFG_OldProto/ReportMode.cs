using System;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Вид отчёта: суточный или месячный
    /// </summary>
    enum ReportMode
    {
        DayReport,
        MonthReport
    }
}
