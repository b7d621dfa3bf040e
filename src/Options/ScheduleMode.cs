/*
 * Lists three scheduling choices; Default comes first, so it is the enum's zero value.
 */
namespace DevExpress.XtraGantt.Options {
    public enum ScheduleMode {
        Default,
        Auto,
        Manual
    }
}
