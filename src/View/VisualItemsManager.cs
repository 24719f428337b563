/*
 * Connects a Windows Forms main window to a Scene through command objects. At construction it
 * indexes every named control and tool strip item, registers command instances under the names of
 * the controls that drive them, and wires control events so that each event binds parameters and
 * executes a command. Scene events flow back the other way. A view change copies view state into
 * the controls, filters the draw-mode list to the modes whose command can run, and writes click
 * readouts into status labels and FullArray slots; it then enables or disables every registered
 * control from its command's CanExecute. A construction change refills the statistics labels and
 * the title, and an undo-stack change only refreshes enablement. Apart from the form-closed
 * handler, each method rethrows any failure wrapped in BaseEcxeption.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Temper.Commands;
using Temper.Controller;
using Temper.ValneTix;
using System.Drawing;

namespace Temper.View
{
    /// <summary>
    /// Keeps no scene data of its own: it holds the Scene and the form for its lifetime, plus name
    /// indexes of controls and commands.
    /// </summary>
    public class VisualItemsManager
    {
        Scene m_scene;
        Form m_form;
        /// <summary>
        /// Maps a control name to the command that control drives. One command may sit under
        /// several names (the four isotherm radios share one), so handlers fetch it under any of
        /// them, and SetEnables walks every entry.
        /// </summary>
        SortedList<string, ICommandChecker> m_MonitoringStatusListIndex;
        /// <summary>
        /// Filled once by GetAllControlsWithName with Control or ToolStripItem objects. Every later
        /// lookup by name throws KeyNotFoundException if the form has no object of that name.
        /// </summary>
        SortedList<string, object> m_allControlsWithName;

        ToolStripComboBox m_tsZoom;
        ToolStripComboBox m_tsMode;
        CheckBox m_cbShowLegenda;
        CheckBox m_cbSoftIsoterm;
        TrackBar tbWAlpha;
        TrackBar tbWWidth;

        ToolStripStatusLabel tsCoord;
        ToolStripStatusLabel tsTemerature;
        ToolStripStatusLabel tsDistance;

        /// <summary>
        /// Keyed by each radio's Tag text, which must equal an enum member name: SetValues looks
        /// radios up by the enum's ToString, and the change handlers parse the Tag back with
        /// Enum.Parse.
        /// </summary>
        SortedList<string, RadioButton> IzotermRadios;
        SortedList<string, RadioButton> WireRadios;

        /// <summary>
        /// Maps the first five tsMode item texts to draw types. It keeps all five even after
        /// ViewChanged trims the combo, so it serves as the full list to filter from.
        /// </summary>
        Dictionary<string, SceneView.eSceneDrawType> SceneDrawTypeDescr;

        /// <summary>
        /// True while ViewChanged rebuilds tsMode, so selection events raised during the rebuild
        /// don't execute a draw-type command.
        /// </summary>
        bool m_isViewChanging;
        /// <summary>
        /// Set by the FormClosed handler; once it is true, ViewChanged and SetEnables return at
        /// once.
        /// </summary>
        bool m_formclosed = false;

        public Scene Scene { get { return m_scene; } }
        public Form Form { get { return m_form; } }

        /// <summary>
        /// Order matters here: the control index is built first because every binding and cast
        /// below looks names up in it, and the scene events are subscribed only after the start
        /// command has run. A missing name, a wrong control type, or a radio without a Tag makes
        /// construction throw.
        /// </summary>
        public VisualItemsManager(Scene scene, MainForm form)
        {
            try
            {
                m_MonitoringStatusListIndex = new SortedList<string, ICommandChecker>();
                m_allControlsWithName = new SortedList<string, object>();

                m_scene = scene;
                m_form = form;
                this.GetAllControlsWithName(m_form, m_allControlsWithName);

                ConcreteCommandZoom zoomOut = new ConcreteCommandZoom();
                zoomOut.BindParams(m_scene, false, null);
                this.BindCommandWithControls(zoomOut, new string[] { "tsZoomOut" });

                ConcreteCommandZoom zoomIn = new ConcreteCommandZoom();
                zoomIn.BindParams(m_scene, true, null);
                this.BindCommandWithControls(zoomIn, new string[] { "tsZoomIn" });

                // Registered without parameters. ViewChanged binds it to a zoom index before
                // SetEnables reads it, and the tsZoom handler rebinds it for each selection.
                ConcreteCommandZoom zoom = new ConcreteCommandZoom();
                this.BindCommandWithControls(zoom, new string[] { "tsZoom" });

                ConcreteCommandUndo undo = new ConcreteCommandUndo();
                undo.BindParams(m_scene.MainCS);
                // One undo command drives both the menu item and the toolbar button, so both names
                // get the same Click handler and the same enablement.
                this.BindCommandWithControls(undo, new string[] { "tsmiEditUndo", "tsUndo" });

                ConcreteCommandRedo redo = new ConcreteCommandRedo();
                redo.BindParams(m_scene.MainCS);
                this.BindCommandWithControls(redo, new string[] { "tsmiEditRedo", "tsRedo" });

                ConcreteCommandCaptureImage captureImage = new ConcreteCommandCaptureImage();
                captureImage.BindParams(m_scene);
                this.BindCommandWithControls(captureImage, new string[] { "tsCaptureImage" });

                // The wire color and width commands are bound only later, by ViewChanged and by
                // the trackbars' ValueChanged handlers.
                ConcreteCommandWireColor wireColor = new ConcreteCommandWireColor();
                this.BindCommandWithControls(wireColor, new string[] { "tbWAlpha" });

                ConcreteCommandWireWidth wireWidth = new ConcreteCommandWireWidth();
                this.BindCommandWithControls(wireWidth, new string[] { "tbWWidth" });

                ConcreteCommandFileOpen fileOpen = new ConcreteCommandFileOpen();
                fileOpen.BindParams(m_scene, null);
                this.BindCommandWithControls(fileOpen, new string[] { "tsmiFileOpen" });

                ConcreteCommandClose fileClose = new ConcreteCommandClose();
                fileClose.BindParams(m_scene);
                this.BindCommandWithControls(fileClose, new string[] { "tsmiFileClose" });

                ConcreteCommandQuit fileQuit = new ConcreteCommandQuit();
                fileQuit.BindParams(m_scene.MainCS);
                this.BindCommandWithControls(fileQuit, new string[] { "tsmiFileQuit" });

                ConcreteCommandShowLegenda showLegenda = new ConcreteCommandShowLegenda();
                // A check box isn't a tool strip item, so BindCommandWithControls only registers
                // it; its CheckedChanged is wired here to bind and run the command.
                this.BindCommandWithControls(showLegenda, new string[] { "cbShowLegenda" });
                m_cbShowLegenda = (CheckBox)m_allControlsWithName["cbShowLegenda"];
                m_cbShowLegenda.CheckedChanged += new EventHandler(cbShowLegenda_CheckedChanged);

                ConcreteCommandIsotermColors isotermcolors = new ConcreteCommandIsotermColors();
                // One command is shared by all four radios; the handlers always fetch it under
                // rbIronHi.
                this.BindCommandWithControls(isotermcolors, new string[] { "rbIronHi", "rbRain", "rbRainHi", "rbGrey" });

                ConcreteCommandSoftIsoterm softIsoterm = new ConcreteCommandSoftIsoterm();
                this.BindCommandWithControls(softIsoterm, new string[] { "cbSoftIsoterm" });

                m_cbSoftIsoterm = (CheckBox)m_allControlsWithName["cbSoftIsoterm"];
                m_cbSoftIsoterm.CheckedChanged += new EventHandler(m_cbSoftIsoterm_CheckedChanged);

                IzotermRadios = new SortedList<string, RadioButton>();
                // Tag.ToString throws if a radio has no Tag, and Add throws if two radios share a
                // Tag.
                RadioButton rb = (RadioButton)m_allControlsWithName["rbIronHi"];
                rb.CheckedChanged += new EventHandler(rb_IzotermCheckedChanged);
                IzotermRadios.Add(rb.Tag.ToString(), rb);

                rb = (RadioButton)m_allControlsWithName["rbRain"];
                rb.CheckedChanged += new EventHandler(rb_IzotermCheckedChanged);
                IzotermRadios.Add(rb.Tag.ToString(), rb);

                rb = (RadioButton)m_allControlsWithName["rbRainHi"];
                rb.CheckedChanged += new EventHandler(rb_IzotermCheckedChanged);
                IzotermRadios.Add(rb.Tag.ToString(), rb);

                rb = (RadioButton)m_allControlsWithName["rbGrey"];
                rb.CheckedChanged += new EventHandler(rb_IzotermCheckedChanged);
                IzotermRadios.Add(rb.Tag.ToString(), rb);

                ConcreteCommandWireType wireType = new ConcreteCommandWireType();
                this.BindCommandWithControls(wireType, new string[] { "rbWNone", "rbWWireFrame", "rbWPointFrame" });

                tbWAlpha = (TrackBar)m_allControlsWithName["tbWAlpha"];
                tbWAlpha.ValueChanged += new EventHandler(tbWAlpha_ValueChanged);

                tbWWidth = (TrackBar)m_allControlsWithName["tbWWidth"];
                tbWWidth.ValueChanged += new EventHandler(tbWWidth_ValueChanged);

                WireRadios = new SortedList<string, RadioButton>();
                rb = (RadioButton)m_allControlsWithName["rbWNone"];
                rb.CheckedChanged += new EventHandler(rb_WireCheckedChanged);
                WireRadios.Add(rb.Tag.ToString(), rb);

                rb = (RadioButton)m_allControlsWithName["rbWWireFrame"];
                rb.CheckedChanged += new EventHandler(rb_WireCheckedChanged);
                WireRadios.Add(rb.Tag.ToString(), rb);

                rb = (RadioButton)m_allControlsWithName["rbWPointFrame"];
                rb.CheckedChanged += new EventHandler(rb_WireCheckedChanged);
                WireRadios.Add(rb.Tag.ToString(), rb);

                // Rebuilt from the scene's zoom levels so that item i matches ZoomIndex i, which
                // SetValues and the zoom handler both rely on. A level whose text is "2,5" shows
                // as "1:2.5".
                m_tsZoom = (ToolStripComboBox)m_allControlsWithName["tsZoom"];
                m_tsZoom.Items.Clear();
                foreach (SceneView.ZoomLevelInfo zinf in scene.ZoomLevelInfo)
                {
                    m_tsZoom.Items.Add("1:" + zinf.UserFriendlyZoom.Replace(",", "."));
                }
                m_tsZoom.SelectedIndexChanged += new EventHandler(m_tsZoom_SelectedIndexChanged);

                m_tsMode = (ToolStripComboBox)m_allControlsWithName["tsMode"];
                m_tsMode.SelectedIndexChanged += new EventHandler(m_tsMode_SelectedIndexChanged);
                SceneDrawTypeDescr = new Dictionary<string, SceneView.eSceneDrawType>();
                // Keys come from the existing items, so tsMode must start with at least five
                // distinct texts in this order of draw types. Dictionary.Add throws on a repeated
                // text.
                SceneDrawTypeDescr.Add(m_tsMode.Items[0].ToString(), SceneView.eSceneDrawType.Discretiz);
                SceneDrawTypeDescr.Add(m_tsMode.Items[1].ToString(), SceneView.eSceneDrawType.Harakter);
                SceneDrawTypeDescr.Add(m_tsMode.Items[2].ToString(), SceneView.eSceneDrawType.Granichnie);
                SceneDrawTypeDescr.Add(m_tsMode.Items[3].ToString(), SceneView.eSceneDrawType.Temperature);
                SceneDrawTypeDescr.Add(m_tsMode.Items[4].ToString(), SceneView.eSceneDrawType.Inaccuracy);

                ConcreteCommandSceneDrawType sceneDrawType = new ConcreteCommandSceneDrawType();
                this.BindCommandWithControls(sceneDrawType, new string[] { "tsMode" });

                ConcreteCommandChangeIsotermValues changeIsotermValues = new ConcreteCommandChangeIsotermValues();
                // One instance sits under four names; the trackbar and numeric handlers fetch it
                // under their own names and bind it with different flags.
                this.BindCommandWithControls(changeIsotermValues, new string[] {"pnlFirstColor",
                                                                                "lblFirstColor",
                                                                                "nudFirstColor",
                                                                                "tbFirstColor"});
                pnlFirstColor = (Panel)m_allControlsWithName["pnlFirstColor"];
                lblFirstColor = (Label)m_allControlsWithName["lblFirstColor"];
                // Captured before anything changes the label, so its initial text serves as the
                // format mask in nudFirstColor_ValueChanged. It must be a valid string.Format
                // pattern.
                lblFirstColorMask = lblFirstColor.Text;
                nudFirstColor = (NumericUpDown)m_allControlsWithName["nudFirstColor"];
                nudFirstColor.ValueChanged += new EventHandler(nudFirstColor_ValueChanged);
                tbFirstColor = (TrackBar)m_allControlsWithName["tbFirstColor"];
                tbFirstColor.ValueChanged += new EventHandler(tbFirstColor_ValueChanged);

                tsCoord = (ToolStripStatusLabel)m_allControlsWithName["tsCoord"];
                tsTemerature = (ToolStripStatusLabel)m_allControlsWithName["tsTemerature"];
                tsDistance = (ToolStripStatusLabel)m_allControlsWithName["tsDistance"];

                // Runs once, before the scene events below are subscribed, so events it raises
                // don't reach this object's handlers.
                ConcreteCommandStart commandStart = new ConcreteCommandStart();
                commandStart.BindParams(m_scene);
                commandStart.CreateCommandAndExecute();

                // File drops onto the OpenGL control open the first dropped path.
                m_scene.OpenGL.grControl.DragEnter += new DragEventHandler(grControl_DragEnter);
                m_scene.OpenGL.grControl.DragDrop += new DragEventHandler(grControl_DragDrop);
                m_form.FormClosed += new FormClosedEventHandler(m_form_FormClosed);
                m_scene.ViewChanged += new BoolParamHandler(m_scene_ViewChanged);
                m_scene.MainCS.StackChanged += new EventHandler(MainCS_StackChanged);
                m_scene.ConstructionChanged += new EventHandler(m_scene_ConstructionChanged);

                // Called directly so the controls, mode list, labels and enablement match the
                // scene at start-up instead of waiting for the first event.
                m_scene_ViewChanged(null, true);
                m_scene_ConstructionChanged(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                throw new BaseEcxeption(e);
            }
        }

        /// <summary>
        /// Registers each name against the command. The index lookup throws if the control is
        /// absent, and Add throws if a name is registered twice. Only tool strip items other than
        /// combo boxes get tsmi_Click, which finds the command by the sender's name. Combos, check
        /// boxes, radios and trackbars are registered only for enablement and get their own
        /// handlers in the constructor.
        /// </summary>
        private void BindCommandWithControls(ICommandChecker command, string[] controlsName)
        {
            try
            {
                foreach (string name in controlsName)
                {
                    object op = m_allControlsWithName[name];
                    m_MonitoringStatusListIndex.Add(name, command);
                    if (op is ToolStripItem && !(op is ToolStripComboBox))
                    {
                        ((ToolStripItem)op).Click += new EventHandler(tsmi_Click);
                        continue;
                    }
                }
            }
            catch (Exception e)
            {
                throw new BaseEcxeption(e);
            }
        }

        /// <summary>
        /// Depth-first walk that indexes every named object. ToolStripMenuItem is tested before
        /// ToolStripItem so that drop-down submenus are entered, and ToolStrip before Control so
        /// that a strip's Items are walked instead of its Controls. Among tool strip items, only
        /// menu items are descended into. Empty names are skipped, but a repeated non-empty name
        /// makes Add throw. Objects of any other type are ignored.
        /// </summary>
        private void GetAllControlsWithName(object source, SortedList<string, object> destination)
        {
            try
            {
                if (source is ToolStripMenuItem)
                {
                    if (!string.IsNullOrEmpty(((ToolStripMenuItem)source).Name)) destination.Add(((ToolStripMenuItem)source).Name, source);
                    foreach (ToolStripItem o in ((ToolStripMenuItem)source).DropDownItems)
                    {
                        GetAllControlsWithName(o, destination);
                    }
                }
                else if (source is ToolStripItem)
                {
                    if (!string.IsNullOrEmpty(((ToolStripItem)source).Name)) destination.Add(((ToolStripItem)source).Name, source);
                }
                else if (source is ToolStrip)
                {
                    if (!string.IsNullOrEmpty(((ToolStrip)source).Name)) destination.Add(((ToolStrip)source).Name, source);
                    foreach (ToolStripItem o in ((ToolStrip)source).Items)
                    {
                        GetAllControlsWithName(o, destination);
                    }
                }
                else if (source is Control)
                {
                    if (!string.IsNullOrEmpty(((Control)source).Name)) destination.Add(((Control)source).Name, source);
                    foreach (Control o in ((Control)source).Controls)
                    {
                        GetAllControlsWithName(o, destination);
                    }
                }
            }
            catch (Exception e)
            {
                throw new BaseEcxeption(e);
            }
        }

        /// <summary>
        /// Finds the command by the clicked item's Name. A sender that is neither an item nor a
        /// control leaves the name null, and the lookup throws. The command runs with whatever
        /// parameters BindParams last gave it.
        /// </summary>
        void tsmi_Click(object sender, EventArgs e)
        {
            try
            {
                string name = null;
                if (sender is ToolStripItem)
                {
                    name = ((ToolStripItem)sender).Name;
                }
                else if (sender is Control)
                {
                    name = ((Control)sender).Name;
                }
                ICommandChecker command = m_MonitoringStatusListIndex[name];
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Undo and redo stack changes affect only what can run, so only enablement is refreshed.
        /// </summary>
        void MainCS_StackChanged(object sender, EventArgs e)
        {
            try
            {
                SetEnables();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Main path from scene to form. It copies view state into the controls, mirrors the draw
        /// type into FullArray slot 20, refilters the mode list, and rebinds the probe commands. It
        /// then updates the click readouts and refreshes enablement. The sender and flag arguments
        /// aren't read.
        /// </summary>
        void m_scene_ViewChanged(object sender, bool? e)
        {
            try
            {
                if (m_formclosed) return;
                // SetValues raises a control's own change handler whenever it changes that
                // control's value, and that handler executes the matching command.
                SetValues();
                ConcreteCommandSceneDrawType commandSDType = (ConcreteCommandSceneDrawType)m_MonitoringStatusListIndex["tsMode"];

                // Slot 20 gets 0 to 4 in the order of the five draw types. Later branches test it
                // for 3, the value set here for Temperature.
                if (m_scene.View.SceneDrawType == SceneView.eSceneDrawType.Discretiz) m_scene.Construction.FullArray.Array[20] = 0;
                if (m_scene.View.SceneDrawType == SceneView.eSceneDrawType.Harakter) m_scene.Construction.FullArray.Array[20] = 1;
                if (m_scene.View.SceneDrawType == SceneView.eSceneDrawType.Granichnie) m_scene.Construction.FullArray.Array[20] = 2;
                if (m_scene.View.SceneDrawType == SceneView.eSceneDrawType.Temperature) m_scene.Construction.FullArray.Array[20] = 3;
                if (m_scene.View.SceneDrawType == SceneView.eSceneDrawType.Inaccuracy) m_scene.Construction.FullArray.Array[20] = 4;

                // Each description is probed by binding the shared command to its type and reading
                // CanExecute. Example: if only Discretiz and Temperature can run, names has two
                // entries against five items, so the counts differ and the combo is rebuilt with
                // those two.
                bool canChange = false;
                List<string> names = new List<string>();
                foreach (string smKey in SceneDrawTypeDescr.Keys)
                {
                    commandSDType.BindParams(m_scene, SceneDrawTypeDescr[smKey]);
                    if (commandSDType.CanExecute)
                    {
                        names.Add(smKey);
                        if (!m_tsMode.Items.Contains(smKey))
                        {
                            canChange = true;
                        }
                    }
                }
                // Leaves the shared command bound to Discretiz after probing, so SetEnables reads
                // CanExecute for that type.
                commandSDType.BindParams(m_scene, SceneView.eSceneDrawType.Discretiz);

                if (names.Count != m_tsMode.Items.Count) canChange = true;
                if (canChange)
                {
                    // Keeps the tsMode handler from executing a draw-type command for the passing
                    // selections during the rebuild.
                    m_isViewChanging = true;
                    m_tsMode.Items.Clear();
                    foreach (string name in names)
                    {
                        m_tsMode.Items.Add(name);
                    }
                    m_isViewChanging = false;
                }
                // Selects the item for the current draw type; if none matches, the selection left
                // by the rebuild stays. A changed selection raises the tsMode handler, now
                // unguarded, which executes a draw-type command for that item.
                foreach (object smOb in m_tsMode.Items)
                {
                    if (SceneDrawTypeDescr[smOb.ToString()] == m_scene.View.SceneDrawType)
                    {
                        m_tsMode.SelectedItem = smOb;
                    }
                }
                // Each probe command below is bound to a value that differs from the current state
                // before SetEnables reads CanExecute. Example: ZoomIndex 3 binds zoom to index 0,
                // and ZoomIndex 0 binds it to 1.
                ConcreteCommandZoom zoom = (ConcreteCommandZoom)m_MonitoringStatusListIndex["tsZoom"];
                if (m_scene.View.ZoomIndex != 0)
                {
                    zoom.BindParams(m_scene, null, 0);
                } else
                {
                    zoom.BindParams(m_scene, null, 1);
                }
                ConcreteCommandShowLegenda legenda = (ConcreteCommandShowLegenda)m_MonitoringStatusListIndex["cbShowLegenda"];
                legenda.BindParams(m_scene, !m_cbShowLegenda.Checked);
                ConcreteCommandSoftIsoterm softIsoterm = (ConcreteCommandSoftIsoterm)m_MonitoringStatusListIndex["cbSoftIsoterm"];
                softIsoterm.BindParams(m_scene, !m_cbSoftIsoterm.Checked);
                ConcreteCommandIsotermColors isotermColor = (ConcreteCommandIsotermColors)m_MonitoringStatusListIndex["rbIronHi"];
                if (m_scene.View.IsotermColors != SceneView.eIsotermColors.Grey)
                {
                    isotermColor.BindParams(m_scene, SceneView.eIsotermColors.Grey);
                }
                else
                {
                    isotermColor.BindParams(m_scene, SceneView.eIsotermColors.IronHi);
                }
                ConcreteCommandWireColor wireColor = (ConcreteCommandWireColor)m_MonitoringStatusListIndex["tbWAlpha"];
                // Alpha 128 gives 0, and alpha 0 gives 1. Color.FromArgb keeps the view's RGB and
                // replaces only the alpha.
                int al = tbWAlpha.Value;
                if (al != 0) al = 0; else al = 1;
                wireColor.BindParams(m_scene, Color.FromArgb(al, m_scene.View.WireColor));
                ConcreteCommandWireWidth wireWidth = (ConcreteCommandWireWidth)m_MonitoringStatusListIndex["tbWWidth"];
                byte ww = (byte)tbWWidth.Value;
                if (ww != 0) ww = 0; else ww = 1;
                wireWidth.BindParams(m_scene, ww);
                ConcreteCommandWireType wireType = (ConcreteCommandWireType)m_MonitoringStatusListIndex["rbWNone"];
                if (m_scene.View.WireType != SceneView.eWireType.None)
                {
                    wireType.BindParams(m_scene, SceneView.eWireType.None);
                }
                else
                {
                    wireType.BindParams(m_scene, SceneView.eWireType.PointFrame);
                }
                float dist = 0f;
                // Click readout: finds the corner of the selected polygon nearest to the clicked
                // point. SelectedPolygonIndex must have a value whenever LastClickCoordinate is
                // set, or .Value throws.
                if (m_scene.View.LastClickCoordinate != null)
                {
                    // Slot 6 scales every displayed coordinate and distance below; slots 22 to 24
                    // receive the unscaled values.
                    float scale = m_scene.Construction.FullArray.Array[6];

                    // Connection stores four node indices per polygon: polygon 5 uses entries 20
                    // to 23.
                    int conInd1 = m_scene.Construction.Connection[m_scene.View.SelectedPolygonIndex.Value * 4 + 0];
                    int conInd2 = m_scene.Construction.Connection[m_scene.View.SelectedPolygonIndex.Value * 4 + 1];
                    int conInd3 = m_scene.Construction.Connection[m_scene.View.SelectedPolygonIndex.Value * 4 + 2];
                    int conInd4 = m_scene.Construction.Connection[m_scene.View.SelectedPolygonIndex.Value * 4 + 3];

                    float xx = m_scene.View.LastClickCoordinate.X;
                    float yy = m_scene.View.LastClickCoordinate.Y;
                    float zz = m_scene.View.LastClickCoordinate.Z;

                    // XYZ stores three floats per node: node 7 sits at entries 21, 22 and 23. dist
                    // is a squared distance; no root is taken because it is only compared and
                    // tested for zero.
                    float x0 = m_scene.Construction.XYZ[conInd1 * 3 + 0];
                    float y0 = m_scene.Construction.XYZ[conInd1 * 3 + 1];
                    float z0 = m_scene.Construction.XYZ[conInd1 * 3 + 2];
                    dist = (xx - x0) * (xx - x0) + (yy - y0) * (yy - y0) + (zz - z0) * (zz - z0);
                    int nodeInd = conInd1;

                    x0 = m_scene.Construction.XYZ[conInd2 * 3 + 0];
                    y0 = m_scene.Construction.XYZ[conInd2 * 3 + 1];
                    z0 = m_scene.Construction.XYZ[conInd2 * 3 + 2];
                    float dist1 = (xx - x0) * (xx - x0) + (yy - y0) * (yy - y0) + (zz - z0) * (zz - z0);
                    // Strict less-than keeps the earlier corner on a tie.
                    if (dist1 < dist)
                    {
                        dist = dist1;
                        nodeInd = conInd2;
                    }

                    x0 = m_scene.Construction.XYZ[conInd3 * 3 + 0];
                    y0 = m_scene.Construction.XYZ[conInd3 * 3 + 1];
                    z0 = m_scene.Construction.XYZ[conInd3 * 3 + 2];
                    dist1 = (xx - x0) * (xx - x0) + (yy - y0) * (yy - y0) + (zz - z0) * (zz - z0);
                    if (dist1 < dist)
                    {
                        dist = dist1;
                        nodeInd = conInd3;
                    }

                    x0 = m_scene.Construction.XYZ[conInd4 * 3 + 0];
                    y0 = m_scene.Construction.XYZ[conInd4 * 3 + 1];
                    z0 = m_scene.Construction.XYZ[conInd4 * 3 + 2];
                    dist1 = (xx - x0) * (xx - x0) + (yy - y0) * (yy - y0) + (zz - z0) * (zz - z0);
                    if (dist1 < dist)
                    {
                        dist = dist1;
                        nodeInd = conInd4;
                    }

                    // A zero squared distance means the click fell exactly on a node. The node
                    // readout is shown, and the node's index is stored in slot 19 for the
                    // temperature text further down.
                    if (dist == 0)
                    {
                        float shiftState = m_scene.Construction.FullArray.Array[34];
                        // The distance label changes only when slot 34 equals 2; otherwise it
                        // keeps its previous text.
                        if (shiftState == 2) { tsDistance.Text = "d:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[38] * scale); }
                        // Displayed z is slot 33 minus the scaled z, as in the other readouts.
                        // FormatFloat trims the decimals to fit about six characters.
                        tsCoord.Text = " x:" + FormatFloat(m_scene.View.LastClickCoordinate.X * scale, 6) +
                                           "; y:" + FormatFloat(m_scene.View.LastClickCoordinate.Y * scale, 6) +
                                           "; z:" + FormatFloat(m_scene.Construction.FullArray.Array[33] - m_scene.View.LastClickCoordinate.Z * scale, 6) +
                                           "  nu:" + nodeInd.ToString();
                        m_scene.Construction.FullArray.Array[19] = nodeInd;
                        m_scene.Construction.FullArray.Array[22] = m_scene.View.LastClickCoordinate.X;
                        m_scene.Construction.FullArray.Array[23] = m_scene.View.LastClickCoordinate.Y;
                        m_scene.Construction.FullArray.Array[24] = m_scene.View.LastClickCoordinate.Z;
                    }
                    else
                    {
                        int si = m_scene.View.SelectedPolygonIndex.Value;
                        // Slot 20 holds 3 only in Temperature mode, as set at the top of this
                        // method.
                        if (m_scene.Construction.FullArray.Array[20] == 3)
                        {
                            // Worked example: slots 15, 13 and 14 holding 2000, 50000 and 20000
                            // with a click value of 40 give lam2 2, temp 50, temp2 20, raz 10 and
                            // gra 20, so t = 30 / 20 = 1.5. The cast needs LastClickValue to hold
                            // a value here.
                            float lam2 = m_scene.Construction.FullArray.Array[15] / 1000f;
                            float temp = m_scene.Construction.FullArray.Array[13] / 1000f;
                            float temp2 = m_scene.Construction.FullArray.Array[14] / 1000f;
                            float sma2 = (float)m_scene.View.LastClickValue;
                            float raz = temp - sma2;
                            float gra = lam2 * raz;
                            float t = 0f;
                            // When gra is zero, because temp equals the click value or lam2 is
                            // zero, t stays 0 instead of being divided.
                            if (gra != 0)
                            {
                                t = (temp - temp2) / gra;
                            }
                            float shiftState = m_scene.Construction.FullArray.Array[34];
                            if (shiftState == 2) { tsDistance.Text = "d:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[38] * scale); }
                            tsCoord.Text = " x:" + string.Format("{0:#,0.00}", m_scene.View.LastClickCoordinate.X * scale) +
                                          "  y:" + string.Format("{0:#,0.00}", m_scene.View.LastClickCoordinate.Y * scale) +
                                          "  z:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[33] - m_scene.View.LastClickCoordinate.Z * scale) +
                                          "  p:" + si.ToString() +
                                          " lam:" + string.Format("{0:#,0.000}", m_scene.Construction.alam.Array[si]) +
                                          " " + string.Format("{0:#,0.00}", t);
                            m_scene.Construction.FullArray.Array[22] = m_scene.View.LastClickCoordinate.X;
                            m_scene.Construction.FullArray.Array[23] = m_scene.View.LastClickCoordinate.Y;
                            m_scene.Construction.FullArray.Array[24] = m_scene.View.LastClickCoordinate.Z;
                            // -1 marks that no node is selected; the temperature block below shows
                            // empty text for it.
                            m_scene.Construction.FullArray.Array[19] = -1;
                        }
                        else
                        {
                            tsCoord.Text = "  x:" + string.Format("{0:#,0.00}", m_scene.View.LastClickCoordinate.X * scale) +
                                          "  y:" + string.Format("{0:#,0.00}", m_scene.View.LastClickCoordinate.Y * scale) +
                                          "  z:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[33] - m_scene.View.LastClickCoordinate.Z * scale) +
                                          "  p:" + si.ToString();
                            m_scene.Construction.FullArray.Array[19] = -1;
                        }
                    }
                }
                else if (((Label)m_allControlsWithName["lblKnots"]).Text != "0123")
                {
                    // Reached with no click point while lblKnots doesn't read the literal compared
                    // above. Slot 16 toggles: a 0 is set to 1 and the coordinate text is kept,
                    // while a 1 clears the coordinate text.
                    if (m_scene.Construction != null)
                    {
                        if (m_scene.Construction.FullArray.Array[16] == 1) { tsCoord.Text = ""; } else m_scene.Construction.FullArray.Array[16] = 1;
                    }
                }
                // With a click value present, it is shown directly; without one, the stored node
                // index drives the text.
                if (m_scene.View.LastClickValue != null)
                {
                    // The inaccuracy value is shown as s:, whatever its place in the filtered list.
                    if (m_scene.View.SceneDrawType == SceneView.eSceneDrawType.Inaccuracy)
                    {
                        // dist also stays 0 when no click point was set, so in that case the
                        // inaccuracy text is blanked too.
                        if (dist == 0)
                        {
                            tsTemerature.Text = "   ";
                        }
                        else
                        {
                            tsTemerature.Text = "  s:" + string.Format("{0:#,0.000}", m_scene.View.LastClickValue.Value);
                        }
                    }
                    else
                        tsTemerature.Text = "t:" + string.Format("{0:#,0.00}", m_scene.View.LastClickValue.Value);
                }
                else
                if (m_scene.Construction != null && ((Label)m_allControlsWithName["lblKnots"]).Text != "0123")
                {
                    // Without a click value, a 0 in slot 16 blanks the text and a -1 in slot 19
                    // blanks it. Otherwise the node in slot 19 shows its temperature, but only in
                    // Temperature mode; in other modes the text is left as it was.
                    if (m_scene.Construction.FullArray.Array[16] == 0)
                    {
                        tsTemerature.Text = "";
                    }
                    else
                    {
                        int ind = (int)m_scene.Construction.FullArray.Array[19];
                        if (ind == -1)
                        {
                            tsTemerature.Text = "";
                        }
                        else if (m_scene.Construction.FullArray.Array[20] == 3)
                            tsTemerature.Text = "t:" + string.Format("{0:#,0.00}", m_scene.Construction.Temeratures.Array[ind]);
                    }
                }
                // Rebinds the isotherm command with the numeric box's current value before
                // enablement is read.
                ConcreteCommandChangeIsotermValues changeIsotermValues = (ConcreteCommandChangeIsotermValues)m_MonitoringStatusListIndex["nudFirstColor"];
                changeIsotermValues.BindParams(m_scene, false, (float)nudFirstColor.Value);
                this.SetEnables();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Chooses the decimals from the width of the rounded integer part: len minus that width of
        /// 5 or more gives four decimals, 4 gives three, and otherwise a width of three or more
        /// gives two. Examples with len 6: 12.3456 rounds to "12", leaving 4, so it becomes
        /// "12.346"; 12345.6 rounds to "12346", leaving 1, so it becomes "12345.60"; -3.2 becomes
        /// "-3", so it becomes "-3.200". Math.Round rounds halves to even, so 2.5 counts as "2".
        /// Text uses the current culture.
        /// </summary>
        private string FormatFloat(float coord, int len)
        {
            try
            {
                string ret = Math.Round(coord).ToString();
                int rest = len - ret.Length;
                if (rest >= 5)
                    ret = string.Format("{0:0.0000}", coord);
                else if (rest >= 4)
                    ret = string.Format("{0:0.000}", coord);
                else if (ret.Length >= 3)
                    ret = string.Format("{0:0.00}", coord);
                else if (ret.Length >= 2)
                    ret = string.Format("{0:0.0}", coord);

                return ret;

            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Copies view state into the controls. Assigning a value raises that control's change
        /// handler only when the value differs, and the handler then executes the matching command.
        /// Trackbar values must lie within each bar's range and the enum names must exist as radio
        /// Tags, or the assignment or lookup throws.
        /// </summary>
        private void SetValues()
        {
            try
            {
                m_cbShowLegenda.Checked = m_scene.View.ShowLegenda;
                m_tsZoom.SelectedIndex = m_scene.View.ZoomIndex;
                tbWAlpha.Value = m_scene.View.WireColor.A;
                tbWWidth.Value = m_scene.View.WireWidth;
                m_cbSoftIsoterm.Checked = (m_scene.View.SceneTemperatureType == SceneView.eSceneTemperatureType.TemperatureIsoterm);
                IzotermRadios[m_scene.View.IsotermColors.ToString()].Checked = true;
                WireRadios[m_scene.View.WireType.ToString()].Checked = true;

            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Sets each registered control's Enabled from its command's CanExecute, writing only when
        /// the value differs. A shared command is asked once per name. An object that is neither a
        /// ToolStripItem nor a Control throws.
        /// </summary>
        private void SetEnables()
        {
            try
            {
                if (m_formclosed)
                    return;
                bool can;
                object ob;
                foreach (KeyValuePair<string, ICommandChecker> kvp in m_MonitoringStatusListIndex)
                {
                    can = kvp.Value.CanExecute;
                    ob = m_allControlsWithName[kvp.Key];
                    if (ob is ToolStripItem)
                    {
                        if (((ToolStripItem)ob).Enabled != can) ((ToolStripItem)ob).Enabled = can;
                    }
                    else if (ob is Control)
                    {
                        if (((Control)ob).Enabled != can) ((Control)ob).Enabled = can;
                    }
                    else
                    {
                        throw new Exception("Unexpected kvp.Key" + kvp.Key);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Refills the statistics labels and the window title from the construction, or blanks them
        /// when there is none. A lookup throws if the form lacks one of the named labels.
        /// </summary>
        void m_scene_ConstructionChanged(object sender, EventArgs e)
        {
            try
            {
                // The polygon count is Connection.Length / 4 because each polygon uses four node
                // indices; the sizes are max minus min on each axis.
                if (m_scene.Construction != null)
                {
                    ((Label)m_allControlsWithName["lblKnots"]).Text = string.Format("{0:#,0}", m_scene.Construction.KnotsCount);
                    ((Label)m_allControlsWithName["lblSmallObjects"]).Text = string.Format("{0:#,0}", m_scene.Construction.BoxCount);
                    ((Label)m_allControlsWithName["lblPoligonsOnSurface"]).Text = string.Format("{0:#,0}", m_scene.Construction.Connection.Length / 4);
                    ((Label)m_allControlsWithName["lblX"]).Text = string.Format("{0:#,0.00}", m_scene.Construction.MaxX - m_scene.Construction.MinX);
                    ((Label)m_allControlsWithName["lblY"]).Text = string.Format("{0:#,0.00}", m_scene.Construction.MaxY - m_scene.Construction.MinY);
                    ((Label)m_allControlsWithName["lblZ"]).Text = string.Format("{0:#,0.00}", m_scene.Construction.MaxZ - m_scene.Construction.MinZ);
                    // The temperature labels need Temeratures. NuMinTemp and NuMaxTemp are node
                    // indices, so their coordinates sit at three floats per node in XYZ. Without
                    // temperatures, only the min, max and R0 labels are blanked; labels 13 to 32
                    // keep their previous text.
                    if (m_scene.Construction.Temeratures != null)
                    {
                        float minTX = m_scene.Construction.XYZ[m_scene.Construction.NuMinTemp * 3 + 0];
                        float minTY = m_scene.Construction.XYZ[m_scene.Construction.NuMinTemp * 3 + 1];
                        float minTZ = m_scene.Construction.XYZ[m_scene.Construction.NuMinTemp * 3 + 2];

                        float maxTX = m_scene.Construction.XYZ[m_scene.Construction.NuMaxTemp * 3 + 0];
                        float maxTY = m_scene.Construction.XYZ[m_scene.Construction.NuMaxTemp * 3 + 1];
                        float maxTZ = m_scene.Construction.XYZ[m_scene.Construction.NuMaxTemp * 3 + 2];

                        ((Label)m_allControlsWithName["lblMinTemp"]).Text = string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[17]);
                        ((Label)m_allControlsWithName["lblMaxTemp"]).Text = string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[18]);

                        ((Label)m_allControlsWithName["label13"]).Text = string.Format("{0:#,0}", m_scene.Construction.NuMinTemp);
                        ((Label)m_allControlsWithName["label14"]).Text = "x:" + string.Format("{0:#,0.00}", minTX);
                        ((Label)m_allControlsWithName["label15"]).Text = "y:" + string.Format("{0:#,0.00}", minTY);
                        ((Label)m_allControlsWithName["label16"]).Text = "z:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[33] - minTZ);

                        ((Label)m_allControlsWithName["label17"]).Text = string.Format("{0:#,0}", m_scene.Construction.NuMaxTemp);
                        ((Label)m_allControlsWithName["label18"]).Text = "x:" + string.Format("{0:#,0.00}", maxTX);
                        ((Label)m_allControlsWithName["label19"]).Text = "y:" + string.Format("{0:#,0.00}", maxTY);
                        ((Label)m_allControlsWithName["label20"]).Text = "z:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[33] - maxTZ);

                        ((Label)m_allControlsWithName["label22"]).Text = string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[8]);
                        ((Label)m_allControlsWithName["label24"]).Text = string.Format("{0:#,0}", m_scene.Construction.FullArray.Array[9]);
                        ((Label)m_allControlsWithName["label25"]).Text = "x:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[28]);
                        ((Label)m_allControlsWithName["label26"]).Text = "y:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[29]);
                        ((Label)m_allControlsWithName["label27"]).Text = "z:" + string.Format("{0:#,0.00}", m_scene.Construction.FullArray.Array[33] - m_scene.Construction.FullArray.Array[30]);
                        ((Label)m_allControlsWithName["label28"]).Text = "lz:" + string.Format("{0:#,0}", m_scene.Construction.FullArray.Array[26]);
                        // Labels 30 to 32 are filled only when slot 27 is positive; otherwise they
                        // are emptied so old values don't linger.
                        if (m_scene.Construction.FullArray.Array[27] > 0)
                        {
                            ((Label)m_allControlsWithName["label31"]).Text = "Nsl:" + string.Format("{0:#,0}", m_scene.Construction.FullArray.Array[31]);
                            ((Label)m_allControlsWithName["label32"]).Text = "Nsl:" + string.Format("{0:#,0}", m_scene.Construction.FullArray.Array[32]);
                            ((Label)m_allControlsWithName["label30"]).Text = "Nsl:" + string.Format("{0:#,0}", m_scene.Construction.FullArray.Array[25]);
                        } else
                        {
                            ((Label)m_allControlsWithName["label31"]).Text = "";
                            ((Label)m_allControlsWithName["label32"]).Text = "";
                            ((Label)m_allControlsWithName["label30"]).Text = "";
                        }

                        ((Label)m_allControlsWithName["lblR0"]).Text = string.Format("{0:#,0.000}", m_scene.Construction.Ro);
                    }
                    else
                    {
                        ((Label)m_allControlsWithName["lblMinTemp"]).Text = "";
                        ((Label)m_allControlsWithName["lblMaxTemp"]).Text = "";
                        ((Label)m_allControlsWithName["lblR0"]).Text = "";

                    }
                    // The title carries the construction's file name; the branch for no
                    // construction drops it.
                    m_form.Text = "Temper 3D 14.07 - " + m_scene.Construction.FileName;
                }
                else
                {
                    ((Label)m_allControlsWithName["lblKnots"]).Text = "";
                    ((Label)m_allControlsWithName["lblSmallObjects"]).Text = "";
                    ((Label)m_allControlsWithName["lblPoligonsOnSurface"]).Text = "";
                    ((Label)m_allControlsWithName["lblX"]).Text = "";
                    ((Label)m_allControlsWithName["lblY"]).Text = "";
                    ((Label)m_allControlsWithName["lblZ"]).Text = "";
                    ((Label)m_allControlsWithName["lblMinTemp"]).Text = "";
                    ((Label)m_allControlsWithName["lblMaxTemp"]).Text = "";
                    ((Label)m_allControlsWithName["lblR0"]).Text = "";
                    m_form.Text = "Temper 3D 14.07";
                }
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Binds the new check state and executes. Also reached when SetValues changes the box from
        /// the view.
        /// </summary>
        void cbShowLegenda_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                ConcreteCommandShowLegenda command = (ConcreteCommandShowLegenda)m_MonitoringStatusListIndex["cbShowLegenda"];
                command.BindParams(m_scene, m_cbShowLegenda.Checked);
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        void m_cbSoftIsoterm_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                ConcreteCommandSoftIsoterm command = (ConcreteCommandSoftIsoterm)m_MonitoringStatusListIndex["cbSoftIsoterm"];
                command.BindParams(m_scene, m_cbSoftIsoterm.Checked);
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Both the radio being cleared and the one being set raise this; only the checked one
        /// acts. Enum.Parse throws ArgumentException if the Tag isn't an eIsotermColors member
        /// name.
        /// </summary>
        void rb_IzotermCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender is RadioButton)
                {
                    RadioButton rb = (RadioButton)sender;
                    if (rb.Checked && rb.Tag is string)
                    {
                        ConcreteCommandIsotermColors command = (ConcreteCommandIsotermColors)m_MonitoringStatusListIndex["rbIronHi"];
                        command.BindParams(m_scene, (SceneView.eIsotermColors)Enum.Parse(typeof(SceneView.eIsotermColors), rb.Tag.ToString()));
                        command.CreateCommandAndExecute();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Same pattern as the isotherm radios: only the newly checked radio acts, and its Tag must
        /// name an eWireType member or Enum.Parse throws.
        /// </summary>
        void rb_WireCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender is RadioButton)
                {
                    RadioButton rb = (RadioButton)sender;
                    if (rb.Checked && rb.Tag is string)
                    {
                        ConcreteCommandWireType command = (ConcreteCommandWireType)m_MonitoringStatusListIndex["rbWNone"];
                        command.BindParams(m_scene, (SceneView.eWireType)Enum.Parse(typeof(SceneView.eWireType), rb.Tag.ToString()));
                        command.CreateCommandAndExecute();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Color.FromArgb throws ArgumentException for an alpha outside 0 to 255, so the bar's
        /// range must stay within it.
        /// </summary>
        void tbWAlpha_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                ConcreteCommandWireColor command = (ConcreteCommandWireColor)m_MonitoringStatusListIndex["tbWAlpha"];
                command.BindParams(m_scene, Color.FromArgb(tbWAlpha.Value, m_scene.View.WireColor));
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// The byte cast wraps values above 255, so the bar's range must stay within 0 to 255.
        /// </summary>
        void tbWWidth_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                ConcreteCommandWireWidth command = (ConcreteCommandWireWidth)m_MonitoringStatusListIndex["tbWWidth"];
                command.BindParams(m_scene, (byte)tbWWidth.Value);
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// The selected index is passed as the zoom-level index, which relies on the combo having
        /// been filled in ZoomLevelInfo order.
        /// </summary>
        void m_tsZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ConcreteCommandZoom command = (ConcreteCommandZoom)m_MonitoringStatusListIndex["tsZoom"];
                command.BindParams(m_scene, null, m_tsZoom.SelectedIndex);
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Skips the rebuild in ViewChanged and the empty selection after Items.Clear. The selected
        /// text is mapped back to its draw type through SceneDrawTypeDescr.
        /// </summary>
        void m_tsMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_isViewChanging) return;
                if (m_tsMode.SelectedItem == null) return;
                ConcreteCommandSceneDrawType command = (ConcreteCommandSceneDrawType)m_MonitoringStatusListIndex["tsMode"];
                command.BindParams(m_scene, SceneDrawTypeDescr[m_tsMode.SelectedItem.ToString()]);
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Opens only the first path of a multi-file drop, using a fresh command and Execute, so
        /// the registered tsmiFileOpen command keeps its own binding.
        /// </summary>
        void grControl_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                object o = e.Data.GetData(DataFormats.FileDrop);
                if (o is string[])
                {
                    ConcreteCommandFileOpen command = new ConcreteCommandFileOpen();
                    command.BindParams(m_scene, ((string[])o)[0]);
                    command.Execute();
                }
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// The Copy effect admits file drops only; any other data gets None, so DragDrop isn't
        /// raised for it.
        /// </summary>
        void grControl_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// From here on, ViewChanged and SetEnables return at once, so later scene events don't
        /// touch the form's controls.
        /// </summary>
        void m_form_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_formclosed = true;
        }

        /// <summary>
        /// Controls of the isotherm value group, looked up in the constructor; lblFirstColorMask
        /// keeps the label's initial text for use as a format pattern.
        /// </summary>
        TrackBar tbFirstColor;
        Panel pnlFirstColor;
        Label lblFirstColor;
        string lblFirstColorMask;
        NumericUpDown nudFirstColor;

        /// <summary>
        /// Binds with true and the trackbar's integer value, unlike the numeric box, which binds
        /// false with a float.
        /// </summary>
        private void tbFirstColor_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                ConcreteCommandChangeIsotermValues command = (ConcreteCommandChangeIsotermValues)m_MonitoringStatusListIndex["tbFirstColor"];
                command.BindParams(m_scene, true, tbFirstColor.Value);
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Rewrites the label from the saved mask first, then binds false with the value and
        /// executes. ViewChanged rebinds the same values for its enablement probe.
        /// </summary>
        private void nudFirstColor_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                lblFirstColor.Text = string.Format(lblFirstColorMask, nudFirstColor.Value);
                ConcreteCommandChangeIsotermValues command = (ConcreteCommandChangeIsotermValues)m_MonitoringStatusListIndex["nudFirstColor"];
                command.BindParams(m_scene, false, (float)nudFirstColor.Value);
                command.CreateCommandAndExecute();
            }
            catch (Exception ex)
            {
                throw new BaseEcxeption(ex);
            }
        }
    }
}
