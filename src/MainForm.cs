/*
 * Main window: once the designer has built its controls, it ties a Scene to grControl and a
 * VisualItemsManager to that Scene, and its Help menu runs the update check.
 */
using System;
using System.Windows.Forms;
using Temper.Commands;
using Temper.Controller;
using Temper.View;

namespace Temper
{
    public partial class MainForm : Form
    {
        Scene m_scene;
        VisualItemsManager m_visualItemsManager;

        public MainForm()
        {
            InitializeComponent();
            // This needs grControl, which InitializeComponent creates.
            m_scene = Scene.Instance(grControl);
            m_visualItemsManager = new VisualItemsManager(m_scene, this);
        }

        private void tsmiHelpCheckUpdates_Click(object sender, EventArgs e)
        {
            ConcreteCommandCheckUpdates checkUpdates = new ConcreteCommandCheckUpdates();
            checkUpdates.BindParams(m_scene.MainCS, ConcreteCommandCheckUpdates.eAnswerMode.MessageAlways);
            checkUpdates.CreateCommandAndExecute();
        }
    }
}
