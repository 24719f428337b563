namespace Temper
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelpCheckUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsUndo = new System.Windows.Forms.ToolStripButton();
            this.tsRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsZoom = new System.Windows.Forms.ToolStripComboBox();
            this.tsZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsMode = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCaptureImage = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tsCoord = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsTemerature = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDistance = new System.Windows.Forms.ToolStripStatusLabel();
            this.grControl = new GRV11.GRControl();
            this.pnlSide = new System.Windows.Forms.Panel();
            this.gbModel = new System.Windows.Forms.GroupBox();
            this.gbColors = new System.Windows.Forms.GroupBox();
            this.gbWire = new System.Windows.Forms.GroupBox();
            this.pnlFirstColor = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblKnots = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSmallObjects = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPoligonsOnSurface = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblX = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblZ = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblMinTemp = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblMaxTemp = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblR0 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.rbIronHi = new System.Windows.Forms.RadioButton();
            this.rbRain = new System.Windows.Forms.RadioButton();
            this.rbRainHi = new System.Windows.Forms.RadioButton();
            this.rbGrey = new System.Windows.Forms.RadioButton();
            this.cbSoftIsoterm = new System.Windows.Forms.CheckBox();
            this.cbShowLegenda = new System.Windows.Forms.CheckBox();
            this.rbWNone = new System.Windows.Forms.RadioButton();
            this.rbWWireFrame = new System.Windows.Forms.RadioButton();
            this.rbWPointFrame = new System.Windows.Forms.RadioButton();
            this.label33 = new System.Windows.Forms.Label();
            this.tbWAlpha = new System.Windows.Forms.TrackBar();
            this.label34 = new System.Windows.Forms.Label();
            this.tbWWidth = new System.Windows.Forms.TrackBar();
            this.lblFirstColor = new System.Windows.Forms.Label();
            this.nudFirstColor = new System.Windows.Forms.NumericUpDown();
            this.tbFirstColor = new System.Windows.Forms.TrackBar();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbWAlpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbWWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFirstColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFirstColor)).BeginInit();
            this.pnlSide.SuspendLayout();
            this.gbModel.SuspendLayout();
            this.gbColors.SuspendLayout();
            this.gbWire.SuspendLayout();
            this.pnlFirstColor.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiEdit,
            this.tsmiHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFileOpen,
            this.tsmiFileClose,
            this.toolStripSeparator1,
            this.tsmiFileQuit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(60, 20);
            this.tsmiFile.Text = "&Файл";
            // 
            // tsmiFileOpen
            // 
            this.tsmiFileOpen.Name = "tsmiFileOpen";
            this.tsmiFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tsmiFileOpen.Size = new System.Drawing.Size(200, 22);
            this.tsmiFileOpen.Text = "&Открыть...";
            // 
            // tsmiFileClose
            // 
            this.tsmiFileClose.Name = "tsmiFileClose";
            this.tsmiFileClose.Size = new System.Drawing.Size(200, 22);
            this.tsmiFileClose.Text = "&Закрыть";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(200, 6);
            // 
            // tsmiFileQuit
            // 
            this.tsmiFileQuit.Name = "tsmiFileQuit";
            this.tsmiFileQuit.Size = new System.Drawing.Size(200, 22);
            this.tsmiFileQuit.Text = "&Выход";
            // 
            // tsmiEdit
            // 
            this.tsmiEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEditUndo,
            this.tsmiEditRedo});
            this.tsmiEdit.Name = "tsmiEdit";
            this.tsmiEdit.Size = new System.Drawing.Size(60, 20);
            this.tsmiEdit.Text = "&Правка";
            // 
            // tsmiEditUndo
            // 
            this.tsmiEditUndo.Name = "tsmiEditUndo";
            this.tsmiEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.tsmiEditUndo.Size = new System.Drawing.Size(200, 22);
            this.tsmiEditUndo.Text = "&Отменить";
            // 
            // tsmiEditRedo
            // 
            this.tsmiEditRedo.Name = "tsmiEditRedo";
            this.tsmiEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.tsmiEditRedo.Size = new System.Drawing.Size(200, 22);
            this.tsmiEditRedo.Text = "&Повторить";
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHelpCheckUpdates});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(60, 20);
            this.tsmiHelp.Text = "&Справка";
            // 
            // tsmiHelpCheckUpdates
            // 
            this.tsmiHelpCheckUpdates.Name = "tsmiHelpCheckUpdates";
            this.tsmiHelpCheckUpdates.Size = new System.Drawing.Size(200, 22);
            this.tsmiHelpCheckUpdates.Text = "Проверить &обновления";
            this.tsmiHelpCheckUpdates.Click += new System.EventHandler(this.tsmiHelpCheckUpdates_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsUndo,
            this.tsRedo,
            this.toolStripSeparator2,
            this.tsZoomOut,
            this.tsZoom,
            this.tsZoomIn,
            this.toolStripSeparator3,
            this.tsMode,
            this.toolStripSeparator4,
            this.tsCaptureImage});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1000, 25);
            this.toolStrip.TabIndex = 1;
            // 
            // tsUndo
            // 
            this.tsUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsUndo.Name = "tsUndo";
            this.tsUndo.Size = new System.Drawing.Size(70, 22);
            this.tsUndo.Text = "Отменить";
            // 
            // tsRedo
            // 
            this.tsRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsRedo.Name = "tsRedo";
            this.tsRedo.Size = new System.Drawing.Size(70, 22);
            this.tsRedo.Text = "Повторить";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsZoomOut
            // 
            this.tsZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsZoomOut.Name = "tsZoomOut";
            this.tsZoomOut.Size = new System.Drawing.Size(70, 22);
            this.tsZoomOut.Text = "Уменьшить";
            // 
            // tsZoom
            // 
            this.tsZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsZoom.Name = "tsZoom";
            this.tsZoom.Size = new System.Drawing.Size(90, 25);
            this.tsZoom.ToolTipText = "Масштаб";
            // 
            // tsZoomIn
            // 
            this.tsZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsZoomIn.Name = "tsZoomIn";
            this.tsZoomIn.Size = new System.Drawing.Size(70, 22);
            this.tsZoomIn.Text = "Увеличить";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsMode
            // 
            this.tsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsMode.Items.AddRange(new object[] {
            "Дискретизация",
            "Характеристики",
            "Граничные условия",
            "Температура",
            "Погрешность"});
            this.tsMode.Name = "tsMode";
            this.tsMode.Size = new System.Drawing.Size(140, 25);
            this.tsMode.ToolTipText = "Режим";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsCaptureImage
            // 
            this.tsCaptureImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsCaptureImage.Name = "tsCaptureImage";
            this.tsCaptureImage.Size = new System.Drawing.Size(70, 22);
            this.tsCaptureImage.Text = "Снимок";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCoord,
            this.tsTemerature,
            this.tsDistance});
            this.statusStrip.Location = new System.Drawing.Point(0, 678);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip.TabIndex = 3;
            // 
            // tsCoord
            // 
            this.tsCoord.Name = "tsCoord";
            this.tsCoord.Size = new System.Drawing.Size(0, 17);
            // 
            // tsTemerature
            // 
            this.tsTemerature.Name = "tsTemerature";
            this.tsTemerature.Size = new System.Drawing.Size(0, 17);
            // 
            // tsDistance
            // 
            this.tsDistance.Name = "tsDistance";
            this.tsDistance.Size = new System.Drawing.Size(0, 17);
            // 
            // grControl
            // 
            this.grControl.AllowDrop = true;
            this.grControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grControl.Location = new System.Drawing.Point(0, 49);
            this.grControl.Name = "grControl";
            this.grControl.Size = new System.Drawing.Size(755, 629);
            this.grControl.TabIndex = 4;
            // 
            // gbModel
            // 
            this.gbModel.Controls.Add(this.label1);
            this.gbModel.Controls.Add(this.lblKnots);
            this.gbModel.Controls.Add(this.label2);
            this.gbModel.Controls.Add(this.lblSmallObjects);
            this.gbModel.Controls.Add(this.label3);
            this.gbModel.Controls.Add(this.lblPoligonsOnSurface);
            this.gbModel.Controls.Add(this.label4);
            this.gbModel.Controls.Add(this.lblX);
            this.gbModel.Controls.Add(this.label5);
            this.gbModel.Controls.Add(this.lblY);
            this.gbModel.Controls.Add(this.label6);
            this.gbModel.Controls.Add(this.lblZ);
            this.gbModel.Controls.Add(this.label7);
            this.gbModel.Controls.Add(this.lblMinTemp);
            this.gbModel.Controls.Add(this.label8);
            this.gbModel.Controls.Add(this.lblMaxTemp);
            this.gbModel.Controls.Add(this.label9);
            this.gbModel.Controls.Add(this.lblR0);
            this.gbModel.Controls.Add(this.label10);
            this.gbModel.Controls.Add(this.label13);
            this.gbModel.Controls.Add(this.label14);
            this.gbModel.Controls.Add(this.label15);
            this.gbModel.Controls.Add(this.label16);
            this.gbModel.Controls.Add(this.label11);
            this.gbModel.Controls.Add(this.label17);
            this.gbModel.Controls.Add(this.label18);
            this.gbModel.Controls.Add(this.label19);
            this.gbModel.Controls.Add(this.label20);
            this.gbModel.Controls.Add(this.label12);
            this.gbModel.Controls.Add(this.label22);
            this.gbModel.Controls.Add(this.label21);
            this.gbModel.Controls.Add(this.label24);
            this.gbModel.Controls.Add(this.label25);
            this.gbModel.Controls.Add(this.label26);
            this.gbModel.Controls.Add(this.label27);
            this.gbModel.Controls.Add(this.label28);
            this.gbModel.Controls.Add(this.label23);
            this.gbModel.Controls.Add(this.label30);
            this.gbModel.Controls.Add(this.label31);
            this.gbModel.Controls.Add(this.label32);
            this.gbModel.Location = new System.Drawing.Point(5, 5);
            this.gbModel.Name = "gbModel";
            this.gbModel.Size = new System.Drawing.Size(212, 347);
            this.gbModel.TabIndex = 0;
            this.gbModel.TabStop = false;
            this.gbModel.Text = "Модель";
            // 
            // gbColors
            // 
            this.gbColors.Controls.Add(this.rbIronHi);
            this.gbColors.Controls.Add(this.rbRain);
            this.gbColors.Controls.Add(this.rbRainHi);
            this.gbColors.Controls.Add(this.rbGrey);
            this.gbColors.Controls.Add(this.cbSoftIsoterm);
            this.gbColors.Controls.Add(this.cbShowLegenda);
            this.gbColors.Location = new System.Drawing.Point(5, 357);
            this.gbColors.Name = "gbColors";
            this.gbColors.Size = new System.Drawing.Size(212, 154);
            this.gbColors.TabIndex = 1;
            this.gbColors.TabStop = false;
            this.gbColors.Text = "Цвета";
            // 
            // gbWire
            // 
            this.gbWire.Controls.Add(this.rbWNone);
            this.gbWire.Controls.Add(this.rbWWireFrame);
            this.gbWire.Controls.Add(this.rbWPointFrame);
            this.gbWire.Controls.Add(this.label33);
            this.gbWire.Controls.Add(this.tbWAlpha);
            this.gbWire.Controls.Add(this.label34);
            this.gbWire.Controls.Add(this.tbWWidth);
            this.gbWire.Location = new System.Drawing.Point(5, 516);
            this.gbWire.Name = "gbWire";
            this.gbWire.Size = new System.Drawing.Size(212, 184);
            this.gbWire.TabIndex = 2;
            this.gbWire.TabStop = false;
            this.gbWire.Text = "Каркас";
            // 
            // pnlFirstColor
            // 
            this.pnlFirstColor.Controls.Add(this.lblFirstColor);
            this.pnlFirstColor.Controls.Add(this.nudFirstColor);
            this.pnlFirstColor.Controls.Add(this.tbFirstColor);
            this.pnlFirstColor.Location = new System.Drawing.Point(5, 705);
            this.pnlFirstColor.Name = "pnlFirstColor";
            this.pnlFirstColor.Size = new System.Drawing.Size(212, 60);
            this.pnlFirstColor.TabIndex = 3;
            // 
            // pnlSide
            // 
            this.pnlSide.AutoScroll = true;
            this.pnlSide.Controls.Add(this.gbModel);
            this.pnlSide.Controls.Add(this.gbColors);
            this.pnlSide.Controls.Add(this.gbWire);
            this.pnlSide.Controls.Add(this.pnlFirstColor);
            this.pnlSide.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSide.Location = new System.Drawing.Point(755, 49);
            this.pnlSide.Name = "pnlSide";
            this.pnlSide.Size = new System.Drawing.Size(245, 629);
            this.pnlSide.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 18);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Узлы:";
            // 
            // lblKnots
            // 
            this.lblKnots.AutoSize = true;
            this.lblKnots.Location = new System.Drawing.Point(130, 18);
            this.lblKnots.Name = "lblKnots";
            this.lblKnots.TabIndex = 1;
            this.lblKnots.Text = "0123";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 35);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Объёмы:";
            // 
            // lblSmallObjects
            // 
            this.lblSmallObjects.AutoSize = true;
            this.lblSmallObjects.Location = new System.Drawing.Point(130, 35);
            this.lblSmallObjects.Name = "lblSmallObjects";
            this.lblSmallObjects.TabIndex = 3;
            this.lblSmallObjects.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 52);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Грани на поверхности:";
            // 
            // lblPoligonsOnSurface
            // 
            this.lblPoligonsOnSurface.AutoSize = true;
            this.lblPoligonsOnSurface.Location = new System.Drawing.Point(130, 52);
            this.lblPoligonsOnSurface.Name = "lblPoligonsOnSurface";
            this.lblPoligonsOnSurface.TabIndex = 5;
            this.lblPoligonsOnSurface.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 69);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Размер X:";
            // 
            // lblX
            // 
            this.lblX.AutoSize = true;
            this.lblX.Location = new System.Drawing.Point(130, 69);
            this.lblX.Name = "lblX";
            this.lblX.TabIndex = 7;
            this.lblX.Text = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 86);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Размер Y:";
            // 
            // lblY
            // 
            this.lblY.AutoSize = true;
            this.lblY.Location = new System.Drawing.Point(130, 86);
            this.lblY.Name = "lblY";
            this.lblY.TabIndex = 9;
            this.lblY.Text = "";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 103);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Размер Z:";
            // 
            // lblZ
            // 
            this.lblZ.AutoSize = true;
            this.lblZ.Location = new System.Drawing.Point(130, 103);
            this.lblZ.Name = "lblZ";
            this.lblZ.TabIndex = 11;
            this.lblZ.Text = "";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 120);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "Мин. температура:";
            // 
            // lblMinTemp
            // 
            this.lblMinTemp.AutoSize = true;
            this.lblMinTemp.Location = new System.Drawing.Point(130, 120);
            this.lblMinTemp.Name = "lblMinTemp";
            this.lblMinTemp.TabIndex = 13;
            this.lblMinTemp.Text = "";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 137);
            this.label8.Name = "label8";
            this.label8.TabIndex = 14;
            this.label8.Text = "Макс. температура:";
            // 
            // lblMaxTemp
            // 
            this.lblMaxTemp.AutoSize = true;
            this.lblMaxTemp.Location = new System.Drawing.Point(130, 137);
            this.lblMaxTemp.Name = "lblMaxTemp";
            this.lblMaxTemp.TabIndex = 15;
            this.lblMaxTemp.Text = "";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 154);
            this.label9.Name = "label9";
            this.label9.TabIndex = 16;
            this.label9.Text = "Ro:";
            // 
            // lblR0
            // 
            this.lblR0.AutoSize = true;
            this.lblR0.Location = new System.Drawing.Point(130, 154);
            this.lblR0.Name = "lblR0";
            this.lblR0.TabIndex = 17;
            this.lblR0.Text = "";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 171);
            this.label10.Name = "label10";
            this.label10.TabIndex = 18;
            this.label10.Text = "Узел мин. темп.:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(130, 171);
            this.label13.Name = "label13";
            this.label13.TabIndex = 19;
            this.label13.Text = "";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 188);
            this.label14.Name = "label14";
            this.label14.TabIndex = 20;
            this.label14.Text = "";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(80, 188);
            this.label15.Name = "label15";
            this.label15.TabIndex = 21;
            this.label15.Text = "";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(148, 188);
            this.label16.Name = "label16";
            this.label16.TabIndex = 22;
            this.label16.Text = "";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 205);
            this.label11.Name = "label11";
            this.label11.TabIndex = 23;
            this.label11.Text = "Узел макс. темп.:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(130, 205);
            this.label17.Name = "label17";
            this.label17.TabIndex = 24;
            this.label17.Text = "";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 222);
            this.label18.Name = "label18";
            this.label18.TabIndex = 25;
            this.label18.Text = "";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(80, 222);
            this.label19.Name = "label19";
            this.label19.TabIndex = 26;
            this.label19.Text = "";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(148, 222);
            this.label20.Name = "label20";
            this.label20.TabIndex = 27;
            this.label20.Text = "";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 239);
            this.label12.Name = "label12";
            this.label12.TabIndex = 28;
            this.label12.Text = "Макс. погрешность:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(130, 239);
            this.label22.Name = "label22";
            this.label22.TabIndex = 29;
            this.label22.Text = "";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 256);
            this.label21.Name = "label21";
            this.label21.TabIndex = 30;
            this.label21.Text = "Грань:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(130, 256);
            this.label24.Name = "label24";
            this.label24.TabIndex = 31;
            this.label24.Text = "";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(12, 273);
            this.label25.Name = "label25";
            this.label25.TabIndex = 32;
            this.label25.Text = "";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(80, 273);
            this.label26.Name = "label26";
            this.label26.TabIndex = 33;
            this.label26.Text = "";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(148, 273);
            this.label27.Name = "label27";
            this.label27.TabIndex = 34;
            this.label27.Text = "";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(12, 290);
            this.label28.Name = "label28";
            this.label28.TabIndex = 35;
            this.label28.Text = "";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 307);
            this.label23.Name = "label23";
            this.label23.TabIndex = 36;
            this.label23.Text = "Слепки:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(12, 324);
            this.label30.Name = "label30";
            this.label30.TabIndex = 37;
            this.label30.Text = "";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(80, 324);
            this.label31.Name = "label31";
            this.label31.TabIndex = 38;
            this.label31.Text = "";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(148, 324);
            this.label32.Name = "label32";
            this.label32.TabIndex = 39;
            this.label32.Text = "";
            // 
            // rbIronHi
            // 
            this.rbIronHi.AutoSize = true;
            this.rbIronHi.Location = new System.Drawing.Point(6, 18);
            this.rbIronHi.Name = "rbIronHi";
            this.rbIronHi.TabIndex = 1;
            this.rbIronHi.Tag = "IronHi";
            this.rbIronHi.Text = "Железо";
            this.rbIronHi.UseVisualStyleBackColor = true;
            // 
            // rbRain
            // 
            this.rbRain.AutoSize = true;
            this.rbRain.Location = new System.Drawing.Point(6, 40);
            this.rbRain.Name = "rbRain";
            this.rbRain.TabIndex = 2;
            this.rbRain.Tag = "Rain";
            this.rbRain.Text = "Радуга";
            this.rbRain.UseVisualStyleBackColor = true;
            // 
            // rbRainHi
            // 
            this.rbRainHi.AutoSize = true;
            this.rbRainHi.Location = new System.Drawing.Point(6, 62);
            this.rbRainHi.Name = "rbRainHi";
            this.rbRainHi.TabIndex = 3;
            this.rbRainHi.Tag = "RainHi";
            this.rbRainHi.Text = "Контрастная радуга";
            this.rbRainHi.UseVisualStyleBackColor = true;
            // 
            // rbGrey
            // 
            this.rbGrey.AutoSize = true;
            this.rbGrey.Location = new System.Drawing.Point(6, 84);
            this.rbGrey.Name = "rbGrey";
            this.rbGrey.TabIndex = 4;
            this.rbGrey.Tag = "Grey";
            this.rbGrey.Text = "Оттенки серого";
            this.rbGrey.UseVisualStyleBackColor = true;
            // 
            // cbSoftIsoterm
            // 
            this.cbSoftIsoterm.AutoSize = true;
            this.cbSoftIsoterm.Location = new System.Drawing.Point(6, 106);
            this.cbSoftIsoterm.Name = "cbSoftIsoterm";
            this.cbSoftIsoterm.TabIndex = 5;
            this.cbSoftIsoterm.Text = "Плавные изотермы";
            this.cbSoftIsoterm.UseVisualStyleBackColor = true;
            // 
            // cbShowLegenda
            // 
            this.cbShowLegenda.AutoSize = true;
            this.cbShowLegenda.Location = new System.Drawing.Point(6, 128);
            this.cbShowLegenda.Name = "cbShowLegenda";
            this.cbShowLegenda.TabIndex = 6;
            this.cbShowLegenda.Text = "Легенда";
            this.cbShowLegenda.UseVisualStyleBackColor = true;
            // 
            // rbWNone
            // 
            this.rbWNone.AutoSize = true;
            this.rbWNone.Location = new System.Drawing.Point(6, 18);
            this.rbWNone.Name = "rbWNone";
            this.rbWNone.TabIndex = 1;
            this.rbWNone.Tag = "None";
            this.rbWNone.Text = "Нет";
            this.rbWNone.UseVisualStyleBackColor = true;
            // 
            // rbWWireFrame
            // 
            this.rbWWireFrame.AutoSize = true;
            this.rbWWireFrame.Location = new System.Drawing.Point(6, 40);
            this.rbWWireFrame.Name = "rbWWireFrame";
            this.rbWWireFrame.TabIndex = 2;
            this.rbWWireFrame.Tag = "WireFrame";
            this.rbWWireFrame.Text = "Сетка";
            this.rbWWireFrame.UseVisualStyleBackColor = true;
            // 
            // rbWPointFrame
            // 
            this.rbWPointFrame.AutoSize = true;
            this.rbWPointFrame.Location = new System.Drawing.Point(6, 62);
            this.rbWPointFrame.Name = "rbWPointFrame";
            this.rbWPointFrame.TabIndex = 3;
            this.rbWPointFrame.Tag = "PointFrame";
            this.rbWPointFrame.Text = "Точки";
            this.rbWPointFrame.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(6, 84);
            this.label33.Name = "label33";
            this.label33.TabIndex = 4;
            this.label33.Text = "Прозрачность:";
            // 
            // tbWAlpha
            // 
            this.tbWAlpha.AutoSize = false;
            this.tbWAlpha.Location = new System.Drawing.Point(6, 100);
            this.tbWAlpha.Maximum = 255;
            this.tbWAlpha.Name = "tbWAlpha";
            this.tbWAlpha.Size = new System.Drawing.Size(200, 30);
            this.tbWAlpha.TabIndex = 5;
            this.tbWAlpha.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(6, 132);
            this.label34.Name = "label34";
            this.label34.TabIndex = 6;
            this.label34.Text = "Толщина:";
            // 
            // tbWWidth
            // 
            this.tbWWidth.AutoSize = false;
            this.tbWWidth.Location = new System.Drawing.Point(6, 148);
            this.tbWWidth.Maximum = 10;
            this.tbWWidth.Name = "tbWWidth";
            this.tbWWidth.Size = new System.Drawing.Size(200, 30);
            this.tbWWidth.TabIndex = 7;
            this.tbWWidth.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // lblFirstColor
            // 
            this.lblFirstColor.AutoSize = true;
            this.lblFirstColor.Location = new System.Drawing.Point(3, 6);
            this.lblFirstColor.Name = "lblFirstColor";
            this.lblFirstColor.TabIndex = 0;
            this.lblFirstColor.Text = "Первый цвет: {0}";
            // 
            // nudFirstColor
            // 
            this.nudFirstColor.Location = new System.Drawing.Point(130, 3);
            this.nudFirstColor.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudFirstColor.Name = "nudFirstColor";
            this.nudFirstColor.Size = new System.Drawing.Size(76, 20);
            this.nudFirstColor.TabIndex = 1;
            // 
            // tbFirstColor
            // 
            this.tbFirstColor.AutoSize = false;
            this.tbFirstColor.Location = new System.Drawing.Point(3, 28);
            this.tbFirstColor.Maximum = 100;
            this.tbFirstColor.Name = "tbFirstColor";
            this.tbFirstColor.Size = new System.Drawing.Size(203, 30);
            this.tbFirstColor.TabIndex = 2;
            this.tbFirstColor.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.grControl);
            this.Controls.Add(this.pnlSide);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "Temper 3D 14.07";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbWAlpha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbWWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFirstColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFirstColor)).EndInit();
            this.pnlSide.ResumeLayout(false);
            this.gbModel.ResumeLayout(false);
            this.gbModel.PerformLayout();
            this.gbColors.ResumeLayout(false);
            this.gbColors.PerformLayout();
            this.gbWire.ResumeLayout(false);
            this.gbWire.PerformLayout();
            this.pnlFirstColor.ResumeLayout(false);
            this.pnlFirstColor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileQuit;
        private System.Windows.Forms.ToolStripMenuItem tsmiEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditUndo;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditRedo;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpCheckUpdates;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tsUndo;
        private System.Windows.Forms.ToolStripButton tsRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsZoomOut;
        private System.Windows.Forms.ToolStripComboBox tsZoom;
        private System.Windows.Forms.ToolStripButton tsZoomIn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripComboBox tsMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsCaptureImage;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel tsCoord;
        private System.Windows.Forms.ToolStripStatusLabel tsTemerature;
        private System.Windows.Forms.ToolStripStatusLabel tsDistance;
        private GRV11.GRControl grControl;
        private System.Windows.Forms.Panel pnlSide;
        private System.Windows.Forms.GroupBox gbModel;
        private System.Windows.Forms.GroupBox gbColors;
        private System.Windows.Forms.GroupBox gbWire;
        private System.Windows.Forms.Panel pnlFirstColor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblKnots;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblSmallObjects;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblPoligonsOnSurface;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblZ;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblMinTemp;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblMaxTemp;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblR0;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.RadioButton rbIronHi;
        private System.Windows.Forms.RadioButton rbRain;
        private System.Windows.Forms.RadioButton rbRainHi;
        private System.Windows.Forms.RadioButton rbGrey;
        private System.Windows.Forms.CheckBox cbSoftIsoterm;
        private System.Windows.Forms.CheckBox cbShowLegenda;
        private System.Windows.Forms.RadioButton rbWNone;
        private System.Windows.Forms.RadioButton rbWWireFrame;
        private System.Windows.Forms.RadioButton rbWPointFrame;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TrackBar tbWAlpha;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TrackBar tbWWidth;
        private System.Windows.Forms.Label lblFirstColor;
        private System.Windows.Forms.NumericUpDown nudFirstColor;
        private System.Windows.Forms.TrackBar tbFirstColor;
    }
}
