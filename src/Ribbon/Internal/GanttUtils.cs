/*
 * Static helpers for finding, creating and setting up a ribbon for a Gantt control. They search a
 * form's children for controls, search a ribbon's pages by type, and follow the active-control
 * chain to the focused control. A new ribbon gets its style, docking and a status bar; the status
 * bar goes into the ribbon's parent, a supplied container, or the designer's root form.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using System.Windows.Forms;

namespace DevExpress.XtraGantt.Ribbon.Internal {
    public class GanttUtils {
        public static RibbonControl FindRibbon(GanttControl gantt) {
            // Only the form's direct children are searched, so a ribbon inside a panel is not
            // found. A control that has no form gives null.
            var form = gantt.FindForm();
            if (form != null)
                return FindControl(form, typeof(RibbonControl)) as RibbonControl;
            return null;
        }

        public static Control FindControl(Control control, Type t) {
            if (control != null)
                for (int i = 0; i < control.Controls.Count; i++) {
                    Control ctrl = control.Controls[i];
                    // IsAssignableFrom lets subclasses of t match, and the first match in Controls
                    // order is returned. A null control returns null.
                    if (t.IsAssignableFrom(ctrl.GetType())) return ctrl;
                }
            return null;
        }
        /// <summary>
        /// Follows ActiveControl down through nested container controls to the innermost one. A
        /// control that is not a container is returned as it is. If a container in the chain has no
        /// active control, the result is null.
        /// </summary>
        public static Control FindFocusedControl(Control control) {
            IContainerControl container = control as IContainerControl;
            while (container != null) {
                control = container.ActiveControl;
                container = control as IContainerControl;
            }
            return control;
        }
        public static DevExpress.XtraBars.Ribbon.RibbonControl CreateRibbon() {
            return new DevExpress.XtraBars.Ribbon.RibbonControl();
        }

        public static void SetupRibbon(DevExpress.XtraBars.Ribbon.RibbonControl ribbon, Control ganttParentContainer = null) {
            // EndInit sits in finally so BeginInit and EndInit stay paired even if one of the
            // settings throws.
            ribbon.BeginInit();
            try {
                ribbon.RibbonStyle = RibbonControlStyle.Office2013;
                ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Above;
                ribbon.Dock = System.Windows.Forms.DockStyle.Top;
                // An existing status bar is kept as it is. A new one is created only when none
                // exists, and StatusBar stays null if no place can be found for it.
                if (ribbon.StatusBar == null)
                    ribbon.StatusBar = CreateStatusBar(ribbon, ganttParentContainer);
            } finally {
                ribbon.EndInit();
            }
        }

        static RibbonStatusBar CreateStatusBar(RibbonControl ribbon, Control ganttParentContainer) {
            RibbonStatusBar statusBar = new RibbonStatusBar(ribbon);

            // The ribbon's own parent is preferred. ganttParentContainer is used only while the
            // ribbon has no parent.
            Control container = ribbon.Parent ?? ganttParentContainer;
            // Once the status bar is placed, it is also registered with the designer container if
            // the ribbon is sited. A status bar that found no place is disposed, and null is
            // returned.
            if (AddToControlsContainer(container, statusBar, ribbon.Site))
                AddToDesignHostContainer(ribbon, statusBar);
            else {
                statusBar.Dispose();
                statusBar = null;
            }
            return statusBar;          
        }

        public static Control GetGanttParentForRibbon(GanttControl gantt) {
            // When the gantt is docked inside a dock panel, the dock manager's form is returned
            // instead of the panel's container. If any link in that chain is missing, the result
            // falls back to gantt.Parent.
            ControlContainer container = gantt.Parent as ControlContainer;
            DockPanel panel = null;
            if (container != null) {
                panel = container.Panel;
            }
            if (panel == null || 
                panel.DockManager == null || 
                panel.DockManager.Form == null) {
                return gantt.Parent;
            }
            return panel.DockManager.Form;
        }

        static bool AddToControlsContainer(Control controlContainer, RibbonStatusBar statusBar, ISite ribbonSite) {
            if (controlContainer != null) {
                controlContainer.Controls.Add(statusBar);
                return true;
            }
            // With no container, the designer host's root form is the fallback. This path only
            // applies when the ribbon is sited with a designer host.
            IDesignerHost host = ribbonSite?.GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (host != null) {
                System.Windows.Forms.Form form = host.RootComponent as System.Windows.Forms.Form;
                if (form != null) {
                    form.Controls.Add(statusBar);
                    return true;
                }
            }
            return false;
        }
        static void AddToDesignHostContainer(RibbonControl ribbon, Component component) {
            IContainer container = GetContainer(ribbon);
            if (container != null)
                container.Add(component);
        }
        static void RemoveFromContainer(RibbonControl ribbon, Component component) {
            IContainer container = GetContainer(ribbon);
            if (container != null)
                container.Remove(component);
        }
        static IContainer GetContainer(RibbonControl ribbon) {
            ISite site = ribbon.Site;
            if (site != null)
                return site.Container;
            return null;
        }
        public static RibbonPage FindPage(RibbonControl ribbonControl, Type pageType) {
            // Top-level pages are searched before the pages inside categories. The first page
            // whose exact type equals pageType wins, so, unlike in FindControl, subclasses do not
            // match.
            RibbonPage page = FindPageInternal(ribbonControl.Pages, pageType);
            if (page != null) return page;
            foreach (RibbonPageCategory category in ribbonControl.PageCategories) {
                page = FindPageInternal(category.Pages, pageType);
                if (page != null) return page;
            }
            return null;
        }
        static RibbonPage FindPageInternal(RibbonPageCollection ribbonPages, Type pageType) {
            foreach (RibbonPage page in ribbonPages)
                if (page.GetType() == pageType)
                    return page;
            return null;
        }
    }
}
