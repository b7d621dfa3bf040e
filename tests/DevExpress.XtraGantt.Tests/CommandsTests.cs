/*
 * Checks the gantt's command layer in two ways: through ribbon check items generated for the View
 * page, and through commands created directly from the control. Each test builds a small two-task
 * gantt inside a form that the using block disposes. It then compares a command's UI state, or an
 * item's Checked flag, with the matching option on OptionsSplitter or OptionsView, both before and
 * after executing or clicking. Both directions are asserted: running a command changes the option,
 * and setting the option directly is reflected back in the ribbon items.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Commands;
using DevExpress.XtraGantt.Localization;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.XtraGantt.Ribbon.Internal;
using Xunit;

namespace DevExpress.XtraGantt.Tests {
	public class CommandsTests {
		/// <summary>
		/// The second task has ParentID 1, so the tree has one parent with one child. The gantt is
		/// added to the form's Controls, so it is disposed together with the form.
		/// </summary>
		static GanttControl CreateGantt(Form form) {
			var gantt = new GanttControl { Dock = DockStyle.Fill };
			gantt.ChartMappings.TextFieldName = "Name";
			gantt.DataSource = new BindingList<TaskItem> {
				new TaskItem { ID = 1, Name = "Plan", StartDate = new DateTime(2020, 6, 1), FinishDate = new DateTime(2020, 6, 5) },
				new TaskItem { ID = 2, ParentID = 1, Name = "Build", StartDate = new DateTime(2020, 6, 8), FinishDate = new DateTime(2020, 6, 12) }
			};
			form.Controls.Add(gantt);
			return gantt;
		}
		/// <summary>
		/// Builds a fresh default state and lets the command fill it from the control's current
		/// options. The result is a reading taken at call time, so it is called again after every
		/// change.
		/// </summary>
		static ICommandUIState State(Command command) {
			ICommandUIState state = command.CreateDefaultCommandUIState();
			command.UpdateUIState(state);
			return state;
		}
		[Fact]
		public void RibbonItemsRunTheirCommandsAndFollowTheControl() {
			using(var form = new Form()) {
				var gantt = CreateGantt(form);
				var ribbon = GanttUtils.CreateRibbon();
				form.Controls.Add(ribbon);
				GanttUtils.SetupRibbon(ribbon);
				// This second ribbon is never added to a form, and the assertion shows that
				// SetupRibbon leaves its StatusBar null in that case.
				var loose = GanttUtils.CreateRibbon();
				GanttUtils.SetupRibbon(loose);
				Assert.Null(loose.StatusBar);
				form.Show();
				// FindRibbon is asserted only after the form is shown with both the gantt and the
				// ribbon in it.
				Assert.Same(ribbon, GanttUtils.FindRibbon(gantt));
				// The generator adds the bars to the found ribbon. The asserts that follow expect
				// one page category, the View page, exactly one split-view group, and exactly one
				// item of each check-item type.
				new GanttRunTimeBarsGenerator(gantt, null).AddNewBars();
				var page = GanttUtils.FindPage(ribbon, typeof(GanttViewRibbonPage));
				Assert.Equal(GanttLocalizer.GetString(GanttStringId.ChartToolsRibbonPageCategoryCaption), ribbon.PageCategories.Single().Text);
				Assert.Equal(GanttLocalizer.GetString(GanttStringId.ViewRibbonPageCaption), page.Text);
				Assert.IsType<GanttSplitViewRibbonPageGroup>(page.Groups.Single());
				var chart = ribbon.Items.OfType<GanttPanelVisibilityChartBarCheckItem>().Single();
				var byDefault = ribbon.Items.OfType<GanttPanelVisibilityDefaultBarCheckItem>().Single();
				var resize = ribbon.Items.OfType<GanttAllowResizeBarCheckItem>().Single();
				Assert.Equal(GanttLocalizer.GetString(GanttStringId.ChartPanelVisibilityCaption), chart.Caption);
				// The current AllowResize value is read instead of assuming a default, so the
				// toggle assertions hold whichever way it starts.
				bool allowResize = gantt.OptionsSplitter.AllowResize;
				Assert.True(byDefault.Checked);
				Assert.False(chart.Checked);
				Assert.Equal(allowResize, resize.Checked);
				chart.PerformClick();
				resize.PerformClick();
				// Pending window messages are processed before the option values and Checked flags
				// are read.
				Application.DoEvents();
				Assert.Equal(GanttPanelVisibility.Chart, gantt.OptionsSplitter.PanelVisibility);
				Assert.Equal(!allowResize, gantt.OptionsSplitter.AllowResize);
				Assert.True(chart.Checked);
				Assert.False(byDefault.Checked);
				Assert.Equal(!allowResize, resize.Checked);
				// The option is set on the control directly, not through the ribbon, to show that
				// the check items follow the control in this direction too.
				gantt.OptionsSplitter.PanelVisibility = GanttPanelVisibility.Default;
				Application.DoEvents();
				Assert.False(chart.Checked);
				Assert.True(byDefault.Checked);
			}
		}
		[Fact]
		public void CommandsChangeTheControlAndReportTheirState() {
			using(var form = new Form()) {
				var gantt = CreateGantt(form);
				// CreateCommand is reached through the ICommandAwareControl interface that
				// GanttControl implements.
				ICommandAwareControl<GanttCommandId> control = gantt;
				var lines = control.CreateCommand(GanttCommandId.ShowHorzLines);
				bool showLines = gantt.OptionsView.ShowHorzLines;
				Assert.Equal(GanttLocalizer.GetString(GanttStringId.ShowHorzLinesCaption), lines.MenuCaption);
				Assert.Equal(showLines, State(lines).Checked);
				lines.Execute();
				Assert.Equal(!showLines, gantt.OptionsView.ShowHorzLines);
				Assert.Equal(!showLines, State(lines).Checked);
				var resize = control.CreateCommand(GanttCommandId.ChangeAllowResize);
				bool allowResize = gantt.OptionsSplitter.AllowResize;
				resize.Execute();
				Assert.Equal(!allowResize, gantt.OptionsSplitter.AllowResize);
				Assert.Equal(!allowResize, State(resize).Checked);
				// The panel-visibility commands are exclusive: after Tree executes, its state is
				// checked and SetDefaultPanelVisibility's state is not.
				var tree = control.CreateCommand(GanttCommandId.SetTreePanelVisibility);
				Assert.Equal(GanttLocalizer.GetString(GanttStringId.TreePanelVisibilityDescription), tree.Description);
				tree.Execute();
				Assert.Equal(GanttPanelVisibility.Tree, gantt.OptionsSplitter.PanelVisibility);
				Assert.True(State(tree).Checked);
				Assert.False(State(control.CreateCommand(GanttCommandId.SetDefaultPanelVisibility)).Checked);
				var none = control.CreateCommand(GanttCommandId.SetNoneFixedPanel);
				none.Execute();
				Assert.Equal(GanttFixedPanel.None, gantt.OptionsSplitter.FixedPanel);
				Assert.True(State(none).Checked);
				var choose = control.CreateCommand(GanttCommandId.ChooseFixedPanel);
				Assert.True(State(choose).Enabled);
				// The Empty command reports itself disabled, and executing it changes nothing:
				// PanelVisibility is still the Tree value set earlier.
				var empty = control.CreateCommand(GanttCommandId.Empty);
				Assert.False(State(empty).Enabled);
				empty.Execute();
				Assert.Equal(GanttPanelVisibility.Tree, gantt.OptionsSplitter.PanelVisibility);
			}
		}
	}
}
