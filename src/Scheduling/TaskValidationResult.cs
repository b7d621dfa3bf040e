/*
 * Bit flags that report whether a task's start or finish lies in non-work time; both flags
 * together give 3.
 */
using System;
namespace DevExpress.XtraGantt.Scheduling {
    [Flags]
    public enum TaskValidationResult {
        Valid = 0,
        StartInNonWorkTime = 1,
        FinishInNonWorkTime = 2
    }
}
