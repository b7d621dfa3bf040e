// Stand-in for DevExpress.XtraBars.Commands, the bars generated from control commands (the maker's suite, which cannot be had here).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils.Commands;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars.Commands {
	public class BarCreationContextBase {
	}
	public abstract class CommandBasedBarItemBuilder {
		public abstract void PopulateItems(List<BarItem> items, BarCreationContextBase creationContext);
	}
	public class ControlCommandBarCreator {
		public virtual List<BarItem> CreateBarItems(CommandBasedBarItemBuilder builder) {
			List<BarItem> items = new List<BarItem>();
			builder.PopulateItems(items, new BarCreationContextBase());
			return items;
		}
	}
	interface IControlCommandBarItem<TControl> {
		TControl Control { set; }
	}
	public abstract class ControlCommandBarCheckItem<TControl, TCommandId> : BarCheckItem, IControlCommandBarItem<TControl> where TControl : class, ICommandAwareControl<TCommandId> where TCommandId : struct {
		protected ControlCommandBarCheckItem() {
			CommandSource = () => Control?.CreateCommand(CommandId);
		}
		public TControl Control { get; set; }
		protected abstract TCommandId CommandId { get; }
	}
	public abstract class ControlCommandBarSubItem<TControl, TCommandId> : BarSubItem, IControlCommandBarItem<TControl> where TControl : class, ICommandAwareControl<TCommandId> where TCommandId : struct {
		protected ControlCommandBarSubItem() {
			CommandSource = () => Control?.CreateCommand(CommandId);
		}
		public TControl Control { get; set; }
		protected abstract TCommandId CommandId { get; }
	}
	public abstract class ControlCommandBasedRibbonPageGroup<TControl, TCommandId> : RibbonPageGroup {
		protected ControlCommandBasedRibbonPageGroup() {
			Text = DefaultText;
		}
		public abstract string DefaultText { get; }
	}
	public abstract class ControlCommandBasedRibbonPageCategory<TControl, TCommandId> : RibbonPageCategory {
		protected ControlCommandBasedRibbonPageCategory() {
			Text = DefaultText;
		}
		public abstract string DefaultText { get; }
	}
	public abstract class ControlCommandBarControllerBase<TControl, TCommandId> : Component where TControl : class, ICommandAwareControl<TCommandId> where TCommandId : struct {
		TControl control;
		public List<BarItem> BarItems { get; } = new List<BarItem>();
		public TControl Control {
			get { return control; }
			set {
				if(control != null)
					control.UpdateUI -= OnUpdateUI;
				control = value;
				if(control != null)
					control.UpdateUI += OnUpdateUI;
				BarItems.ForEach(Bind);
			}
		}
		public void AddBarItem(BarItem item) {
			BarItems.Add(item);
			Bind(item);
		}
		void Bind(BarItem item) {
			if(item is IControlCommandBarItem<TControl> commandItem)
				commandItem.Control = control;
			item.UpdateState();
		}
		void OnUpdateUI(object sender, System.EventArgs e) {
			BarItems.ForEach(item => item.UpdateState());
		}
	}
	public abstract class BarGenerationManagerBase<TControl, TCommandId> where TControl : class, ICommandAwareControl<TCommandId> where TCommandId : struct {
		protected BarGenerationManagerBase(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<TControl, TCommandId> barController) {
			Creator = creator;
			Container = container;
			BarController = barController;
		}
		protected ControlCommandBarCreator Creator { get; }
		protected Component Container { get; }
		protected ControlCommandBarControllerBase<TControl, TCommandId> BarController { get; }
		protected abstract List<BarItem> ContainerItems { get; }
		public abstract void AddNewBars();
		protected List<BarItem> CreateItems(CommandBasedBarItemBuilder builder) {
			List<BarItem> items = Creator.CreateBarItems(builder), all = new List<BarItem>();
			items.ForEach(item => item.Collect(all));
			foreach(BarItem item in all) {
				BarController.AddBarItem(item);
				ContainerItems.Add(item);
			}
			return items;
		}
	}
	public abstract class RibbonGenerationManager<TControl, TCommandId> : BarGenerationManagerBase<TControl, TCommandId> where TControl : class, ICommandAwareControl<TCommandId> where TCommandId : struct {
		protected RibbonGenerationManager(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<TControl, TCommandId> barController) : base(creator, container, barController) {
		}
		public RibbonControl Ribbon { get { return (RibbonControl)Container; } }
		protected override List<BarItem> ContainerItems { get { return Ribbon.Items; } }
		protected void AddPageGroup<TCategory, TPage, TGroup>(CommandBasedBarItemBuilder builder) where TCategory : RibbonPageCategory, new() where TPage : RibbonPage, new() where TGroup : RibbonPageGroup, new() {
			RibbonPageGroupCollection groups = GetOrAdd<TPage, RibbonPage>(GetOrAdd<TCategory, RibbonPageCategory>(Ribbon.PageCategories).Pages).Groups;
			if(groups.OfType<TGroup>().Any())
				return;
			TGroup group = new TGroup();
			group.ItemLinks.AddRange(CreateItems(builder));
			groups.Add(group);
			Ribbon.LayoutPages();
		}
		static T GetOrAdd<T, TBase>(List<TBase> list) where T : TBase, new() {
			T result = list.OfType<T>().FirstOrDefault();
			if(result == null)
				list.Add(result = new T());
			return result;
		}
	}
	public abstract class BarGenerationManager<TControl, TCommandId> : BarGenerationManagerBase<TControl, TCommandId> where TControl : class, ICommandAwareControl<TCommandId> where TCommandId : struct {
		protected BarGenerationManager(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<TControl, TCommandId> barController) : base(creator, container, barController) {
		}
		public BarManager Manager { get { return (BarManager)Container; } }
		protected override List<BarItem> ContainerItems { get { return Manager.Items; } }
		protected void AddBar(string text, CommandBasedBarItemBuilder builder) {
			if(Manager.Bars.Any(bar => bar.Text == text))
				return;
			Bar newBar = new Bar { Text = text };
			newBar.ItemLinks.AddRange(CreateItems(builder));
			Manager.AddBar(newBar);
		}
	}
	public abstract class BarGenerationManagerFactory<TControl, TCommandId> where TControl : class, ICommandAwareControl<TCommandId> where TCommandId : struct {
		public BarGenerationManagerBase<TControl, TCommandId> CreateGenerationManager(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<TControl, TCommandId> barController) {
			if(container is RibbonControl)
				return CreateRibbonGenerationManagerInstance(creator, container, barController);
			return CreateBarGenerationManagerInstance(creator, container, barController);
		}
		protected abstract RibbonGenerationManager<TControl, TCommandId> CreateRibbonGenerationManagerInstance(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<TControl, TCommandId> barController);
		protected abstract BarGenerationManager<TControl, TCommandId> CreateBarGenerationManagerInstance(ControlCommandBarCreator creator, Component container, ControlCommandBarControllerBase<TControl, TCommandId> barController);
	}
	public abstract class RunTimeBarsGenerator<TControl, TCommandId> where TControl : class, ICommandAwareControl<TCommandId> where TCommandId : struct {
		readonly TControl control;
		protected RunTimeBarsGenerator(TControl control) {
			this.control = control;
		}
		public abstract Component GetBarContainer();
		protected abstract ControlCommandBarControllerBase<TControl, TCommandId> CreateBarController();
		protected abstract BarGenerationManagerFactory<TControl, TCommandId> CreateBarGenerationManagerFactory();
		protected Component ChooseBarContainer(List<Component> containers) {
			return containers.FirstOrDefault();
		}
		public void AddNewBars() {
			Component container = GetBarContainer();
			if(container == null)
				return;
			ControlCommandBarControllerBase<TControl, TCommandId> controller = CreateBarController();
			controller.Control = control;
			CreateBarGenerationManagerFactory().CreateGenerationManager(new ControlCommandBarCreator(), container, controller).AddNewBars();
		}
	}
}
namespace DevExpress.XtraBars.Commands.Ribbon {
	public abstract class ControlCommandBasedRibbonPage : RibbonPage {
		protected ControlCommandBasedRibbonPage() {
			Text = DefaultText;
		}
		public abstract string DefaultText { get; }
	}
}
namespace DevExpress.XtraBars.Commands.Design {
	class DesignNamespacePlaceholder {
	}
}
namespace DevExpress.XtraBars.Commands.Internal {
	class InternalNamespacePlaceholder {
	}
}
