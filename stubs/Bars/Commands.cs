// Stand-in for the command framework of DevExpress.Utils (the maker's suite, which cannot be had here).
using System;
using DevExpress.Utils.KeyboardHandler;

namespace DevExpress.Utils.Commands {
	public interface ICommandUIState {
		bool Enabled { get; set; }
		bool Visible { get; set; }
		bool Checked { get; set; }
		object EditValue { get; set; }
	}
	public class DefaultCommandUIState : ICommandUIState {
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		public bool Checked { get; set; }
		public object EditValue { get; set; }
	}
	public abstract class Command {
		public abstract string MenuCaption { get; }
		public abstract string Description { get; }
		public virtual ICommandUIState CreateDefaultCommandUIState() {
			return new DefaultCommandUIState();
		}
		public abstract void UpdateUIState(ICommandUIState state);
		public abstract void ForceExecute(ICommandUIState state);
		public virtual bool CanExecute() {
			ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			return state.Enabled && state.Visible;
		}
		public virtual void Execute() {
			ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if(state.Enabled && state.Visible)
				ForceExecute(state);
		}
	}
	public interface ICommandAwareControl<TCommandId> where TCommandId : struct {
		CommandBasedKeyboardHandler<TCommandId> KeyboardHandler { get; }
		event EventHandler BeforeDispose;
		event EventHandler UpdateUI;
		void CommitImeContent();
		Command CreateCommand(TCommandId id);
		void Focus();
		bool HandleException(Exception e);
	}
}
namespace DevExpress.Utils.KeyboardHandler {
	public class CommandBasedKeyboardHandler<TCommandId> where TCommandId : struct {
	}
}
