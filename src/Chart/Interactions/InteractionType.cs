/*
 * Identifies which drag interaction, if any, a task is currently undergoing.
 */
namespace DevExpress.XtraGantt.Chart.Interactions {
	public enum InteractionType { None, Move, LeftResize, ChangeFinish, ChangeProgress, CreateDependency, EditDependency }
}
