/*
 * Direction of automatic scrolling: none, left or right.
 */
namespace DevExpress.XtraGantt.Chart.Interactions {
	enum AutoScrollDirection { None, Left, Right }
}
