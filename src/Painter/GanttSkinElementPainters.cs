/*
 * Builds skin-based default appearances for the Gantt chart parts by appending entries to the
 * tree-list defaults. Most colors come from a lookup chain. The Gantt skin is tried first, then
 * the grid skin element with the same role in the current skin, then that element in the common
 * skin, and finally a system color. The non-work-time color may be a blend of a holiday color and
 * the chart background, weighted by a percentage opacity. The dependency line color takes its
 * alpha and RGB from the embedded look and feel, which must be a GanttControlEmbeddedLookAndFeel
 * or the cast throws.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraGantt.Internal.ViewInfo;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.ViewInfo;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraGantt.Painter
{
    public class GanttSkinElementPainters : SkinElementPainters
    {
        public GanttSkinElementPainters(PaintLink paintLink) : base(paintLink) { }
        protected override List<AppearanceDefaultInfo> GetAppearanceDefaultCore()
        {
            // The base defaults are kept and the Gantt entries are added after them.
            var res = base.GetAppearanceDefaultCore();
            res.Add(new AppearanceDefaultInfo(GanttControlAppearanceName.ChartWorkTime, new AppearanceDefault(SystemColors.ControlText, GetGanttBackColor(GanttControlSkins.OptChartBackgroundColor, GridSkins.SkinGridEmptyArea))));
            res.Add(new AppearanceDefaultInfo(GanttControlAppearanceName.ChartNonWorkTime, new AppearanceDefault(SystemColors.ControlText, GetGanttHolidayBackColor())));
            res.Add(new AppearanceDefaultInfo(GanttControlAppearanceName.ChartTimescaleRuler, UpdateGanttAppearanceEx(GanttControlSkins.SkinTimescaleHeader, GridSkins.SkinHeader, new AppearanceDefault(SystemColors.ControlText, SystemColors.Control))));
            res.Add(new AppearanceDefaultInfo(GanttControlAppearanceName.ChartHorzLine, new AppearanceDefault(SystemColors.ControlDark, GetGanttBackColor(GanttControlSkins.OptChartVerticalLineColor, GridSkins.SkinGridLine))));
            res.Add(new AppearanceDefaultInfo(GanttControlAppearanceName.ChartVertLine, new AppearanceDefault(SystemColors.ControlDark, GetGanttBackColor(GanttControlSkins.OptChartVerticalLineColor, GridSkins.SkinGridLine))));
            // The splitter gets empty fore and back colors and carries only the border color as
            // its third color.
            res.Add(new AppearanceDefaultInfo(GanttControlAppearanceName.Splitter, new AppearanceDefault(Color.Empty, Color.Empty, GetBorderColor())));
            res.Add(new AppearanceDefaultInfo(GanttControlAppearanceName.Dependency, new AppearanceDefault(Color.Empty, GetDependencyLineColor())));            
            return res;
        }
        protected GanttControlEmbeddedLookAndFeel GanttControlEmbeddedLookAndFeel
        {
            get { return (GanttControlEmbeddedLookAndFeel)LookAndFeel; }
        }
        public Color GetDependencyLineColor()
        {
            // Color.FromArgb(int, Color) throws ArgumentException if the opacity falls outside 0
            // to 255, so GetDependencyOpacity must return a value in that range.
            return Color.FromArgb(GanttControlEmbeddedLookAndFeel.GetDependencyOpacity(), GanttControlEmbeddedLookAndFeel.GetDependencyLineColor());
        }
        protected virtual Color GetBorderColor()
        {
            SkinElement element = Skin[GridSkins.SkinBorder];
            // The border of the grid's SkinBorder element is the fallback when the common skin
            // defines no side-panel border color; an absent SkinBorder element would make element
            // null here.
            return CommonSkins.GetSkin(LookAndFeel).Properties.GetColor(CommonSkins.SkinSidePanelBorderColor, element.Border.All);
        }
        protected Color GetGanttHolidayBackColor()
        {
            SkinElement skin;
            if(GanttSkin != null)
            {
                Color holidayColor = GanttSkin.Colors.GetColor(GanttControlSkins.OptChartHolidayBackgroundColor, Color.Empty);
                if(holidayColor != Color.Empty)
                {
                    var holidayOpacity = GanttSkin.Properties.GetInteger(GanttControlSkins.OptChartHolidayBackgroundOpacity, -1);
                    var backgroundColor = GanttSkin.Colors.GetColor(GanttControlSkins.OptChartBackgroundColor, Color.Empty);
                    // A missing opacity property reads as -1, so blending happens only when both
                    // an opacity and a chart background color are defined.
                    if(holidayOpacity >= 0 && backgroundColor != Color.Empty)
                    {
                        // The opacity is a percentage. Example: holiday R 200, background R 100,
                        // opacity 30 gives 200*0.3 + 100*0.7 = 130. Above 100 the blend
                        // extrapolates, so holiday 250 and background 0 at opacity 150 gives 375,
                        // which is clamped to 255.
                        double opac = holidayOpacity * 0.01;
                        int r = Math.Min(255, Math.Max(0, (int)(holidayColor.R * opac + backgroundColor.R * (1 - opac))));
                        int g = Math.Min(255, Math.Max(0, (int)(holidayColor.G * opac + backgroundColor.G * (1 - opac))));
                        int b = Math.Min(255, Math.Max(0, (int)(holidayColor.B * opac + backgroundColor.B * (1 - opac))));
                        // The three-argument FromArgb yields a fully opaque color whatever the
                        // source alphas were.
                        return Color.FromArgb(r, g, b);
                    }
                    // Without a usable opacity or background, the holiday color is used as is.
                    return holidayColor;
                }
                // Without a holiday color, non-work time falls back to the chart background, so it
                // matches work time.
                holidayColor = GanttSkin.Colors.GetColor(GanttControlSkins.OptChartBackgroundColor, Color.Empty);
                if(holidayColor != Color.Empty)
                {
                    return holidayColor;
                }
            }
            // The current skin is searched first, then the common skin. SystemColors.Control is
            // the last resort.
            skin = Skin[GridSkins.SkinGridEmptyArea] ?? CommonSkins.GetSkin(LookAndFeel)[GridSkins.SkinGridEmptyArea];
            if(skin == null)
            {
                return SystemColors.Control;
            }
            return skin.Color.GetBackColor();
        }
        protected Color GetGanttBackColor(string ganttName, string gridName)
        {
            SkinElement skin;
            if(GanttSkin != null)
            {
                Color ganttColor = GanttSkin.Colors.GetColor(ganttName, Color.Empty);
                if(ganttColor != Color.Empty)
                {
                    return ganttColor;
                }
            }
            // Same chain as the holiday fallback, but with the caller's grid element name.
            skin = Skin[gridName] ?? CommonSkins.GetSkin(LookAndFeel)[gridName];
            if(skin == null)
            {
                return SystemColors.Control;
            }
            return skin.Color.GetBackColor();
        }
        protected AppearanceDefault UpdateGanttAppearanceEx(string ganttName, string gridName, AppearanceDefault info)
        {
            // System colors are applied before the skin element. UpdateGanttAppearance alone skips
            // that step.
            info = UpdateSystemColors(info);
            return UpdateGanttAppearance(ganttName, gridName, info);
        }
        protected AppearanceDefault UpdateGanttAppearance(string ganttName, string gridName, AppearanceDefault info)
        {
            // The Gantt skin element wins over the grid element. The null-conditional covers a
            // look and feel without a Gantt skin.
            SkinElement skin = GanttSkin?[ganttName];
            if(skin == null)
            {
                skin = Skin[gridName] ?? CommonSkins.GetSkin(LookAndFeel)[gridName];
            }
            if(skin == null)
            {
                // With no element in any skin, the defaults passed in are returned unchanged.
                return info;
            }
            return UpdateAppearanceCore(info, skin);
        }
        protected Skin GanttSkin
        {
            get
            {
                // Looked up again on every access rather than cached, so it follows the current
                // LookAndFeel.
                return GanttControlSkins.GetSkin(LookAndFeel);
            }
        }
    }
}
