/*
 * Names a week within a month, numbered from 1, so the zero default matches no member.
 */
namespace DevExpress.XtraGantt.Scheduling {
    public enum WeekOfMonth {
        First = 1,
        Second = 2,
        Third = 3,
        Forth = 4,
        Last = 5
    }
}
