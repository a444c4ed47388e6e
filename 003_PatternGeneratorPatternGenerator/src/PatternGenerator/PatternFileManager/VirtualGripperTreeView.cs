/*
 * Shows the virtual grippers of one gripper as an editable tree and keeps the tree in step with
 * the typed data set held by a PatternFileManager. UpdateVirtualGrippersList and
 * AddVirtualGripperNode build four levels from the VirtualGripper, GripperZone, ZoneGripArea and
 * ZoneSensor tables: virtual gripper, zone, a grip areas and a sensors container, and the ID
 * leaves under those containers. Each node's Name holds a localized kind string and its Tag holds
 * the row ID. A right-click builds a context menu from that Name, and the chosen command changes
 * the data set through the manager first and then patches the tree. Initialize (or SetGUIStrings)
 * and SetDataManager must run before the tree is filled or clicked, because the kind strings and
 * the manager start out null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Data;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// SelectedGripperID scopes every query and every data-set change made from the context menu,
    /// so it must name the gripper whose virtual grippers are shown. UpdateVirtualGrippersList
    /// takes its gripper ID as a separate argument and does not set this field.
    /// </summary>
    public class VirtualGripperTreeView : TreeView
    {
        /// <summary>
        /// Set by SetGUIStrings and reused by the handlers to look up menu texts, prompts and error
        /// messages at the moment they are needed.
        /// </summary>
        private ResourceManager resources;
        private CultureInfo culture;
        /// <summary>
        /// When true, a right-click acts only on the sensors container and on sensor leaves, and
        /// clicks on empty space are ignored.
        /// </summary>
        private bool enableSensorOnly = false;
        /// <summary>
        /// Gripper whose rows the menu commands read and change. A value of 0 or less hides the add
        /// and clear menu on empty space.
        /// </summary>
        private int selectedGripperID;
        /// <summary>
        /// One-shot permit. RenameVirtualGripperNode sets it and BeforeLabelEdit clears it, so only
        /// an edit started from the Rename command gets past BeforeLabelEdit.
        /// </summary>
        private bool renamingVirtualGripperNode = false;
        /// <summary>
        /// Every data query and change in this control goes through this reference, so
        /// SetDataManager must have been called before the tree is filled or used.
        /// </summary>
        private PatternFileManager dataSetManager;
        /// <summary>
        /// The kind strings are stored in TreeNode.Name and compared in every handler. The plural
        /// ones are also the visible text of the container nodes, and zoneStr prefixes each zone
        /// label.
        /// </summary>
        private string virtualGripperStr;
        private string zoneStr;
        private string gripAreasStr;
        private string sensorsStr;
        private string gripAreaStr;
        private string sensorStr;

        /// <summary>
        /// Location of the mouse cursor when the user released a mouse button.
        /// </summary>
        private Point mouseClickPoint;

        public VirtualGripperTreeView()
            : base()
        {
            // Wires the label-edit, expand, select and mouse-up handlers. Strings and data are
            // supplied later through Initialize and SetDataManager.
            InitializeComponent();
        }
        public void Initialize(ResourceManager mgr, CultureInfo cultureInfo)
        {
            // Only loads the localized strings; the data manager is supplied separately through
            // SetDataManager.
            SetGUIStrings(mgr, cultureInfo);
        }

        public void SetGUIStrings(ResourceManager resourceManager, CultureInfo cultureInfo)
        {
            resources = resourceManager;
            culture = cultureInfo;

            // Nodes built before a later call keep the old kind string in Name. They no longer
            // match the handlers' comparisons under another culture until the tree is rebuilt.
            virtualGripperStr = resources.GetString("PatternGenerator_VirtualGripper", culture);
            zoneStr = resources.GetString("GripperEditor_Zone", culture);
            gripAreasStr = resources.GetString("GripperEditor_GripAreas", culture);
            sensorsStr = resources.GetString("GripperEditor_Sensors", culture);
            gripAreaStr = resources.GetString("GripperEditor_GripArea", culture);
            sensorStr = resources.GetString("GripperEditor_Sensor", culture);
        }

        /// <summary>
        /// Only stores the reference. Queries run later, when the tree is filled or a command runs.
        /// </summary>
        public void SetDataManager(PatternFileManager dataManager)
        {
            dataSetManager = dataManager;
        }

        public bool EnableSensorOnly
        {
            set { enableSensorOnly = value; }
            get { return enableSensorOnly; }
        }

        public int SelectedGripperID
        {
            get { return selectedGripperID; }
            set { selectedGripperID = value; }
        }

        public void ClearNodes()
        {
            // Removes tree nodes only and leaves the data set untouched. Callers that also want
            // the rows gone delete them through the manager first.
            this.Nodes.Clear();
        }

        /// <summary>
        /// Gives the item a Name equal to its display text, so a non-null parentMenuItem must be
        /// the localized text of an existing top-level item. Every call here passes null, which
        /// adds a top-level item.
        /// </summary>
        private MenuItem AddMenuItem(ContextMenu cm, string parentMenuItem, string text, EventHandler handler)
        {
            MenuItem toAdd = new MenuItem(text, handler);
            toAdd.Name = text;

            if (parentMenuItem == null)
            {
                cm.MenuItems.Add(toAdd);
            }
            else
            {
                cm.MenuItems[parentMenuItem].MenuItems.Add(toAdd);
            }

            return toAdd;
        }

        /// <summary>
        /// Mouse up will call the context menu.
        /// Context menu is constructed by checking the target tree node's name.
        /// </summary>
        private void VirtualGripperTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            //Store the mouse click location
            Point p = new Point(e.X, e.Y);
            mouseClickPoint = p;
            //Get the node at mouse position.
            TreeNode targetNode = GetNodeAt(p);

            //If mouse right click (context menu)
            if (e.Button == MouseButtons.Right)
            {
                // A fresh menu is built on each right-click, so its items reflect the node under
                // the cursor and its current child count.
                ContextMenu cm = new ContextMenu();

                // Sensor-only mode does nothing on empty space and offers commands only for the
                // sensors container and for sensor leaves.
                if (enableSensorOnly)
                {
                    if (targetNode != null)
                    {
                        // The clicked node must be selected before the menu opens, because every
                        // command handler works on SelectedNode and not on the click position.
                        this.SelectedNode = targetNode;
                        if (targetNode.Name == sensorsStr)
                        {
                            string strNodeSensorsAdd = resources.GetString("GripperEditor_AddSensor", culture);
                            AddMenuItem(cm, null, strNodeSensorsAdd, TreeNodeContextMenu_AddSensor);

                            // Clear is offered only when the container already holds at least one
                            // sensor leaf.
                            if (SelectedNode.Nodes.Count > 0)
                            {
                                string strNodeSensorsClear = resources.GetString("GripperEditor_ClearSensors", culture);
                                AddMenuItem(cm, null, strNodeSensorsClear, TreeNodeContextMenu_ClearSensors);
                            }
                        }
                        else if (targetNode.Name == sensorStr)
                        {
                            string strNodeGripAreaDelete = resources.GetString("PatternGeneratorDelete", culture);
                            AddMenuItem(cm, null, strNodeGripAreaDelete, TreeNodeContextMenu_DeleteSensor);
                        }
                        cm.Show(this, e.Location);
                    }
                }
                else
                {
                    // Empty space: add and clear act on whole virtual grippers of the current
                    // gripper, so they appear only once a gripper ID above 0 is set.
                    if (targetNode == null)
                    {
                        if (selectedGripperID > 0)
                        {
                            string strNodeAdd = resources.GetString("GripperEditor_AddVirtualGripper", culture);
                            AddMenuItem(cm, null, strNodeAdd, TreeNodeContextMenu_AddVirtualGripper);
                            if (this.Nodes.Count > 0)
                            {
                                string strNodeClear = resources.GetString("GripperEditor_ClearVirtualGrippers", culture);
                                AddMenuItem(cm, null, strNodeClear, TreeNodeContextMenu_ClearVirtualGrippers);
                            }
                            cm.Show(this, e.Location);
                        }
                    }
                    else
                    {
                        this.SelectedNode = targetNode;
                        // Virtual gripper nodes are top level with no parent, so their kind is
                        // tested before the Parent check below.
                        if (targetNode.Name == virtualGripperStr) // Node is VirtualGripper
                        {
                            string strNodeRename = resources.GetString("PatternGenerator_Rename", culture);
                            AddMenuItem(cm, null, strNodeRename, TreeNodeContextMenu_RenameVirtualGripper);

                            string strNodeDelete = resources.GetString("PatternGenerator_Delete", culture);
                            AddMenuItem(cm, null, strNodeDelete, TreeNodeContextMenu_DeleteVirtualGripper);
                            cm.Show(this, e.Location);
                        }
                        else if (targetNode.Parent != null)
                        {
                            if (targetNode.Name == zoneStr) // Node is Zone
                            {
                            }
                            else if (targetNode.Name == gripAreasStr) // Node is gripAreas
                            {
                                string strNodeGripAreaAdd = resources.GetString("GripperEditor_AddGripArea", culture);
                                AddMenuItem(cm, null, strNodeGripAreaAdd, TreeNodeContextMenu_AddGripArea);

                                if (SelectedNode.Nodes.Count > 0)
                                {
                                    string strNodeGripAreaClear = resources.GetString("GripperEditor_ClearGripAreas", culture);
                                    AddMenuItem(cm, null, strNodeGripAreaClear, TreeNodeContextMenu_ClearGripAreas);
                                }
                            }
                            else if (targetNode.Name == gripAreaStr) // Node is gripArea
                            {
                                string strNodeGripAreaDelete = resources.GetString("PatternGenerator_Delete", culture);
                                AddMenuItem(cm, null, strNodeGripAreaDelete, TreeNodeContextMenu_DeleteGripArea);
                            }
                            else if (targetNode.Name == sensorsStr) // Node is sensors
                            {
                                string strNodeSensorsAdd = resources.GetString("GripperEditor_AddSensor", culture);
                                AddMenuItem(cm, null, strNodeSensorsAdd, TreeNodeContextMenu_AddSensor);
                                
                                if (SelectedNode.Nodes.Count > 0)
                                {
                                    string strNodeSensorsClear = resources.GetString("GripperEditor_ClearSensors", culture);
                                    AddMenuItem(cm, null, strNodeSensorsClear, TreeNodeContextMenu_ClearSensors); 
                                }
                            }
                            else if (targetNode.Name == sensorStr) // Node is sensor
                            {
                                string strNodeGripAreaDelete = resources.GetString("PatternGenerator_Delete", culture);
                                AddMenuItem(cm, null, strNodeGripAreaDelete, TreeNodeContextMenu_DeleteSensor);
                            }
                            cm.Show(this, e.Location);
                        }
                    } 
                }
            }
        }

        #region Context menu command handlers

        private void TreeNodeContextMenu_AddVirtualGripper(object sender, EventArgs e)
        {
            try
            {
                // Adding a virtual gripper needs only the gripper ID, so SelectedNode is not read.
                // Errors from the dialog or the data set are shown in a message box instead of
                // leaving the menu event.
                AddNewVirtualGripper(selectedGripperID);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_RenameVirtualGripper(object sender, System.EventArgs e)
        {
            try
            {
                // Only virtual gripper nodes may be renamed; for any other kind, label editing is
                // switched off.
                if (SelectedNode != null)
                {
                    if (SelectedNode.Name == virtualGripperStr)
                    {
                        RenameVirtualGripperNode();
                    }
                    else
                    {
                        this.LabelEdit = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Strips a leading prefix before editing. The text up to and including the first " - "
        /// is removed. For example, "3 - Left" becomes "Left".
        /// </summary>
        private void RenameVirtualGripperNode()
        {
            // The flag must be set before BeginEdit, because BeginEdit raises BeforeLabelEdit,
            // which cancels any edit that arrives without it.
            renamingVirtualGripperNode = true;
            this.LabelEdit = true;

            // Skipped while an edit box is already open, so a second Rename does not strip the
            // text a second time.
            if (!SelectedNode.IsEditing)
            {
                // IndexOf finds the first separator, so "2 - A - B" gives splitIndex 1; removing 4
                // characters leaves "A - B". Text without " - " is edited whole.
                int splitIndex = SelectedNode.Text.IndexOf(" - ");
                if (splitIndex >= 0)
                {
                    SelectedNode.Text = SelectedNode.Text.Remove(0, splitIndex + 3);
                }
                SelectedNode.BeginEdit();
            }
        }

        private void TreeNodeContextMenu_DeleteVirtualGripper(object sender, EventArgs e)
        {
            try
            {
                string strDeleteVirtualGripperConfirmation = resources.GetString("GripperEditor_DeleteVirtualGripperWarning", culture);
                string strDeleteVirtualGripper = resources.GetString("GripperEditor_DeleteVirtualGripper", culture);

                // The rows are removed before the node. If the manager throws, the catch shows the
                // message and the tree still matches the data.
                if (System.Windows.Forms.MessageBox.Show(strDeleteVirtualGripperConfirmation, strDeleteVirtualGripper, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The (int) unboxing requires the Tag to hold an int, which
                    // AddVirtualGripperNode sets for every virtual gripper node.
                    dataSetManager.DeleteVirtualGripper(selectedGripperID, (int)SelectedNode.Tag, true);
                    DeleteVirtualGripperNode(selectedGripperID, (int)SelectedNode.Tag);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_ClearVirtualGrippers(object sender, EventArgs e)
        {
            try
            {
                string strClearVirtualGrippersConfirmation = resources.GetString("GripperEditor_ClearVirtualGrippersWarning", culture);
                string strClearVirtualGrippers = resources.GetString("GripperEditor_ClearVirtualGrippers", culture);

                if (System.Windows.Forms.MessageBox.Show(strClearVirtualGrippersConfirmation, strClearVirtualGrippers, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The manager clears the gripper's rows before the tree drops all top-level
                    // nodes. ClearNodes alone would leave every row in the data set.
                    dataSetManager.ClearVirtualGrippers(selectedGripperID);
                    ClearNodes();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_DeleteZone(object sender, System.EventArgs e)
        {
            try
            {
                string strDeleteZoneConfirmation = resources.GetString("GripperEditor_DeleteZoneConfirmation", culture);
                string strDeleteZone = resources.GetString("GripperEditor_DeleteZone", culture);

                if (MessageBox.Show(strDeleteZoneConfirmation, strDeleteZone, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (SelectedNode.Parent != null)
                    {
                        int virtualGripperID = Convert.ToInt32(SelectedNode.Parent.Tag); 
                        int gripperZoneID = Convert.ToInt32(SelectedNode.Tag);

                        dataSetManager.DeleteGripperZone(selectedGripperID, virtualGripperID, gripperZoneID, true);

                        SelectedNode.Remove();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_ClearZones(object sender, System.EventArgs e)
        {
            try
            {
                string strDeleteZonesConfirmation = resources.GetString("GripperEditor_ClearZonesConfirmation", culture);
                string strClearZones = resources.GetString("GripperEditor_ClearZones", culture);

                if (System.Windows.Forms.MessageBox.Show(strDeleteZonesConfirmation, strClearZones, System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ClearZones(selectedGripperID, (int)SelectedNode.Tag);
                    SelectedNode.Nodes.Clear();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_AddGripArea(object sender, System.EventArgs e)
        {
            try
            {
                string strNodeGripAreaAdd = resources.GetString("GripperEditor_AddGripArea", culture);
                string strNodeGripAreaID = resources.GetString("GripperEditor_GripAreaID", culture);

                ComboBoxForm gripAreaBox = new ComboBoxForm(strNodeGripAreaAdd, strNodeGripAreaID);
                gripAreaBox.OkButtonText = resources.GetString("PatternGenerator_OK", culture);
                gripAreaBox.CancelButtonText = resources.GetString("PatternGenerator_Cancel", culture);

                // SelectedNode is the grip areas container, so one Parent up is the zone and two
                // up is the virtual gripper. Both Tags are ints set when the tree was built.
                int zoneID = (int)SelectedNode.Parent.Tag;
                int virtualGripperID = (int)SelectedNode.Parent.Parent.Tag;

                // The choices are the distinct grip area IDs defined for this gripper, as strings.
                // For example, rows with IDs 2, 2 and 7 give the list "2", "7".
                string[] availableGripAreas = (from ga in dataSetManager.DataSet.GripArea
                                              where ga.GripperID == selectedGripperID
                                              select ga.GripAreaID.ToString()).Distinct().ToArray();

                // With no grip areas defined, the dialog is not shown and a message explains why.
                if (availableGripAreas.Length > 0)
                {
                    gripAreaBox.ComboBox.Items.Clear();
                    gripAreaBox.ComboBox.Items.AddRange(availableGripAreas);
                    // Preselects the first entry so the box opens with a value chosen.
                    gripAreaBox.ComboBox.SelectedIndex = 0;

                    if (gripAreaBox.ShowDialog() == DialogResult.OK)
                    {
                        if (gripAreaBox.ComboBox.SelectedItem != null)
                        {
                            // Validation runs before any change: if it throws, neither row nor
                            // node is added and the outer catch shows the message. The row is
                            // added before the node, so a throw from the data table also leaves
                            // the tree unchanged.
                            int validatedNodeGripAreaID = ValidateGripAreaID(SelectedGripperID, virtualGripperID, gripAreaBox.ComboBox.SelectedItem.ToString());
                            AddNewZoneGripArea(SelectedGripperID, virtualGripperID, zoneID, validatedNodeGripAreaID);
                            AddGripAreaNode(SelectedNode, validatedNodeGripAreaID);
                        }
                    }
                }
                else
                {
                    string strNoGripArea = resources.GetString("GripperEditor_NoGripAreaDefined", culture);
                    MessageBox.Show(strNoGripArea);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Turns the chosen text into a grip area ID or throws with a localized message. Three
        /// checks run in order: the text parses as an int, the value lies in 1..32 inclusive, and
        /// no zone of this virtual gripper already uses it. For example, 0 and 33 fail the range
        /// check, while 1 and 32 pass it.
        /// </summary>
        private int ValidateGripAreaID(int gripperID, int virtualGripperID, string gripAreaID)
        {
            int newGripAreaID;
            if (!int.TryParse(gripAreaID, out newGripAreaID))
            {
                string strGripAreaIDTypeError = resources.GetString("GripperEditor_GripAreaID", culture) + resources.GetString("PatternGenerator_MustBeUnsignedInteger", culture);
                throw new System.Exception(strGripAreaIDTypeError);
            }

            int nodeGripAreaIDMin = 1;
            int nodeGripAreaIDMax = 32;
            if (newGripAreaID < nodeGripAreaIDMin || newGripAreaID > nodeGripAreaIDMax)
            {
                string strGripAreaIDRangeError = resources.GetString("GripperEditor_GripAreaID", culture) + string.Format(resources.GetString("PatternGenerator_ValueRangeError", culture), nodeGripAreaIDMin, nodeGripAreaIDMax);
                throw new System.Exception(strGripAreaIDRangeError);
            }

            // Check to see if the GripArea already exists (i.e., being used by this virtual gripper)
            var gripperAreas = from ga in dataSetManager.DataSet.ZoneGripArea
                               where ga.GripperID == gripperID &&
                                     ga.VirtualGripperID == virtualGripperID
                               select ga;

            foreach (var ga in gripperAreas)
            {
                if (ga.GripAreaID == newGripAreaID)
                {
                    string strGripAreaExistsError = string.Format(resources.GetString("GripperEditor_GripAreaExistsError"), newGripAreaID, ga.GripperZoneID);
                    throw new System.Exception(strGripAreaExistsError);
                }
            }
            return newGripAreaID;
        }

        private void TreeNodeContextMenu_SetGripAreaID(object sender, System.EventArgs e)
        {
            try
            {
                if (SelectedNode != null)
                {
                    this.LabelEdit = true;

                    if (!SelectedNode.IsEditing)
                    {
                        SelectedNode.BeginEdit();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_DeleteGripArea(object sender, System.EventArgs e)
        {
            try
            {
                string strDeleteGripAreaConfirmation = resources.GetString("GripperEditor_DeleteGripAreaConfirmation", culture);
                string strDeleteGripArea = resources.GetString("GripperEditor_DeleteGripArea", culture);

                if (MessageBox.Show(strDeleteGripAreaConfirmation, strDeleteGripArea, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // SelectedNode is a grip area leaf: Parent is the container, Parent.Parent is
                    // the zone and Parent.Parent.Parent is the virtual gripper. Convert.ToInt32
                    // turns the boxed Tags into ints.
                    int virtualGripperID = Convert.ToInt32(SelectedNode.Parent.Parent.Parent.Tag); 
                    int gripperZoneID =  Convert.ToInt32(SelectedNode.Parent.Parent.Tag);
                    
                    // The row goes before the node, so if the manager throws, the leaf stays in
                    // place and the tree still matches the data.
                    dataSetManager.DeleteGripAreaZone(selectedGripperID, virtualGripperID, gripperZoneID, (int)SelectedNode.Tag, true);
                    SelectedNode.Remove();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_ClearGripAreas(object sender, System.EventArgs e)
        {
            try
            {
                string strDeleteGripAreasConfirmation = resources.GetString("GripperEditor_ClearGripAreasConfirmation", culture);
                string strClearGripAreas = resources.GetString("GripperEditor_ClearGripAreas", culture);

                if (System.Windows.Forms.MessageBox.Show(strDeleteGripAreasConfirmation, strClearGripAreas, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Here SelectedNode is the grip areas container itself, so the IDs sit one
                    // level nearer than in DeleteGripArea.
                    int virtualGripperID = (int)SelectedNode.Parent.Parent.Tag;
                    int zoneID = (int)SelectedNode.Parent.Tag;

                    dataSetManager.ClearGripAreaZones(selectedGripperID, virtualGripperID, zoneID);
                    // Only the leaves are removed; the container node stays so grip areas can be
                    // added again.
                    SelectedNode.Nodes.Clear();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Works like AddGripArea over the Sensor and ZoneSensor tables. In both menu modes it is
        /// reached from a sensors container, so the same Parent chain gives zone and virtual
        /// gripper.
        /// </summary>
        private void TreeNodeContextMenu_AddSensor(object sender, EventArgs e)
        {
            try
            {
                string strNodeSensorAdd = resources.GetString("GripperEditor_AddSensor", culture);
                string strNodeSensorID = resources.GetString("GripperEditor_SensorID", culture);

                ComboBoxForm sensorBox = new ComboBoxForm(strNodeSensorAdd, strNodeSensorID);
                sensorBox.OkButtonText = resources.GetString("PatternGenerator_OK", culture);
                sensorBox.CancelButtonText = resources.GetString("PatternGenerator_Cancel", culture);

                int zoneID = (int)SelectedNode.Parent.Tag; 
                int virtualGripperID = (int)SelectedNode.Parent.Parent.Tag;

                // The choices are the distinct sensor IDs defined for this gripper, as strings.
                // The query runs at ToArray, so it sees the table as it is now.
                string[] availableSensors = (from sensor in dataSetManager.DataSet.Sensor
                                             where sensor.GripperID == selectedGripperID
                                             select sensor.SensorID.ToString()).Distinct().ToArray();

                // With no sensors defined, the dialog is not shown and a message explains why.
                if (availableSensors.Length > 0)
                {
                    sensorBox.ComboBox.Items.Clear();
                    sensorBox.ComboBox.Items.AddRange(availableSensors);
                    sensorBox.ComboBox.SelectedIndex = 0;

                    if (sensorBox.ShowDialog() == DialogResult.OK)
                    {
                        if (sensorBox.ComboBox.SelectedItem != null)
                        {
                            // Same order as for grip areas: validate, add the row, then add and
                            // select the leaf. A throw at any step stops the later ones.
                            int validatedNodeSensorID = ValidateSensorID(SelectedGripperID, virtualGripperID, sensorBox.ComboBox.SelectedItem.ToString());
                            AddNewZoneSensor(SelectedGripperID, virtualGripperID, zoneID, validatedNodeSensorID);
                            AddSensorNode(SelectedNode, validatedNodeSensorID);
                        }
                    }
                }
                else
                {
                    string strNoSensor = resources.GetString("GripperEditor_NoSensorDefined", culture);
                    MessageBox.Show(strNoSensor);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Applies the same three checks as ValidateGripAreaID, against ZoneSensor: the text parses
        /// as an int, the value lies in 1..32 inclusive, and no zone of the virtual gripper already
        /// uses the ID.
        /// </summary>
        private int ValidateSensorID(int gripperID, int virtualGripperID, string sensorID)
        {
            int newSensorID;
            if (!int.TryParse(sensorID, out newSensorID))
            {
                string strSensorIDTypeError = resources.GetString("GripperEditor_SensorID", culture) + resources.GetString("PatternGenerator_MustBeUnsignedInteger", culture);
                throw new System.Exception(strSensorIDTypeError);
            }

            int nodeSensorIDMin = 1;
            int nodeSensorIDMax = 32;
            if (newSensorID < nodeSensorIDMin || newSensorID > nodeSensorIDMax)
            {
                string strSensorIDRangeError = resources.GetString("GripperEditor_SensorID", culture) + string.Format(resources.GetString("PatternGenerator_ValueRangeError", culture), nodeSensorIDMin, nodeSensorIDMax);
                throw new System.Exception(strSensorIDRangeError);
            }

            // Check to see if the sensor already exists (i.e., being used by this virtual gripper)
            var gripperSensors = from sensor in dataSetManager.DataSet.ZoneSensor
                                 where sensor.GripperID == gripperID &&
                                       sensor.VirtualGripperID == virtualGripperID
                                 select sensor;

            foreach (var sensor in gripperSensors)
            {
                if (sensor.SensorID == newSensorID)
                {
                    string strSensorExistsError = string.Format(resources.GetString("GripperEditor_SensorExistsError"), newSensorID, sensor.GripperZoneID); 
                    throw new System.Exception(strSensorExistsError);
                }
            }
            return newSensorID;
        }

        private void TreeNodeContextMenu_DeleteSensor(object sender, System.EventArgs e)
        {
            try
            {
                string strDeleteSensorConfirmation = resources.GetString("GripperEditor_DeleteSensorConfirmation", culture);
                string strDeleteSensor = resources.GetString("GripperEditor_DeleteSensor", culture);

                if (MessageBox.Show(strDeleteSensorConfirmation, strDeleteSensor, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // SelectedNode is a sensor leaf, so the virtual gripper is three levels up and
                    // the zone is two levels up.
                    int virtualGripperID = Convert.ToInt32(SelectedNode.Parent.Parent.Parent.Tag);
                    int gripperZoneID = Convert.ToInt32(SelectedNode.Parent.Parent.Tag);

                    // The row is deleted before the node, so a throw from the manager leaves the
                    // leaf in the tree.
                    dataSetManager.DeleteSensorZone(selectedGripperID, virtualGripperID, gripperZoneID, (int)SelectedNode.Tag, true);
                    SelectedNode.Remove();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_ClearSensors(object sender, System.EventArgs e)
        {
            try
            {
                string strDeleteSensorsConfirmation = resources.GetString("GripperEditor_ClearSensorsConfirmation", culture);
                string strClearSensors = resources.GetString("GripperEditor_ClearSensors", culture);

                if (System.Windows.Forms.MessageBox.Show(strDeleteSensorsConfirmation, strClearSensors, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // SelectedNode is the sensors container, so its Parent is the zone and the
                    // next Parent is the virtual gripper.
                    int virtualGripperID = (int)SelectedNode.Parent.Parent.Tag;
                    int zoneID = (int)SelectedNode.Parent.Tag;

                    dataSetManager.ClearSensorZones(selectedGripperID, virtualGripperID, zoneID);
                    // Only the leaves are removed; the sensors container stays so sensors can be
                    // added again.
                    SelectedNode.Nodes.Clear();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds from scratch: every node is dropped and each virtual gripper row of the gripper
        /// is added back in table order, so the previous selection is lost. The rows are copied
        /// with ToList before the loop.
        /// </summary>
        public void UpdateVirtualGrippersList(int gripperID)
        {
            ClearNodes();

            List<PalletizationDataSet.VirtualGripperRow> virtualGripperList = dataSetManager.DataSet.VirtualGripper.Where(vg => vg.GripperID == gripperID).ToList();
            foreach (var virtualGripper in virtualGripperList)
            {
                AddVirtualGripperNode(gripperID, virtualGripper.VirtualGripperID);
            }
        }

        /// <summary>
        /// Looks the row up by its two-part key and does nothing if no row is found. Otherwise it
        /// adds a top-level node showing the row's Name, then one zone node per GripperZone row.
        /// Each zone gets a grip areas container and a sensors container, added even when empty so
        /// the Add commands have a node to start from.
        /// </summary>
        public void AddVirtualGripperNode(int gripperID, int virtualGripperID)
        {
            PalletizationDataSet.VirtualGripperRow virtualGripperRow = dataSetManager.DataSet.VirtualGripper.FindByGripperIDVirtualGripperID(gripperID, virtualGripperID);
            if (virtualGripperRow != null)
            {
                TreeNode virtualGripperNode = this.Nodes.Add(virtualGripperRow.Name);
                virtualGripperNode.Name = virtualGripperStr;
                virtualGripperNode.Tag = virtualGripperID;

                List<PalletizationDataSet.GripperZoneRow> zoneList = dataSetManager.DataSet.GripperZone.Where
                    (z => z.GripperID == gripperID &&
                          z.VirtualGripperID == virtualGripperID).ToList();

                foreach (var gripperZone in zoneList)
                {
                    // The zone label is the kind text, a space and the zone ID; if zoneStr is
                    // "Zone", zone 3 shows "Zone 3". The Tag keeps the bare ID.
                    TreeNode zoneNode = virtualGripperNode.Nodes.Add(zoneStr + " " + gripperZone.GripperZoneID.ToString());
                    zoneNode.Name = zoneStr;
                    zoneNode.Tag = gripperZone.GripperZoneID;

                    // Containers carry no Tag, and no handler reads one. IDs are always reached
                    // through the container's Parent chain.
                    TreeNode gripAreasNode = zoneNode.Nodes.Add(gripAreasStr);
                    gripAreasNode.Name = gripAreasStr;

                    List<PalletizationDataSet.ZoneGripAreaRow> gripAreaList = dataSetManager.DataSet.ZoneGripArea.Where
                        (ga => ga.GripperID == gripperID && 
                               ga.VirtualGripperID == virtualGripperID && 
                               ga.GripperZoneID == gripperZone.GripperZoneID).ToList();

                    foreach (var gripArea in gripAreaList)
                    {
                        // The leaf text is the bare ID and the Tag is the same number as an int.
                        // The delete and edit handlers read that Tag.
                        TreeNode gripAreaNode = gripAreasNode.Nodes.Add(gripArea.GripAreaID.ToString());
                        gripAreaNode.Name = gripAreaStr;
                        gripAreaNode.Tag = gripArea.GripAreaID;
                    }

                    TreeNode sensorsNode = zoneNode.Nodes.Add(sensorsStr);
                    sensorsNode.Name = sensorsStr;

                    List<PalletizationDataSet.ZoneSensorRow> sensorList = dataSetManager.DataSet.ZoneSensor.Where
                        (s => s.GripperID == gripperID &&
                              s.VirtualGripperID == virtualGripperID &&
                              s.GripperZoneID == gripperZone.GripperZoneID).ToList();

                    foreach (var sensor in sensorList)
                    {
                        TreeNode sensorNode = sensorsNode.Nodes.Add(sensor.SensorID.ToString());
                        sensorNode.Name = sensorStr;
                        sensorNode.Tag = sensor.SensorID;
                    }
                }
            }
        }

        /// <summary>
        /// Cancels every label edit except one started by RenameVirtualGripperNode on a virtual
        /// gripper node. The flag is reset here, so each Rename allows a single edit. With no
        /// selected node, the edit is left alone.
        /// </summary>
        private void VirtualGripperTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                if (SelectedNode != null)
                {
                    if ((SelectedNode.Name == virtualGripperStr) && renamingVirtualGripperNode)
                    {
                        e.CancelEdit = false;
                        renamingVirtualGripperNode = false;
                    }
                    else
                    {
                        e.CancelEdit = true; // By default we do not permit labels to be edited.                        
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// e.Label is null when the user leaves the edit without a new label. Otherwise its length
        /// decides the outcome: 1 to 50 characters is applied, and 0 or more than 50 is cancelled
        /// with a message before editing restarts.
        /// </summary>
        private void VirtualGripperTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                if (e.Label != null)
                {
                    if (e.Label.Length > 0 && e.Label.Length <= 50)
                    {
                        // EndEdit(false) closes the edit box and keeps the typed text.
                        e.Node.EndEdit(false);
                        if (e.Node.Name == virtualGripperStr)
                        {
                            // BeginInvoke defers the text assignment until after this handler
                            // returns and the control has finished processing the edit. The data
                            // row's Name is updated at once on the next line.
                            this.BeginInvoke((MethodInvoker)delegate() { e.Node.Text = e.Label; });  
                            RenameVirtualGripper(selectedGripperID, (int)e.Node.Tag, e.Label);
                        }
                        else if (e.Node.Name == gripAreaStr || e.Node.Name == sensorStr)
                        {
                            // A failing ID change cancels the edit, shows the message and reopens
                            // the editor so the user can correct the value.
                            try
                            {
                                // These reads use SelectedNode rather than e.Node, so they require
                                // the edited node to be the selected one. For a leaf,
                                // Parent.Parent is its zone and the next Parent is its virtual
                                // gripper.
                                int oldGripAreaID = (int)SelectedNode.Tag;
                                int zoneID = (int)SelectedNode.Parent.Parent.Tag;
                                int virtualGripperID = (int)SelectedNode.Parent.Parent.Parent.Tag;

                                if (e.Node.Name == gripAreaStr)
                                {
                                    // The Tag takes the new ID only after SetGripAreaID returns.
                                    // This keeps the node's Tag equal to the row's key for later
                                    // deletes and edits.
                                    SelectedNode.Tag = SetGripAreaID(virtualGripperID, zoneID, oldGripAreaID, e.Label);
                                }
                                else if (e.Node.Name == sensorStr)
                                {
                                    SelectedNode.Tag = SetSensorID(virtualGripperID, zoneID, oldGripAreaID, e.Label);
                                }
                            }
                            catch (Exception ex)
                            {
                                e.CancelEdit = true;
                                MessageBox.Show(ex.Message);
                                e.Node.BeginEdit();
                            }
                        }
                    }
                    else if (e.Label.Length == 0)
                    {
                            // Cancelling keeps the old text. The message uses the localized title,
                            // and BeginEdit reopens the box for another try.
                            e.CancelEdit = true;
                            string strEmptyLabel = resources.GetString("GripperEditor_EmptyTreeNodeLabelError", culture);
                            string strNodeLabelEdit = resources.GetString("GripperEditor_NodeLabelEdit", culture);
                            MessageBox.Show(strEmptyLabel, strNodeLabelEdit);
                            e.Node.BeginEdit();
                    }
                    else if (e.Label.Length > 50)
                    {
                        e.CancelEdit = true;
                        // The limit 50 is passed into the localized format so the message shows
                        // the same limit the check above uses.
                        string strLabelTooLong = string.Format(resources.GetString("GripperEditor_TreeNodeLabelLengthError", culture), 50);
                        string strNodeLabelEdit = resources.GetString("GripperEditor_NodeLabelEdit", culture);
                        MessageBox.Show(strLabelTooLong, strNodeLabelEdit);
                        e.Node.BeginEdit();
                    }
                }
                else // label not edited
                {
                    if (e.Node.Name == virtualGripperStr)
                    {
                        this.BeginInvoke((MethodInvoker)delegate() { e.Node.Text = e.Node.Text; });  
                    }
                    else if (e.Node.Name == zoneStr)
                    {
                        this.BeginInvoke((MethodInvoker)delegate() { e.Node.Text = resources.GetString("GripperEditor_Zone", culture) + e.Node.Text; });
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Asks for a zone count between 1 and 8, then adds a virtual gripper row with the lowest
        /// free ID and one zone row per count, and rebuilds the tree. Nothing happens if the
        /// gripper row is missing or the dialog is cancelled.
        /// </summary>
        public void AddNewVirtualGripper(int gripperID)
        {
            PalletizationDataSet.GripperRow gripperRow = dataSetManager.DataSet.Gripper.FindByGripperID(gripperID);
            if (gripperRow != null)
            {
                // A deferred query: each Any in the ID loop below reads the table again.
                var virtualGrippers = from vg in dataSetManager.DataSet.VirtualGripper
                                      where vg.GripperID == gripperID
                                      select vg;

                string strAddVirtualGripper = resources.GetString("GripperEditor_AddVirtualGripper", culture);
                string strNumberOfZones = resources.GetString("GripperEditor_ZonesNumber", culture);
                NumericUpDownBox zoneCountBox = new NumericUpDownBox(strAddVirtualGripper, strNumberOfZones, AxGlobals.TypeDef.Double_Value, 1, 8);
                zoneCountBox.OkButtonText = resources.GetString("PatternGenerator_OK", culture);
                zoneCountBox.CancelButtonText = resources.GetString("PatternGenerator_Cancel", culture);

                if (zoneCountBox.ShowDialog() == DialogResult.OK)
                {
                    int numberOfZones = 1;
                    int.TryParse(zoneCountBox.NumericUpDown.ToString(), out numberOfZones);

                    // Get a new virtual gripper id
                    int newId = 1;
                    while (virtualGrippers.Any(e => e.VirtualGripperID == newId))
                    {
                        newId++;
                    }

                    string strVirtualGripperLabel = resources.GetString("PatternGenerator_VirtualGripper", culture);
                    // The default name is the localized label, a space and the ID, so the third
                    // virtual gripper gets the label followed by " 3".
                    PalletizationDataSet.VirtualGripperRow virtualGripperRow = dataSetManager.DataSet.VirtualGripper.AddVirtualGripperRow(newId, gripperRow, strVirtualGripperLabel + " " + newId.ToString());

                    // Add the Zones
                    for (int zone = 1; zone <= numberOfZones; zone++)
                    {
                        dataSetManager.DataSet.GripperZone.AddGripperZoneRow(zone, this.SelectedGripperID, virtualGripperRow.VirtualGripperID);
                    }

                    // A full rebuild shows the new virtual gripper together with all its zones and
                    // their empty containers.
                    UpdateVirtualGrippersList(virtualGripperRow.GripperID);
                }
            }
        }

        /// <summary>
        /// Writes the new name to the row found by the gripper and virtual gripper IDs; a missing
        /// row is ignored.
        /// </summary>
        private void RenameVirtualGripper(int gripperID, int virtualGripperID, string name)
        {
            PalletizationDataSet.VirtualGripperRow virtualGripperRow = dataSetManager.DataSet.VirtualGripper.FindByGripperIDVirtualGripperID(gripperID, virtualGripperID);
            if (virtualGripperRow != null)
            {
                virtualGripperRow.Name = name;
            }
        }

        private void DeleteVirtualGripperNode(int gripperID, int virtualGripperID) 
        {
            // Searches only top-level nodes. Equals on a boxed int compares values, so an ID of 3
            // matches a Tag holding 3.
            TreeNode nodeToDelete = this.Nodes.OfType<TreeNode>().First(n => n.Tag.Equals(virtualGripperID));
            if (nodeToDelete != null)
            {
                nodeToDelete.Remove(); 
            }
        }

        private void AddGripperZoneNode(TreeNode virtualGripperNode, int zoneID)
        {
            if (virtualGripperNode.Name == virtualGripperStr)
            {
                TreeNode zoneNode = virtualGripperNode.Nodes.Add(zoneStr + " " + zoneID.ToString());
                zoneNode.Name = zoneStr;
                zoneNode.Tag = zoneID;

                TreeNode gripAreasNode = zoneNode.Nodes.Add(gripAreasStr);
                gripAreasNode.Name = gripAreasStr;
    
                TreeNode sensorsNode = zoneNode.Nodes.Add(sensorsStr);
                sensorsNode.Name = sensorsStr;
                SelectedNode = zoneNode;
            }
        }

        private void DeleteGripperZoneNode(int virtualGripperID, int gripperZoneID)
        {
            TreeNode virtualGripperNode = this.Nodes.OfType<TreeNode>().First(n => n.Tag.Equals(virtualGripperID));
            if (virtualGripperNode != null)
            {
                TreeNode gripperZoneNode = virtualGripperNode.Nodes.OfType<TreeNode>().First(n => n.Tag.Equals(gripperZoneID));
                if (gripperZoneNode != null)
                {
                    gripperZoneNode.Remove(); 
                }
            }
        }

        private void ClearZones(int gripperID, int virtualGripperID)
        {
            List<PalletizationDataSet.GripperZoneRow> zones = dataSetManager.DataSet.GripperZone.Where
                (gz => gz.GripperID == gripperID && 
                       gz.VirtualGripperID == virtualGripperID).ToList();

            foreach (var gripperZone in zones)
            {
                dataSetManager.DeleteGripperZone(selectedGripperID, virtualGripperID, gripperZone.GripperZoneID, false);
            }

            dataSetManager.DataSet.GripperZone.AcceptChanges(); 
        }

        /// <summary>
        /// Changes only the data set; the caller adds the matching tree node afterwards.
        /// </summary>
        private void AddNewZoneGripArea(int gripperID, int virtualGripperID, int gripperZoneID, int gripAreaID)
        {
            dataSetManager.DataSet.ZoneGripArea.AddZoneGripAreaRow(gripperID, virtualGripperID, gripperZoneID, gripAreaID);
        }

        /// <summary>
        /// Adds the leaf only when given a grip areas container, then makes the new leaf the
        /// selected node.
        /// </summary>
        private void AddGripAreaNode(TreeNode gripAreasNode, int gripAreaID)
        {
            if (gripAreasNode.Name == gripAreasStr)
            {
                TreeNode gripAreaNode = gripAreasNode.Nodes.Add(gripAreaID.ToString());
                gripAreaNode.Name = gripAreaStr;
                gripAreaNode.Tag = gripAreaID;
                SelectedNode = gripAreaNode;
            }
        }

        /// <summary>
        /// Parses and range-checks the new text the same way ValidateGripAreaID does, then rewrites
        /// the ID on the row found by the old four-part key. No other zones are scanned here; only
        /// a ConstraintException from the data table, turned into the localized exists message,
        /// rejects a duplicate. The new ID is returned even when no row matches, and the caller
        /// stores it in the Tag.
        /// </summary>
        private int SetGripAreaID(int virtualGripperID, int zoneID, int oldGripAreaID, string newGripAreaID)
        {
            int gripAreaID;
            if (!int.TryParse(newGripAreaID, out gripAreaID))
            {
                string strGripAreaTypeError = resources.GetString("GripperEditor_GripAreaID", culture) + resources.GetString("PatternGenerator_MustBeUnsignedInteger", culture);
                throw new InvalidOperationException(strGripAreaTypeError);
            }

            int nodeGripAreaIDMin = 1;
            int nodeGripAreaIDMax = 32;
            if (gripAreaID < nodeGripAreaIDMin || gripAreaID > nodeGripAreaIDMax)
            {
                string strGripAreaRangeError = resources.GetString("GripperEditor_GripAreaID", culture) + string.Format(resources.GetString("PatternGenerator_MustBeUnsignedInteger", culture), nodeGripAreaIDMin, nodeGripAreaIDMax);
                throw new InvalidOperationException(strGripAreaRangeError);
            }

            PalletizationDataSet.ZoneGripAreaRow gripAreaRow = dataSetManager.DataSet.ZoneGripArea.FindByGripperIDVirtualGripperIDGripperZoneIDGripAreaID(selectedGripperID, virtualGripperID, zoneID, oldGripAreaID);
            if (gripAreaRow != null)
            {
                try
                {
                    gripAreaRow.GripAreaID = gripAreaID;
                }
                catch (System.Data.ConstraintException)
                {
                    string strGripAreaExistsError = string.Format(resources.GetString("GripperEditor_GripAreaExistsError"), gripAreaID, zoneID);
                    throw new System.Exception(strGripAreaExistsError);
                }
            }
            return gripAreaID;
        }

        /// <summary>
        /// Changes only the data set; the caller adds the matching sensor leaf afterwards.
        /// </summary>
        private void AddNewZoneSensor(int gripperID, int virtualGripperID, int gripperZoneID, int sensorID)
        {
            dataSetManager.DataSet.ZoneSensor.AddZoneSensorRow(gripperID, virtualGripperID, gripperZoneID, sensorID);
        }

        /// <summary>
        /// Adds the leaf only when given a sensors container, then makes the new leaf the selected
        /// node.
        /// </summary>
        private void AddSensorNode(TreeNode sensorNode, int sensorID)
        {
            if (sensorNode.Name == sensorsStr)
            {
                TreeNode sensorIDNode = sensorNode.Nodes.Add(sensorID.ToString());
                sensorIDNode.Name = sensorStr;
                sensorIDNode.Tag = sensorID;
                SelectedNode = sensorIDNode;
            }
        }
     
        /// <summary>
        /// Works like SetGripAreaID on ZoneSensor. The row is found by its old four-part key, its
        /// SensorID is rewritten, and a ConstraintException becomes the localized exists message
        /// naming the new ID and the zone.
        /// </summary>
        private int SetSensorID(int virtualGripperID, int zoneID, int oldSensorID, string newSensorID)
        {
            int sensorID;
            if (!int.TryParse(newSensorID, out sensorID))
            {
                string strSensorTypeError = resources.GetString("GripperEditor_SensorID", culture) + resources.GetString("PatternGenerator_MustBeUnsignedInteger", culture);
                throw new InvalidOperationException(strSensorTypeError);
            }

            int nodeSensorIDMin = 1;
            int nodeSensorIDMax = 32;
            if (sensorID < nodeSensorIDMin || sensorID > nodeSensorIDMax)
            {
                string strSensorRangeError = resources.GetString("GripperEditor_SensorID", culture) + string.Format(resources.GetString("PatternGenerator_MustBeUnsignedInteger", culture), nodeSensorIDMin, nodeSensorIDMax);
                throw new InvalidOperationException(strSensorRangeError);
            }

            PalletizationDataSet.ZoneSensorRow sensorRow = dataSetManager.DataSet.ZoneSensor.FindByGripperIDVirtualGripperIDGripperZoneIDSensorID(selectedGripperID, virtualGripperID, zoneID, oldSensorID);
            if (sensorRow != null)
            {
                try
                {
                    sensorRow.SensorID = sensorID;
                }
                catch (System.Data.ConstraintException)
                {
                    string strSensorExistsError = string.Format(resources.GetString("GripperEditor_SensorExistsError"), sensorID, zoneID);
                    throw new System.Exception(strSensorExistsError);
                }
            }
            return sensorID;
        }

        /// <summary>
        /// Expanding any node opens every level below it, so zones, containers and leaves appear
        /// together.
        /// </summary>
        private void VirtualGripperTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            e.Node.ExpandAll();
        }

        /// <summary>
        /// Selecting a node, including the selection made on right-click in MouseUp, also expands
        /// its whole subtree.
        /// </summary>
        private void VirtualGripperTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            e.Node.ExpandAll();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's components only when disposing is true, then hands over to the
        /// base TreeView.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The event handlers are wired only here, so they run only because the constructor calls
        /// this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VirtualGripperTreeView
            // 
            this.LineColor = System.Drawing.Color.Black;
            this.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.VirtualGripperTreeView_BeforeLabelEdit);
            this.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.VirtualGripperTreeView_AfterLabelEdit);
            this.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.VirtualGripperTreeView_AfterExpand);
            this.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.VirtualGripperTreeView_AfterSelect);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VirtualGripperTreeView_MouseUp);
            this.Size = new System.Drawing.Size(247, 232);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
