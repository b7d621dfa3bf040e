using System;
namespace DevExpress.XtraGantt.Scheduling {
    [Flags]
    public enum TaskValidationResult {
        Valid = 0,
        InvalidStart = 1,
        InvalidEnd = 2
    }
}
