/*
 * Caches each node's visible row index in an array indexed by node Id, with -1 for nodes not on a
 * visible row. The cache is filled on demand by walking the visible nodes in display order, and it
 * serves GetVisibleIndexByNodeCore and dependency visibility. Whenever the base clears its
 * visible-index cache, every slot is reset to -1 and dependencies are marked stale.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Printing;
using Base = DevExpress.XtraGantt.Base.Scheduling;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.About;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGantt.Options;
using DevExpress.XtraGantt.ViewInfo;
using DevExpress.XtraGantt.Handler;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Editors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Policies;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Extensions;
using DevExpress.XtraTreeList.Accessibility;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.Utils.Behaviors;
using DevExpress.Data.Selection;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGantt.Scheduling;
using DevExpress.Utils.DPI;
using DevExpress.XtraEditors;
using DevExpress.Utils.DirectXPaint;
using DevExpress.LookAndFeel.Helpers;
using DevExpress.Utils.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGantt.GanttCursors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGantt.Printing;
using DevExpress.Printing;
using DevExpress.XtraTreeList.Internal.Operations;
using DevExpress.XtraTreeList.Filtering;
using DevExpress.Utils.Gesture;
using DevExpress.XtraTreeList.Menu;
using DevExpress.Utils.Commands;
using DevExpress.XtraGantt.Ribbon;
using DevExpress.Utils.KeyboardHandler;
using DevExpress.Utils.Extensions;
using DevExpress.Data.Helpers;
using DevExpress.XtraGantt.Internal;
using System.Linq;
using DevExpress.XtraGantt.ToolboxIcons;
using DevExpress.XtraPrinting;
using DevExpress.Data.Printing;
using DevExpress.Utils.Design.DataAccess;
using DevExpress.XtraGantt.Internal.ViewInfo;
using DevExpress.Data.Access;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Utils;
using DevExpress.XtraTreeList.Data.Helpers;
using DevExpress.Utils.Design;
using DevExpress.Data.Helpers.Observables;
using DevExpress.XtraGantt.Scrolling;

namespace DevExpress.XtraGantt {
	using DevExpress.XtraGantt.ViewInfo;
	using DevExpress.XtraGantt.Chart.Item.Dependency;
	using DevExpress.XtraGantt.Scheduling;

	public partial class GanttControl {
		/// <summary>
		/// A pooled array; it may be longer than the node count, and unused slots hold -1.
		/// </summary>
		int[] visibleIndicesCache = new int[0];
		bool visibleIndicesIsReady;
		/// <summary>
		/// No readiness check: callers must make sure CalcVisibleIndices has built the cache first.
		/// </summary>
		internal int GetFastVisibleIndex(int nodeId) {
			return visibleIndicesCache[nodeId];
		}
		/// <summary>
		/// Skips when already built, before tasks load, or with no nodes. The iterator visits
		/// visible nodes in display order, so the first gets 0, the next 1, and so on; nodes it
		/// never visits keep -1 from the last reset.
		/// </summary>
		void CalcVisibleIndices() {
			if(visibleIndicesIsReady || !TasksAreLoaded || Nodes.Count == 0)
				return;
			EnsureVisibleIndicesCache(Data.DataList.Count);
			visibleIndicesIsReady = true;
			DefaultNodesIterator iterator = FilteringService.Iterator;
			iterator.Prepare(Nodes, iterator.CanVisitFullyVisibleChildren, null);
			int visIndex = 0;
			while(iterator.MoveNextVisible())
				visibleIndicesCache[iterator.Current.Id] = visIndex++;
			iterator.Clear();
		}
		/// <summary>
		/// Only grows: a too-short array goes back to the pool and is replaced by one filled with
		/// -1, so unvisited nodes read as hidden.
		/// </summary>
		void EnsureVisibleIndicesCache(int count) {
			if(visibleIndicesCache == null || visibleIndicesCache.Length < count) {
				if(visibleIndicesCache != null)
					LohPooled.ArrayPool.Put<int>(visibleIndicesCache);
				visibleIndicesCache = LohPooled.ArrayPool.Get<int>(count);
				for(int i = 0; i < visibleIndicesCache.Length; i++)
					visibleIndicesCache[i] = -1;
			}
		}
		/// <summary>
		/// Uses the cache once it is built, otherwise the base calculation.
		/// </summary>
		protected override int GetVisibleIndexByNodeCore(TreeListNode node) {
			if(visibleIndicesIsReady)
				return visibleIndicesCache[node.Id];
			return base.GetVisibleIndexByNodeCore(node);
		}
		/// <summary>
		/// Resets every slot instead of reallocating. Clearing both flags makes the next dependency
		/// pass rebuild visible indices and dependency visibility.
		/// </summary>
		protected override void ClearVisibleIndicesCache() {
			base.ClearVisibleIndicesCache();
			for(int i = 0; i < visibleIndicesCache.Length; i++)
				visibleIndicesCache[i] = -1;
			visibleIndicesIsReady = false;
			DependenciesAreReady = false;
		}
	}
}
