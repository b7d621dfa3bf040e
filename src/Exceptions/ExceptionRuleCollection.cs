/*
 * Holds a control's exception rules. A successful add binds the rule to the owner so that its
 * work-time edits reach the control, and collection changes are forwarded to the owner when there
 * is one.
 */
using DevExpress.Utils;
using DevExpress.XtraGantt.Base.Scheduling;

namespace DevExpress.XtraGantt.Exceptions {
	public class ExceptionRuleCollection : CollectionBase<ExceptionRule> {
		readonly GanttControl owner;
		public ExceptionRuleCollection(GanttControl owner) {
			this.owner = owner;
		}
		protected override bool AddCore(ExceptionRule item) {
			// A rejected add leaves the rule's Owner untouched.
			if(!base.AddCore(item))
				return false;
			item.Owner = owner;
			return true;
		}
		protected override void OnCollectionChanged(CollectionChangedAction action, ExceptionRule item) {
			owner?.OnExceptionRuleCollectionChanged(action, item);
		}
	}
}
