/*
 * Scene view commands, each configured by BindParams and then run through CreateCommandAndExecute,
 * which checks CanExecute before ExecuteBody. BindParams stores the Scene and the requested value
 * and takes the Scene's MainCS as the command stack. Most bodies call GetCopy on receiver.View,
 * change one setting on the result and assign it back to receiver.View. Rotate, Pan and the mouse
 * action write to the current view instead. Every command here reports Ignore, so none of them
 * enters the undo history. One command checks a remote server for a newer program version instead
 * of touching a scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Temper.Controller;

namespace Temper.Commands
{
    public class ConcreteCommandWireColor : CommandWithCheckerForIgnore
    {
        Scene receiver;

        Color m_NewColor;

        #region implementations

        public override bool CanExecute
        {
            get
            {
                // Passes only when a stack is bound, the view draws something, the construction
                // status is known, wires are shown at all (WireType other than None) and the new
                // color differs from the current one. Re-selecting the current color therefore
                // makes CreateCommandAndExecute return false. The != test is Color's own equality,
                // which also compares known-color state, so Color.Red and Color.FromArgb(255, 255,
                // 0, 0) count as different.
                return base.CanExecute
                   && receiver != null
                   && receiver.View != null
                   && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None
                   && receiver.Construction.Status != Model.Construction.eStatus.Unknown
                   && receiver.View.WireType != SceneView.eWireType.None
                   && receiver.View.WireColor != m_NewColor;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            SceneView s = receiver.View.GetCopy();
            s.WireColor = m_NewColor;
            receiver.View = s;
            return new CommandResult(CommandResultEnum.OK, "WireColor " + s.WireColor);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, Color newColor)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            // Color.Empty, which is also the default value of Color, is rejected as a missing
            // argument.
            if (newColor == Color.Empty)
            {
                throw new ArgumentNullException("newColor");
            }
            this.receiver = receiver;
            m_NewColor = newColor;
            // Binding is also what supplies the command stack. Until BindParams has run,
            // base.CanExecute is false.
            this.Stack = receiver.MainCS;
        }
        #endregion
    }


    public class ConcreteCommandShowLegenda : CommandWithCheckerForIgnore
    {
        Scene receiver;
        /// <summary>
        /// Stays null until BindParams sets it. CanExecute is false while it has no value, and
        /// ExecuteBody reads .Value directly, so it relies on that check having passed.
        /// </summary>
        public bool? m_Show = null;

        #region implementations

        public override bool CanExecute
        {
            get
            {
                // Requires a non-null Construction whose Status has the Temperature bit set, and a
                // view drawing Temperature or Inaccuracy. It does not compare m_Show with the
                // current ShowLegenda, so repeating the current state still runs.
                return base.CanExecute
                   && receiver != null
                   && m_Show.HasValue
                   && receiver.View != null
                   && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None
                   && receiver.Construction != null
                   && (receiver.View.SceneDrawType == SceneView.eSceneDrawType.Temperature
                    || receiver.View.SceneDrawType == SceneView.eSceneDrawType.Inaccuracy)
                    && ((receiver.Construction.Status & Model.Construction.eStatus.Temperature) > 0)
                   ;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            SceneView s = receiver.View.GetCopy();
            s.ShowLegenda = m_Show.Value;
            receiver.View = s;
            return new CommandResult(CommandResultEnum.OK, "WireColor " + s.WireColor);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, bool show)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            this.receiver = receiver;
            m_Show = show;
            this.Stack = receiver.MainCS;
        }
        #endregion
    }


    public class ConcreteCommandWireWidth : CommandWithCheckerForIgnore
    {
        Scene receiver;

        byte m_NewWidth;

        #region implementations

        public override bool CanExecute
        {
            get
            {
                // Same gate as the wire color command, applied to width: a width equal to the
                // current WireWidth makes CanExecute false. Any byte value, including 0, is
                // accepted by BindParams.
                return base.CanExecute
                   && receiver != null
                   && receiver.View != null
                   && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None
                   && receiver.Construction.Status != Model.Construction.eStatus.Unknown
                   && receiver.View.WireType != SceneView.eWireType.None
                   && receiver.View.WireWidth != m_NewWidth;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            SceneView s = receiver.View.GetCopy();
            s.WireWidth = m_NewWidth;
            receiver.View = s;
            return new CommandResult(CommandResultEnum.OK, "WireWidth " + s.WireWidth);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, byte newWidth)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            this.receiver = receiver;
            m_NewWidth = newWidth;
            this.Stack = receiver.MainCS;
        }
        #endregion
    }

    public class ConcreteCommandSoftIsoterm : CommandWithCheckerForIgnore
    {
        Scene receiver;
        public bool? m_Soft = null;

        #region implementations

        public override bool CanExecute
        {
            get
            {
                // Runs only while the view draws Temperature and the requested m_Soft matches the
                // current mode: true is accepted only from TemperatureTexture, false only from
                // TemperatureIsoterm. For example, with the view in TemperatureTexture,
                // BindParams(scene, true) passes, while BindParams(scene, false) fails this check.
                return base.CanExecute
                   && receiver != null
                   && m_Soft.HasValue
                   && receiver.View != null
                    && receiver.Construction != null
                   && ((receiver.Construction.Status & Model.Construction.eStatus.Temperature) > 0)
                   && receiver.View.SceneDrawType == SceneView.eSceneDrawType.Temperature
                   &&
                                   ((receiver.View.SceneTemperatureType == SceneView.eSceneTemperatureType.TemperatureIsoterm
                                   && !m_Soft.Value)
                        ||
                                   (receiver.View.SceneTemperatureType == SceneView.eSceneTemperatureType.TemperatureTexture
                                   && m_Soft.Value)
                                   );
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            SceneView s = receiver.View.GetCopy();
            // true selects TemperatureIsoterm and false selects TemperatureTexture, the opposite
            // of the state CanExecute demands. Each accepted run therefore switches the mode; in
            // the example, Texture becomes Isoterm.
            if (m_Soft.Value)
            {
                s.SceneTemperatureType = SceneView.eSceneTemperatureType.TemperatureIsoterm;
            }
            else
            {
                s.SceneTemperatureType = SceneView.eSceneTemperatureType.TemperatureTexture;
            }
            receiver.View = s;
            return new CommandResult(CommandResultEnum.OK, "WireColor " + s.WireColor);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, bool soft)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            this.receiver = receiver;
            m_Soft = soft;
            this.Stack = receiver.MainCS;
        }
        #endregion
    }


    public class ConcreteCommandIsotermColors : CommandWithCheckerForIgnore
    {
        Scene receiver;
        Controller.SceneView.eIsotermColors m_NewIsotermColors;

        #region implementations

        public override bool CanExecute
        {
            get
            {
                // Allowed in Temperature and Inaccuracy drawing, and only when the requested
                // palette differs from the current IsotermColors.
                return base.CanExecute
                   && receiver != null
                   && receiver.View != null
                   && (receiver.View.SceneDrawType == SceneView.eSceneDrawType.Temperature || receiver.View.SceneDrawType == SceneView.eSceneDrawType.Inaccuracy)
                   && receiver.Construction.Status != Model.Construction.eStatus.Unknown
                   && receiver.View.IsotermColors != m_NewIsotermColors
                    ;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            SceneView s = receiver.View.GetCopy();
            s.IsotermColors = m_NewIsotermColors;
            receiver.View = s;
            return new CommandResult(CommandResultEnum.OK, "WireColor " + s.WireColor);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, SceneView.eIsotermColors newIsotermColors)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            this.receiver = receiver;
            m_NewIsotermColors = newIsotermColors;
            this.Stack = receiver.MainCS;
        }
        #endregion
    }


    public class ConcreteCommandSceneDrawType : CommandWithCheckerForIgnore
    {
        Scene receiver;
        SceneView.eSceneDrawType m_NewSceneDrawType;


        #region implementations

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }



        public override bool CanExecute
        {
            get
            {
                // Starts from the common checks, then asks whether the Construction holds the data
                // the requested mode displays. Each mode maps to one status bit tested with a
                // bitwise AND, Temperature and Inaccuracy share the Temperature bit, and None is
                // never accepted. The current SceneDrawType is not compared, so selecting the mode
                // already shown still runs.
                bool res = base.CanExecute && receiver != null && receiver.View != null;
                if (res)
                {
                    switch (m_NewSceneDrawType)
                    {
                        case SceneView.eSceneDrawType.None:
                            res = false;
                            break;
                        case SceneView.eSceneDrawType.Discretiz:
                            res = receiver.Construction != null && (receiver.Construction.Status & Model.Construction.eStatus.Descr) > 0;
                            break;
                        case SceneView.eSceneDrawType.Harakter:
                            res = receiver.Construction != null && (receiver.Construction.Status & Model.Construction.eStatus.Materials) > 0;
                            break;
                        case SceneView.eSceneDrawType.Granichnie:
                            res = receiver.Construction != null && (receiver.Construction.Status & Model.Construction.eStatus.Border) > 0;
                            break;
                        case SceneView.eSceneDrawType.Temperature:
                        case SceneView.eSceneDrawType.Inaccuracy:
                            res = receiver.Construction != null && (receiver.Construction.Status & Model.Construction.eStatus.Temperature) > 0;
                            break;
                        default:
                            // A value outside the listed cases throws from inside CanExecute.
                            // Through CreateCommandAndExecute it arrives wrapped in BaseEcxeption.
                            throw new Exception("Unexpected m_NewSceneDrawType=" + m_NewSceneDrawType);
                    }
                }
                return res;
            }
        }

        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            SceneView s = receiver.View.GetCopy();
            s.SceneDrawType = m_NewSceneDrawType;
            receiver.View = s;
            return new CommandResult(CommandResultEnum.OK, "WireColor " + s.WireColor);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, SceneView.eSceneDrawType newSceneDrawType)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            this.receiver = receiver;
            m_NewSceneDrawType = newSceneDrawType;
            this.Stack = receiver.MainCS;
        }
        #endregion
    }

    public class ConcreteCommandWireType : CommandWithCheckerForIgnore
    {
        Scene receiver;

        SceneView.eWireType m_NewWireType;

        #region implementations

        public override bool CanExecute
        {
            get
            {
                // Unlike the color and width commands, it does not require WireType to differ from
                // None, so it can move the view from None to another wire type, which those two
                // commands require first. It does need a non-null Construction with a known status
                // and a type different from the current one.
                return base.CanExecute
                   && receiver != null
                   && receiver.View != null
                   && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None
                   && receiver.Construction != null
                   && receiver.Construction.Status != Model.Construction.eStatus.Unknown
                   && receiver.View.WireType != m_NewWireType;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            SceneView s = receiver.View.GetCopy();
            s.WireType = m_NewWireType;
            receiver.View = s;
            return new CommandResult(CommandResultEnum.OK, "WireType " + s.WireType);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, SceneView.eWireType newWireType)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            this.receiver = receiver;
            m_NewWireType = newWireType;
            this.Stack = receiver.MainCS;
        }
        #endregion
    }

    public class ConcreteCommandRotate : CommandWithCheckerForIgnore
    {
        Scene receiver;
        Point3d m_RotateData;
        bool m_doRotate;

        #region implementations

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute
                    && receiver != null
                    && receiver.View != null
                    && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None;
            }
        }
        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            if (m_doRotate)
            {
                // Sets Rotate on the existing receiver.View rather than assigning a modified copy
                // of the view. With doRotate false, nothing in the view changes and the result is
                // still OK.
                receiver.View.Rotate = m_RotateData;
            }
            return new CommandResult(CommandResultEnum.OK, "Rotate " + m_RotateData);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, Point3d rotateData)
        {
            // The two-argument overload always rotates.
            BindParams(receiver, rotateData, true);
        }

        public void BindParams(Scene receiver, Point3d rotateData, bool doRotate)
        {
            if (rotateData == null)
            {
                throw new ArgumentNullException("rotateData");
            }
            m_RotateData = rotateData;
            m_doRotate = doRotate;
            this.receiver = receiver;
            Stack = receiver.MainCS;
        }
        #endregion
    }


    public class ConcreteCommandPan : CommandWithCheckerForIgnore
    {
        Scene receiver;
        Point3d m_PanData;
        bool m_doPan;

        #region implementations

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute
                    && receiver != null
                    && receiver.View != null
                    && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None;
            }
        }
        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            if (m_doPan)
            {
                // Assigns the result of m_PanData.GetCopy() to CameraPosition on the current view
                // instead of replacing the view. With doPan false, the view is left as it was and
                // the result is still OK.
                receiver.View.CameraPosition = m_PanData.GetCopy();
            }
            return new CommandResult(CommandResultEnum.OK, "Pan " + m_PanData);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, Point3d PanData)
        {
            BindParams(receiver, PanData, true);
        }

        public void BindParams(Scene receiver, Point3d PanData, bool doPan)
        {
            if (PanData == null)
            {
                throw new ArgumentNullException("PanData");
            }
            m_PanData = PanData;
            m_doPan = doPan;
            this.receiver = receiver;
            Stack = receiver.MainCS;
        }
        #endregion
    }

    public class ConcreteCommandChangeIsotermValues : CommandWithCheckerForIgnore
    {
        Scene receiver;
        bool m_firstColorShift;
        float m_value;

        #region implementations

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        public override bool CanExecute
        {
            get
            {
                // Same view and status checks as the palette command, without comparing any value
                // with the view.
                return base.CanExecute
                    && receiver != null
                    && receiver.View != null
                   && (receiver.View.SceneDrawType == SceneView.eSceneDrawType.Temperature || receiver.View.SceneDrawType == SceneView.eSceneDrawType.Inaccuracy)
                   && receiver.Construction.Status != Model.Construction.eStatus.Unknown
                    ;
            }
        }
        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            return new CommandResult(CommandResultEnum.OK, "ChangeIsotermValues " + m_firstColorShift + " " + m_value);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, bool firstColorShift, float value)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            this.receiver = receiver;
            m_firstColorShift = firstColorShift;
            m_value = value;
            Stack = receiver.MainCS;
        }
        #endregion
    }

    public class ConcreteCommandDoMouseAction : CommandWithCheckerForIgnore
    {
        Scene receiver;
        int m_X;
        int m_Y;

        #region implementations

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute
                    && receiver != null
                    && receiver.View != null
                    && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None
                    && receiver.Construction != null;
            }
        }
        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            receiver.View.SuspendChanged();
            // Pick receives the coordinates given to BindParams. The nullable index it returns is
            // stored as the selection as it is, including null or a negative value.
            int? p = receiver.OpenGL.Pick(m_X, m_Y);
            receiver.View.SelectedPolygonIndex = p;
            // With int? operands, p > -1 is a lifted comparison that is false when p is null. For
            // example, a pick of 5 stores GetFaceCoord(m_X, m_Y), while a pick of -1 or null
            // clears LastClickCoordinate.
            if (p > -1 && p != null)
            {
                receiver.View.LastClickCoordinate = receiver.OpenGL.GetFaceCoord(m_X, m_Y);
            }
            else
            {
                receiver.View.LastClickCoordinate = null;
            }
            // The selection and click coordinate are both written between SuspendChanged and
            // ResumeChanged on the same view object.
            receiver.View.ResumeChanged();
            return new CommandResult(CommandResultEnum.OK, "DoMouseAction x:" + m_X + " y:" + m_Y);
        }
        #endregion

        #region params

        public void BindParams(Scene receiver, int x, int y)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            m_X = x;
            m_Y = y;
            this.receiver = receiver;
            Stack = receiver.MainCS;
        }
        #endregion
    }

    public class ConcreteCommandCheckUpdates : CommandWithCheckerForIgnore
    {
        /// <summary>
        /// Controls which outcomes of the check produce a dialog; the handling in wb_Navigated
        /// below applies it.
        /// </summary>
        public enum eAnswerMode { SilentAlways, MessageAlways, SilentIfNoUpdates }

        eAnswerMode m_answerMode;

        #region implementations

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute;
            }
        }
        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            System.Windows.Forms.WebBrowser wb = new System.Windows.Forms.WebBrowser();
            wb.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(wb_Navigated);
            // Navigate starts an asynchronous request carrying the encoded identification info as
            // the d parameter. The answer is handled later in wb_Navigated, so the OK returned
            // here only means the request was started.
            wb.Navigate("http://updates.example/Upd641532/getVersion.php?d="
                + new Temper.Controller.Identification().GetAllInfoEncoded);
            return new CommandResult(CommandResultEnum.OK, "CheckUpdates");
        }

        void wb_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            if (sender is System.Windows.Forms.WebBrowser)
            {
                string t = ((System.Windows.Forms.WebBrowser)sender).DocumentText;
                bool ok = true;
                bool needUpdate = false;
                if (t != null && t.Contains("version=\""))
                {
                    t = t.Substring(t.IndexOf("version=\"") + 9);
                    t = t.Substring(0, t.IndexOf("\""));
                    string[] ver = t.Split('.');
                    string[] myVer = System.Windows.Forms.Application.ProductVersion.Split('.');
                    if (ver.Length == 4)
                    {
                        ok = false;
                        int tt = 0;
                        foreach (string s in ver)
                        {
                            if (!int.TryParse(s, out tt))
                            {
                                ok = true;
                                break;
                            }
                        }
                        if (!ok)
                        {
                            if (ver[0] != myVer[0] || ver[1] != myVer[1])
                            {
                                needUpdate = true;
                            }
                        }
                    }
                }
                // MessageAlways reports all three outcomes, SilentIfNoUpdates only offers an
                // available update, and SilentAlways shows nothing. Only a Yes answer opens the
                // download page, which again passes the encoded identification.
                if (!ok)
                {
                    if (needUpdate)
                    {
                        if (m_answerMode == eAnswerMode.MessageAlways || m_answerMode == eAnswerMode.SilentIfNoUpdates)
                        {
                            if (System.Windows.Forms.MessageBox.Show("Доступна новая версия программы. Перейти на сайт для загрузки?"
                                , "Обновление Temper-3D", System.Windows.Forms.MessageBoxButtons.YesNoCancel)
                                == System.Windows.Forms.DialogResult.Yes)
                            {
                                System.Diagnostics.Process.Start("http://updates.example/index.php?url=download&key="
                                    + new Temper.Controller.Identification().GetAllInfoEncoded);
                            }
                        }
                    }
                    else
                    {
                        if (m_answerMode == eAnswerMode.MessageAlways)
                        {
                            System.Windows.Forms.MessageBox.Show("У вас самая новая версия программы. (" + System.Windows.Forms.Application.ProductVersion + ")");
                        }
                    }
                }
                else
                {
                    if (m_answerMode == eAnswerMode.MessageAlways)
                    {
                        System.Windows.Forms.MessageBox.Show("Сервер проверки обновлений недоступен.");
                    }
                }
            }
            else
            {
                throw new Exception("sender is not WebBrowser");
            }
        }
        #endregion

        #region params

        public void BindParams(CommandsStack receiver, eAnswerMode answerMode)
        {
            if (receiver == null)
            {
                throw new ArgumentNullException("receiver");
            }
            // The command needs no Scene; taking the stack directly is what makes base.CanExecute
            // true.
            Stack = receiver;
            m_answerMode = answerMode;
        }
        #endregion
    }

    public class ConcreteCommandZoom : CommandWithCheckerForIgnore
    {
        Scene receiver;
        bool? Increment;
        int? ZoomIndex;

        #region implementations

        public override EUnExecuteType SupportUnExecute
        {
            get { return EUnExecuteType.Ignore; }
        }

        public override bool CanExecute
        {
            get
            {
                // Compares the clamped target with the current index, so a zoom step at either end
                // of the range is refused rather than re-applying the same level.
                return base.CanExecute
                    && receiver != null
                    && receiver.View != null
                    && receiver.View.SceneDrawType != SceneView.eSceneDrawType.None
                    && GetZoomIndex != receiver.View.ZoomIndex;
            }
        }

        /// <summary>
        /// Returns either the absolute ZoomIndex or the current index moved by one, where Increment
        /// true lowers the index and false raises it. The result is clamped to
        /// 0..ZoomLevelInfo.Length-1. For example, with 5 levels and a current index of 0,
        /// Increment true gives -1, clamped to 0. ZoomIndex 9 gives 4.
        /// </summary>
        public int GetZoomIndex
        {
            get
            {
                int v;
                if (ZoomIndex.HasValue)
                {
                    v = ZoomIndex.Value;
                }
                else if (Increment.HasValue)
                {
                    v = receiver.View.ZoomIndex;
                    if (Increment.Value)
                    {
                        v = v - 1;
                    }
                    else
                    {
                        v = v + 1;
                    }
                }
                else
                {
                    throw new Exception("ZoomIndex and Increment cannot be null together");
                }
                return System.Math.Min(System.Math.Max(0, v), receiver.ZoomLevelInfo.Length - 1);
            }
        }
        #endregion

        #region body
        protected override CommandResult ExecuteBody()
        {
            SceneView s = receiver.View.GetCopy();
            // GetZoomIndex is evaluated again here against the view that is still current, so a
            // step is relative to that view, not to the view at binding time.
            s.ZoomIndex = GetZoomIndex;
            receiver.View = s;
            return new CommandResult(CommandResultEnum.OK, "Zoom " + receiver.View.ZoomIndex);
        }

        #endregion

        #region params

        public void BindParams(Scene receiver, bool? increment, int? zoomindex)
        {
            // An exclusive or: exactly one of increment and zoomindex must have a value, so
            // passing both and passing neither are rejected alike.
            if ((increment.HasValue && !zoomindex.HasValue)
                || (!increment.HasValue && zoomindex.HasValue))
            {
                this.receiver = receiver;
                ZoomIndex = zoomindex;
                Increment = increment;
                Stack = receiver.MainCS;
            }
            else
            {
                throw new Exception("ZoomIndex and Increment cannot be null together");
            }
        }
        #endregion
    }
}
