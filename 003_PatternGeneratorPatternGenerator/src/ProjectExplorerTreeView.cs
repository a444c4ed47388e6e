using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;
namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Tree panel that mirrors one project: packages, grippers, cells with their stations, and each
    /// cell's pattern files grouped under the patterns node. It raises requests through the event
    /// aggregator rather than changing project data itself.
    /// </summary>
    public class ProjectExplorerTreeView : TreeView, IPatternGeneratorCommandHandler
    {
        /// <summary>
        /// Set by SetGUIStrings and reused for every later lookup, including exception messages, so
        /// SetGUIStrings must run before CreateImageList or any handler that reads a resource.
        /// </summary>
        private ResourceManager resources;
        private CultureInfo culture;
        /// <summary>
        /// Set by a node double click and consumed by the next collapse, so a double click opens a
        /// node's object without also folding the node away.
        /// </summary>
        private bool cancelNextCollapse;

        //GUI Text Strings
        private string ProjectTreeNodeCaption; 
        private string packagesTreeNodeCaption; 
        private string boxesTreeNodeCaption;
        private string bagsTreeNodeCaption;
        private string palletsTreeNodeCaption; 
        private string slipsheetsTreeNodeCaption; 
        private string grippersTreeNodeCaption; 
        private string cellTreeNodeCaption; 
        private string cellsTreeNodeCaption;
        private string infeedStationsTreeNodeCaption; 
        private string buildStationsTreeNodeCaption; 
        private string dispensingStationsTreeNodeCaption;
        private string PatternTreeNodeCaption; 

        //Context Menu Items
        private string addCell;
        /// <summary>
        /// delete and deleteStr both hold the same resource value, but they live in different
        /// menus, so the name lookups do not clash.
        /// </summary>
        private string delete;
        private string unlock;

        /// <summary>
        /// Menu item Name is set to its caption, and parent items are found by that caption, so two
        /// different keys that translate to the same text in one menu would collide.
        /// </summary>
        private string addStr;
        private string boxStr;
        private string bagStr;
        private string palletStr;
        private string slipsheetStr;
        private string vacuumStr;
        private string clampFixedEdgeStr;
        private string clampMovingEdgeStr;
        private string fixedForkStr;
        private string retractableForkStr;
        private string VariableStrokeStr;
        private string BagGripperStr;
        private string addNewPatternStr;
        private string openPatternFileLocationStr;
        private string importPatternStr;
        private string capeStr;
        private string topsStr;
        private string copyPatternToCellStr;
        private string generateStr;
        private string deleteStr;
        private string CutStr;
        private string CopyStr;
        private string PasteStr;

        /// <summary>
        /// Built once in Initialize; MouseUp toggles item visibility on these shared instances
        /// before each Show, so every branch must set every item it cares about.
        /// </summary>
        private ContextMenu packageContextMenu;
        private ContextMenu gripperContextMenu;
        private ContextMenu cellContextMenu;
        private ContextMenu patternContextMenu;

        //Event Aggregator      
        private ControlsEventAggregator eventAggregator;

        //Pattern File Manager
        private PatternFileManager.PatternFileManager patternFileManager;
        
        //Treenodes
        public  TreeNode ProjectTreeNode;
        public  TreeNode packagesTreeNode;
        public  TreeNode boxesTreeNode;
        public TreeNode bagsTreeNode;
        public  TreeNode PalletsTreeNode;
        public  TreeNode slipsheetsTreeNode;
        public  TreeNode grippersTreeNode;
        public TreeNode cellsTreeNode;
        /// <summary>
        /// Holds only the most recently added cell node; use cellNodes or a search by ID to reach
        /// the others.
        /// </summary>
        public TreeNode cellTreeNode;
        /// <summary>
        /// Like cellTreeNode, these three fields hold only the station nodes of the last cell
        /// added.
        /// </summary>
        public TreeNode infeedStationsTreeNode;
        public TreeNode BuildStationsTreeNode;
        public TreeNode dispensingStationsTreeNode;
        public TreeNode patternsTreeNode;
        /// <summary>
        /// Holds the last pattern node created by AddPatternNode.
        /// </summary>
        public TreeNode patternTreeNode;

        /// <summary>
        /// Keeps every cell node added since Initialize. Clear empties it, but CreateCellNodes does
        /// not, so a rebuild appends to whatever is already there.
        /// </summary>
        public List<TreeNode> cellNodes;

        #region ProjectExplorerTreeView
        public ProjectExplorerTreeView() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: strings first because the image list's error path and the menu captions
        /// read them, then menus last because AddMenuItem names items by caption.
        /// </summary>
        public void Initialize(ResourceManager mgr, CultureInfo cultureInfo)
        {
            //Set Culture
            SetGUIStrings(mgr, cultureInfo);

            //Create Image List
            CreateImageList();

            //Create CellNodes list
            cellNodes = new List<TreeNode>();

            //Create ContextMenu's
            CreatePackageContextMenu();
            CreateGripperContextMenu();
            CreateCellContextMenu();
            CreatePatternContexMenu();
        }

        /// <summary>
        /// Method to Set the current Languange in the GUI
        /// </summary>
        /// <param name="resourceManager">The resourceManager object</param>
        /// <param name="cultureInfo">The culture info</param>
        public void SetGUIStrings(ResourceManager resourceManager, CultureInfo cultureInfo)
        {
            // Any exception while reading strings is shown and swallowed, which leaves some
            // captions null; a null caption later breaks the name-based menu lookups.
            try
            {
                resources = resourceManager;
                culture = cultureInfo;
                //Set GUIStrings
                //Text Strings
                ProjectTreeNodeCaption = this.resources.GetString("PatternGenerator_Project", culture);
                packagesTreeNodeCaption = this.resources.GetString("PatternGenerator_Packages", culture);
                boxesTreeNodeCaption = this.resources.GetString("PatternGenerator_Boxes", culture);
                bagsTreeNodeCaption = this.resources.GetString("PatternGenerator_Bags", culture);
                palletsTreeNodeCaption = this.resources.GetString("PatternGenerator_Pallets", culture);
                slipsheetsTreeNodeCaption = this.resources.GetString("PatternGenerator_Slipsheets", culture);
                grippersTreeNodeCaption = this.resources.GetString("PatternGenerator_Grippers", culture);
                cellTreeNodeCaption = this.resources.GetString("PatternGenerator_Cell", culture);
                cellsTreeNodeCaption = this.resources.GetString("PatternGenerator_Cells", culture);
                infeedStationsTreeNodeCaption = this.resources.GetString("PatternGenerator_InfeedStations", culture);
                buildStationsTreeNodeCaption = this.resources.GetString("PatternGenerator_BuildStations", culture);
                dispensingStationsTreeNodeCaption = this.resources.GetString("PatternGenerator_DispensingStations", culture);
                PatternTreeNodeCaption = this.resources.GetString("PatternGenerator_Patterns", culture);
                //Context MenuItems
                //ContextMenu
                addCell = resources.GetString("ProjectExplorerTreeView_AddCell", culture);
                delete = resources.GetString("PatternGenerator_Delete", culture);
                unlock = resources.GetString("PatternGenerator_unlockSecurity", culture);

                addStr = resources.GetString("PatternGenerator_Add", culture);
                boxStr = resources.GetString("PatternGenerator_Box", culture);
                bagStr = resources.GetString("PatternGenerator_Bag", culture);
                palletStr = resources.GetString("PatternGenerator_Pallet", culture);
                slipsheetStr = resources.GetString("PatternGenerator_Slipsheet", culture);
                vacuumStr = resources.GetString("PatternGenerator_Vacuum", culture);
                clampFixedEdgeStr = resources.GetString("PatternGenerator_ClampFixedEdge", culture);
                clampMovingEdgeStr = resources.GetString("PatternGenerator_ClampMovingEdge", culture);
                fixedForkStr = resources.GetString("PatternGenerator_FixedFork", culture);
                retractableForkStr = resources.GetString("PatternGenerator_RetractableFork", culture);
                VariableStrokeStr = resources.GetString("PatternGenerator_VariableStrokeFork", culture);
                BagGripperStr = resources.GetString("PatternGenerator_BagGripper", culture);
                addNewPatternStr = resources.GetString("ProjectExplorerTreeView_AddNewPattern", culture);
                openPatternFileLocationStr = resources.GetString("ProjectExplorerTreeView_OpenFileLocation", culture);
                importPatternStr = resources.GetString("ProjectExplorerTreeView_ImportPattern", culture);
                capeStr = resources.GetString("PatternGenerator_CapeCRF", culture);
                topsStr = resources.GetString("PatternGenerator_Tops", culture);
                copyPatternToCellStr = resources.GetString("PatternGenerator_CopyPatternToCell", culture);
                generateStr = resources.GetString("ProjectExplorerTreeView_GeneratePattern", culture);
                deleteStr = resources.GetString("PatternGenerator_Delete", culture); 
                CutStr = resources.GetString("PatternGenerator_Cut", culture);
                CopyStr = resources.GetString("PatternGenerator_Copy", culture);
                PasteStr = resources.GetString("PatternGenerator_Paste", culture);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A null or empty name falls back to the localized project caption. The call does nothing
        /// before CreateProjectTree has made the root node.
        /// </summary>
        public void SetProjectName(string OpenedProjectName)
        {
            if(ProjectTreeNode != null)
            {
                if(string.IsNullOrEmpty(OpenedProjectName))
                {
                    ProjectTreeNode.Text = ProjectTreeNodeCaption;
                }
                else
                {
                    ProjectTreeNode.Text = OpenedProjectName;
                }
            }
        }

        /// <summary>
        /// Method to Create a ImageList
        /// </summary>
        private void CreateImageList()
        {
            try
            {
                // The comment numbers below are the ImageIndex values used throughout this class,
                // so new images must be appended at the end and never inserted in the middle.
                ImageList = new ImageList();
                //Project 0
                ImageList.Images.Add(Properties.Resources.Project);
                //Package 1
                ImageList.Images.Add(Properties.Resources.Package);
                //Box 2
                ImageList.Images.Add(Properties.Resources.Box);
                //Pallet 3
                ImageList.Images.Add(Properties.Resources.Pallet2);
                //Slipsheet 4
                ImageList.Images.Add(Properties.Resources.Slipsheet);
                //Gripper 5
                ImageList.Images.Add(Properties.Resources.Gripper);
                //Cells   6
                ImageList.Images.Add(Properties.Resources.Cells);
                //Cell    7
                ImageList.Images.Add(Properties.Resources.Cell);
                //TrackingZone 8
                ImageList.Images.Add(Properties.Resources.Conveyor);
                //Pattern   9 
                ImageList.Images.Add(Properties.Resources.Pattern);
                //Cell 10
                ImageList.Images.Add(Properties.Resources.PatternCell);
                //Pattern File 11
                ImageList.Images.Add(Properties.Resources.PatternFile);
                //Pattern File Warning 12
                ImageList.Images.Add(Properties.Resources.PatternFileWarning);                        
                // bag 13
                ImageList.Images.Add(Properties.Resources.Bag);



                // Every image is scaled to 20 by 20 pixels when it is drawn.
                ImageList.ImageSize = new Size(20, 20);
            }
            catch (FileNotFoundException exception)
            {
                // Rethrown with a localized prefix; only the message is kept, not the original
                // exception or its stack trace.
                string exceptionMessage = resources.GetString("PatternGenerator_FileNotFoundError",culture);
                throw new FileNotFoundException(exceptionMessage + exception.Message);
            }
        }

        /// <summary>
        /// Method to Create the ProjectTree
        /// </summary>
        public void CreateProjectTree()
        {
            // Rebuilds only the fixed skeleton. Cell and pattern nodes are added later by
            // SetPatternFileManager and AddPatternNode, which need patternsTreeNode to exist
            // first.
            Nodes.Clear();

            //Create Project TreeNode
            ProjectTreeNode = Nodes.Add(ProjectTreeNodeCaption);
            ProjectTreeNode.ImageIndex = 0;
            ProjectTreeNode.SelectedImageIndex = 0;
            // The first ProjectExplorerNodeInfo argument is an ID. For the fixed nodes it follows
            // the image index, except the patterns node, which uses 7 with image 9.
            ProjectTreeNode.Tag = new ProjectExplorerNodeInfo(0, Globals.ProjectExplorerNodeType.Project, ProjectTreeNodeCaption);

            //Create Packages TreeNode
            packagesTreeNode = ProjectTreeNode.Nodes.Add(packagesTreeNodeCaption);
            packagesTreeNode.ImageIndex = 1;
            packagesTreeNode.SelectedImageIndex = 1;
            packagesTreeNode.Tag = new ProjectExplorerNodeInfo(1, Globals.ProjectExplorerNodeType.Packages, packagesTreeNodeCaption);

            //Create Boxes TreeNode
            boxesTreeNode = packagesTreeNode.Nodes.Add(boxesTreeNodeCaption);
            boxesTreeNode.ImageIndex = 2;
            boxesTreeNode.SelectedImageIndex = 2;
            boxesTreeNode.Tag = new ProjectExplorerNodeInfo(2, Globals.ProjectExplorerNodeType.Boxes, boxesTreeNodeCaption);

            //bagsTnode
            bagsTreeNode = packagesTreeNode.Nodes.Add(bagsTreeNodeCaption);
            bagsTreeNode.ImageIndex = 13;
            bagsTreeNode.SelectedImageIndex = 13;
            // Bags take ID and image 13 because the bag image was appended last to the image list.
            bagsTreeNode.Tag = new ProjectExplorerNodeInfo(13, Globals.ProjectExplorerNodeType.Bags, bagsTreeNodeCaption);

            //Create Pallets Treenode
            PalletsTreeNode = packagesTreeNode.Nodes.Add(palletsTreeNodeCaption);
            PalletsTreeNode.ImageIndex = 3;
            PalletsTreeNode.SelectedImageIndex = 3;
            PalletsTreeNode.Tag = new ProjectExplorerNodeInfo(3, Globals.ProjectExplorerNodeType.Pallets, palletsTreeNodeCaption);

            //Create Slipsheets TreeNode
            slipsheetsTreeNode = packagesTreeNode.Nodes.Add(slipsheetsTreeNodeCaption);
            slipsheetsTreeNode.ImageIndex = 4;
            slipsheetsTreeNode.SelectedImageIndex = 4;
            slipsheetsTreeNode.Tag = new ProjectExplorerNodeInfo(4, Globals.ProjectExplorerNodeType.Slipsheets, slipsheetsTreeNodeCaption);

            //Create Grippers TreeNode
            grippersTreeNode = ProjectTreeNode.Nodes.Add(grippersTreeNodeCaption);
            grippersTreeNode.ImageIndex = 5;
            grippersTreeNode.SelectedImageIndex = 5;
            grippersTreeNode.Tag = new ProjectExplorerNodeInfo(5, Globals.ProjectExplorerNodeType.Grippers, grippersTreeNodeCaption);

            //Create Cells TreeNode
            cellsTreeNode = ProjectTreeNode.Nodes.Add(cellsTreeNodeCaption);
            cellsTreeNode.ImageIndex = 6;
            cellsTreeNode.SelectedImageIndex = 6;
            cellsTreeNode.Tag = new ProjectExplorerNodeInfo(6, Globals.ProjectExplorerNodeType.Cells, cellsTreeNodeCaption);

            //Create Patterns TreeNode
            patternsTreeNode = ProjectTreeNode.Nodes.Add(PatternTreeNodeCaption);
            patternsTreeNode.ImageIndex = 9;
            patternsTreeNode.SelectedImageIndex = 9;
            patternsTreeNode.Tag = new ProjectExplorerNodeInfo(7, Globals.ProjectExplorerNodeType.Patterns, PatternTreeNodeCaption);

            // Only the root is expanded, so its direct children show while the package subnodes
            // stay folded.
            ProjectTreeNode.Expand();
        }

        /// <summary>
        /// Method to Set the eventaggregator for the ProjectExplorerTreeView
        /// </summary>
        /// <param name="eventAggregator"></param>
        public void SetEventAggregator(ControlsEventAggregator eventAggregator)
        {
            // Subscriptions are added on every call and nothing here unsubscribes, so calling this
            // twice makes each change be handled twice.
            this.eventAggregator = eventAggregator;
            this.eventAggregator.Subscribe<CellNameChangedEvent>(e => CellNameChangedEvent(e));
            this.eventAggregator.Subscribe<PatternNameChangedEvent>(e => PatternNameChangedEvent(e));
            this.eventAggregator.Subscribe<PatternCellChangedEvent>(e => PatternCellChangedEvent(e));
            this.eventAggregator.Subscribe<CellTableChangeEvent>(e => CellTableChanged(e));
        }

        /// <summary>
        /// Method to set the patternFileManager
        /// </summary>
        /// <param name="patternManager"></param>
        public void SetPatternFileManager(PatternFileManager.PatternFileManager patternManager)
        {
            //Keep a reference to the patternManager
            patternFileManager = patternManager;
            //Create the cell nodes
            CreateCellNodes();
        }

        public ProjectExplorerNodeInfo SelectedNodeInfo
        {
            get
            {
                // Throws if nothing is selected or if the selected node's Tag is not a
                // ProjectExplorerNodeInfo.
                return (ProjectExplorerNodeInfo)SelectedNode.Tag;
            }
        }

        /// <summary>
        /// Method to delete the selected node from the project explorer.
        /// </summary>
        public void DeleteSelectedNode()
        {
            // Assumes a node is selected. A cell's mirror under the patterns node is removed only
            // while it holds no pattern files, so a cell that still owns patterns leaves its
            // pattern group in place.
            ProjectExplorerNodeInfo nodeInfo = (ProjectExplorerNodeInfo)SelectedNode.Tag;
            //If the treenode is a cell also remove the reference node in the patterns node
            if (nodeInfo.Type == Globals.ProjectExplorerNodeType.Cell)
            {
                TreeNode PatternPalletizationCellNode = null;
                //Search for the PatternPalletizationCell node
                PatternPalletizationCellNode = patternsTreeNode.Nodes.OfType<TreeNode>().
                        FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(nodeInfo.ID));
                if (PatternPalletizationCellNode != null)
                {
                    if (PatternPalletizationCellNode.Nodes.Count <= 0)
                    {
                        //Remove the node
                        PatternPalletizationCellNode.Remove();
                    }
                }
            }
            //Remove the selected node
            SelectedNode.Remove();
        }
        
        private void ProjectExplorerTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        private void ProjectExplorerTreeView_DoubleClick(object sender, EventArgs e)
        {
             if(SelectedNode != null)
             {
                //Check on security if opening a cell object
                ProjectExplorerDoubleClickEvent doubleClickEvent = new ProjectExplorerDoubleClickEvent((ProjectExplorerNodeInfo)SelectedNode.Tag);
                // Station, cell and gripper nodes are protected. When the project is locked and
                // the security check is on, an unlock is requested first, and the node opens only
                // if that request leaves the project authenticated.
                if ((doubleClickEvent.Node.Type == Globals.ProjectExplorerNodeType.InfeedStations ||   //infeed
                     doubleClickEvent.Node.Type == Globals.ProjectExplorerNodeType.BuildStations  ||   //Buildstation
                     doubleClickEvent.Node.Type == Globals.ProjectExplorerNodeType.DispensingStations || // Picking Destination
                     doubleClickEvent.Node.Type == Globals.ProjectExplorerNodeType.Cell ||           //cell
                     doubleClickEvent.Node.Type == Globals.ProjectExplorerNodeType.Grippers) &&      //Grippers
                     patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }
             }
             //Check if the selected node is a cell sub item and create a new event with infeed/picking destination 
             if(SelectedNode != null)
             {
                ProjectExplorerNodeInfo nodeInfo = (ProjectExplorerNodeInfo)SelectedNode.Tag;

                //Selected node is a subnode of a cell node
                if(SelectedNode.Parent != null)
                {
                    //Parent node data
                    ProjectExplorerNodeInfo parentNodeInfo = (ProjectExplorerNodeInfo)SelectedNode.Parent.Tag;

                    //Cell
                    if(parentNodeInfo.Type == Globals.ProjectExplorerNodeType.Cell && SelectedNode.Parent.Parent.Text == this.cellsTreeNode.Text)
                    {
                        //Modify Event Type to infeed or picking destination
                        ProjectExplorerNodeInfo modifiedNodeInfo = new ProjectExplorerNodeInfo(parentNodeInfo.ID, nodeInfo.Type, parentNodeInfo.Name);
                        ProjectExplorerDoubleClickEvent updatedEvent = new ProjectExplorerDoubleClickEvent(modifiedNodeInfo);
                        this.eventAggregator.Publish<ProjectExplorerDoubleClickEvent>(updatedEvent);
                    }
                    else
                    {
                        //Pattern File
                        if(SelectedNode.Parent.Text != patternsTreeNode.Text)
                        {
                            //Standard Process
                            ProjectExplorerDoubleClickEvent doubleClickEvent = new ProjectExplorerDoubleClickEvent((ProjectExplorerNodeInfo)SelectedNode.Tag);
                            this.eventAggregator.Publish<ProjectExplorerDoubleClickEvent>(doubleClickEvent);
                        }
                    }
                }
             }
        }

        private void CreateCellNodes()
        {
            //Create the cell nodes
            //Reset the cells treenode
            cellsTreeNode.Nodes.Clear();
            //Iterate through the cell table to create the nodes
            foreach (DataRow row in patternFileManager.DataSet.Cell.Rows)
            {
                // CellID is parsed from its text form, so a null or non-numeric value throws
                // FormatException and stops the whole rebuild.
                int cellId = Int32.Parse(row["CellID"].ToString());
                string cellName = row["Name"].ToString();
                AddCellNode(cellId, cellName);
            }
        }

        /// <summary>
        /// Example: caption "Cell", ID 3, name "Line A" gives "Cell 3 - Line A". The same text is
        /// used for Name, Text and the node info on both the cell node and its pattern mirror.
        /// </summary>
        private string GetCellNodeName(int cellID, string cellName)
        {
            return cellTreeNodeCaption + " " + cellID + " - " + cellName;
        }
        /// <summary>
        /// Every cell is created twice: once under Cells with its three station nodes, and once as
        /// an empty group under the patterns node that later holds the cell's pattern files. Both
        /// copies share the cell ID.
        /// </summary>
        private TreeNode AddCellNode(int cellID, string cellName)
        {
            string cellNodeName = GetCellNodeName(cellID, cellName);
            //Create Cell Node 
            cellTreeNode = cellsTreeNode.Nodes.Add(cellNodeName);
            cellTreeNode.Name = cellNodeName;
            cellTreeNode.ImageIndex = 7;
            cellTreeNode.SelectedImageIndex = 7;
            cellTreeNode.Tag = new ProjectExplorerNodeInfo(cellID, Globals.ProjectExplorerNodeType.Cell, cellNodeName);
            // Duplicate cell IDs are not rejected; the ID searches elsewhere in this class then
            // find only the first node with that ID.
            cellNodes.Add(cellTreeNode);

            //Create Infeed Stations cell.

            infeedStationsTreeNode = cellTreeNode.Nodes.Add(infeedStationsTreeNodeCaption);
            infeedStationsTreeNode.ImageIndex = 8;
            infeedStationsTreeNode.SelectedImageIndex = 8;
            infeedStationsTreeNode.Tag = new ProjectExplorerNodeInfo(cellID, Globals.ProjectExplorerNodeType.InfeedStations, infeedStationsTreeNodeCaption);

            //Create Build Stations cell
            BuildStationsTreeNode = cellTreeNode.Nodes.Add(buildStationsTreeNodeCaption);
            BuildStationsTreeNode.ImageIndex = 8;
            BuildStationsTreeNode.SelectedImageIndex = 8;
            BuildStationsTreeNode.Tag = new ProjectExplorerNodeInfo(cellID, Globals.ProjectExplorerNodeType.BuildStations, buildStationsTreeNodeCaption);

            //Create DispensingStations Cell
            dispensingStationsTreeNode = cellTreeNode.Nodes.Add(dispensingStationsTreeNodeCaption);
            dispensingStationsTreeNode.ImageIndex = 8;
            dispensingStationsTreeNode.SelectedImageIndex = 8;
            dispensingStationsTreeNode.Tag = new ProjectExplorerNodeInfo(cellID, Globals.ProjectExplorerNodeType.DispensingStations, dispensingStationsTreeNodeCaption);

            //Add Cell node to patterns node
            TreeNode cellPatternNode = new TreeNode(cellNodeName);
            cellPatternNode.Name = cellNodeName;
            cellPatternNode.ImageIndex = 10;
            cellPatternNode.SelectedImageIndex = 10;
            cellPatternNode.Tag = new ProjectExplorerNodeInfo(cellID, Globals.ProjectExplorerNodeType.Cells, cellNodeName);
            patternsTreeNode.Nodes.Add(cellPatternNode);

            return cellTreeNode;
        }
        /// <summary>
        /// Publishes the open request before selecting, so subscribers see the double-click event
        /// while the previous node is still selected.
        /// </summary>
        public void AddNewCellNode(int cellID, string cellName, bool openCell)
        {
            TreeNode addedNode = AddCellNode(cellID, cellName);

            //Open the new node
            if (openCell)
            { 
                ProjectExplorerDoubleClickEvent doubleClickEvent = new ProjectExplorerDoubleClickEvent((ProjectExplorerNodeInfo)addedNode.Tag);
                this.eventAggregator.Publish<ProjectExplorerDoubleClickEvent>(doubleClickEvent);
            }
            this.SelectedNode = addedNode;

        }

        /// <summary>
        /// Throws a localized exception when no pattern group exists for the cell, for example when
        /// the cell ID has no node under patterns.
        /// </summary>
        public void AddNewPatternNode(int patternID, string patternName, int patternCellID)
        {
            TreeNode addedNode = AddPatternNode(patternID, patternName, patternCellID, true);
            if (addedNode != null)
            {
                //Open the pattern file
                ProjectExplorerDoubleClickEvent doubleClickEvent = new ProjectExplorerDoubleClickEvent((ProjectExplorerNodeInfo)addedNode.Tag);
                this.eventAggregator.Publish<ProjectExplorerDoubleClickEvent>(doubleClickEvent);
           
                this.SelectedNode = addedNode;
            }
            else
            {
                string exceptionMessage = this.resources.GetString("ProjectExplorerTreeView_AddNodeError", culture);
                throw new Exception(exceptionMessage);
            }
        }

        /// <summary>
        /// Method to add an palletization Pattern Node and its pattern Files
        /// </summary>
        /// <param name="patternID"></param>
        /// <param name="patternCellID"></param>
        public TreeNode AddPatternNode(int patternID, string patternName, int patternCellID, bool patternExists)
        {
            //Linq Query to find the associated Cell Node
            //Search for the Cell node that has an ID that is equal to the patternCellID
            TreeNode patternPalletizationCellNode = null;
            patternPalletizationCellNode = patternsTreeNode.Nodes.OfType<TreeNode>().
                                           FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(patternCellID));

            if (patternPalletizationCellNode != null)
            {
                //Get the index of the item to be inserted in the nodes by string comparison
                int newIndex = GetNodeIndexByText(patternName, patternPalletizationCellNode.Nodes);
                // -1 means no sibling sorts after the new name, so the node is appended at the
                // end.
                if (newIndex >= 0)
                    patternTreeNode = patternPalletizationCellNode.Nodes.Insert(newIndex, patternName);
                else
                    patternTreeNode = patternPalletizationCellNode.Nodes.Add(patternName);

                patternTreeNode.Name = patternName;
                patternTreeNode.Text = patternName;
                //If the pattern exists use the pattern file image, otherwise the warning image
                if (patternExists == true)
                {
                    patternTreeNode.ImageIndex = 11;
                    patternTreeNode.SelectedImageIndex = 11;
                }
                else
                {
                    patternTreeNode.ImageIndex = 12;
                    patternTreeNode.SelectedImageIndex = 12;
                }
                //Insert the tag container with pattern data here
                patternTreeNode.Tag = new ProjectExplorerNodeInfo(patternID, Globals.ProjectExplorerNodeType.PatternFile, patternName);
                return patternTreeNode;
            }
            return null;
        }

        /// <summary>
        /// Adds the given node as is, with no sorting and no Tag change, and silently does nothing
        /// when the cell group is missing.
        /// </summary>
        public void AddPatternNode(TreeNode patternNode,int patternCellID)
        {
            TreeNode patternCellNode = null;
            patternCellNode = patternsTreeNode.Nodes.OfType<TreeNode>().
                                FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(patternCellID));
            if (patternCellNode != null)
            {
                patternCellNode.Nodes.Add(patternNode);
            }
        }
        /// <summary>
        /// Returns the index of the first node whose text sorts after text, using the current
        /// culture and case-sensitive comparison, or -1 if there is none. Example: inserting "B"
        /// among "A","C" returns 1. An equal name does not count as greater, so a duplicate goes
        /// after its twin.
        /// </summary>
        private int GetNodeIndexByText(string text, TreeNodeCollection treeNode)
        {
            foreach (TreeNode n in treeNode)
            {
                //Compare using String based comparison can also use number based comparison for true numerical comparison
                //if text is < n.text then return the node
                //If node equals equals text then 0
                //If node less than text -1
                if (String.Compare(text, n.Text) < 0)
                {
                    return n.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Method to remove a pattern treenode from the package manager
        /// </summary>
        /// <param name="patternName"></param>
        public void RemovePatternNode(string patternName)
        {
            // The key is matched against the Name of the pattern nodes inside each cell group
            // under the patterns node.
            TreeNode patternNode = patternsTreeNode.Nodes.OfType<TreeNode>().
                                   Select(n => n.Nodes[patternName]).FirstOrDefault(n => n != null);
            if (patternNode != null)
            {
                patternNode.Remove();
                this.SelectedNode = this.patternsTreeNode;
            }
        }

        #region PattterAggregatorEvents
        /// <summary>
        /// Subscribed in SetEventAggregator, but it does nothing.
        /// </summary>
        private void CellTableChanged(CellTableChangeEvent e)
        {
            
        }

        
        private void CellNameChangedEvent(CellNameChangedEvent e)
        {
            SetCellNodeName(e.CellID, e.CellName);
        }

        private void PatternNameChangedEvent(PatternNameChangedEvent e)
        {
            SetPatternNodeName(e.PatternID, e.PatternName, e.CellID);
        }

        private void PatternCellChangedEvent(PatternCellChangedEvent e)
        {
            SetPatternNodeCell(e.PatternID, e.OldCellID, e.NewCellID);
        }
        #endregion
        
        /// <summary>
        /// Renames both copies of the cell and replaces each Tag so that its stored name matches.
        /// The IDs stay the same, so lookups keep working.
        /// </summary>
        public void SetCellNodeName(int cellID, string cellName)
        {
            //Cell Node
            //Find the Cell node
            TreeNode cellNode = null;
            cellNode = this.cellsTreeNode.Nodes.OfType<TreeNode>().
                            FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(cellID));            

            //Change the nodes of the cells
            if(cellNode != null)
            {
                string newNodeName = GetCellNodeName(cellID,cellName);
                cellNode.Text = newNodeName;
                cellNode.Name = newNodeName;
                cellNode.Tag = new ProjectExplorerNodeInfo(cellID, Globals.ProjectExplorerNodeType.Cell, newNodeName);
            }

            //Set the node with the palletizationcell node
            
            TreeNode patternPalletizationCellNode = null;
            patternPalletizationCellNode = this.patternsTreeNode.Nodes.OfType<TreeNode>().
                            FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(cellID));
            

            //Change the nodes of the cells
            if(patternPalletizationCellNode != null)
            {
                string newNodeName = GetCellNodeName(cellID,cellName);
                patternPalletizationCellNode.Text = newNodeName;
                patternPalletizationCellNode.Name = newNodeName;
                patternPalletizationCellNode.Tag = new ProjectExplorerNodeInfo(cellID, Globals.ProjectExplorerNodeType.Cells, newNodeName);
            }
        }

        /// <summary>
        /// Renaming is done by removing the node and adding it again, so the new name is placed
        /// back in sorted order. The re-added node always gets the normal file image, even if it
        /// was showing the warning icon before.
        /// </summary>
        public void SetPatternNodeName(int patternID, string newPatternName, int cellID)
        {
            //Find the PatternPalletizationCell Node 
            //And find the pattern node with this cell
            TreeNode patternPalletizationCell = null;
            patternPalletizationCell = this.patternsTreeNode.Nodes.OfType<TreeNode>().
                                       FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(cellID));

            if(patternPalletizationCell != null)
            {
                //Remove current pattern with this name
                //Find the Pattern node
                TreeNode patternNode = null;
                patternNode = patternPalletizationCell.Nodes.OfType<TreeNode>().
                              FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(patternID));

                if(patternNode != null)
                {
                    //Remove the pattern node and add a new one with the new name
                    patternNode.Remove();
                    AddPatternNode(patternID, newPatternName, cellID, true);
                }
            }

        }

        /// <summary>
        /// Does nothing when the cell is unchanged or when the old node cannot be found. The
        /// pattern name is taken from the node's Tag rather than its Text. If the new cell has no
        /// group, the node is lost, because AddPatternNode returns null after the old node has
        /// already been removed.
        /// </summary>
        public void SetPatternNodeCell(int patternID, int oldCellID, int newCellID)
        {
            if (oldCellID != newCellID)
            {
                //Find the PatternPalletizationCell Node 
                //And find the pattern node with this cell
                TreeNode oldPatternCell = null;
                oldPatternCell = this.patternsTreeNode.Nodes.OfType<TreeNode>().
                                           FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(oldCellID));

                if (oldPatternCell != null)
                {
                    //Remove current pattern with this name
                    //Find the Pattern node
                    TreeNode patternNode = null;
                    patternNode = oldPatternCell.Nodes.OfType<TreeNode>().
                                  FirstOrDefault(n => ((ProjectExplorerNodeInfo)n.Tag).ID.Equals(patternID));

                    if (patternNode != null)
                    {
                        string patternName = ((ProjectExplorerNodeInfo)patternNode.Tag).Name;
                        //Remove the pattern node and add a new one under the new cell
                        patternNode.Remove();
                        AddPatternNode(patternID, patternName, newCellID, true);
                    }
                }
            }

        }

        /// <summary>
        /// Method for suppressing the collapsing of nodes when doubleclicking on a treenode
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            // The flag is set after the base call so the collapse triggered by the same double
            // click is the one that gets cancelled.
            base.OnNodeMouseDoubleClick(e);
            cancelNextCollapse = true;
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);
            // Every collapse clears the flag, so only the single collapse that follows a double
            // click is blocked.
            e.Cancel = cancelNextCollapse;
            cancelNextCollapse = false;
        }

        /// <summary>
        /// Method that lets the editor control change the language setting
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="resourceManager"></param>
        /// <param name="cultureInfo"></param>
        protected void OnEventCultureChange(object Sender, ResourceManager resourceManager, CultureInfo cultureInfo)
        {
            SetGUIStrings(resourceManager, cultureInfo);
            UpdateNodeText();
            CreatePackageContextMenu();
            CreateGripperContextMenu();
            CreateCellContextMenu();
            CreatePatternContexMenu();
        }

        /// <summary>
        /// Method that updates the text from the nodes
        /// </summary>
        private void UpdateNodeText()
        {
            // Bags, station and cell nodes are not relabelled, so those captions keep the old
            // language until the tree is rebuilt.
            ProjectTreeNode.Text = ProjectTreeNodeCaption;
            packagesTreeNode.Text = packagesTreeNodeCaption;
            boxesTreeNode.Text = boxesTreeNodeCaption;
            PalletsTreeNode.Text = palletsTreeNodeCaption;
            slipsheetsTreeNode.Text = slipsheetsTreeNodeCaption;
            grippersTreeNode.Text = grippersTreeNodeCaption;
            cellsTreeNode.Text = cellsTreeNodeCaption;
            patternsTreeNode.Text = PatternTreeNodeCaption;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.LineColor = System.Drawing.Color.Black;
            this.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.ProjectExplorerTreeView_BeforeSelect);
            this.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ProjectExplorerTreeView_AfterSelect);
            this.DoubleClick += new System.EventHandler(this.ProjectExplorerTreeView_DoubleClick);
            this.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ProjectExplorerTreeView_NodeMouseClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ProjectExplorerTreeView_MouseUp);
            this.ResumeLayout(false);
        }
        #endregion

        #region ContextMenu
        private void CreatePackageContextMenu()
        {
            //Context Menus for package Treenode
            //Create Root context Menu
            packageContextMenu = new ContextMenu();
            // Parent items get no handler and only hold submenus. A parent must be added before
            // its children, because AddMenuItem finds the parent by Name.
            AddMenuItem(packageContextMenu, null, addStr, null);
            AddMenuItem(packageContextMenu, addStr, boxStr, TreeNodeContextMenu_AddBoxClick);
            AddMenuItem(packageContextMenu, addStr, bagStr, TreeNodeContextMenu_AddBagClick);
            AddMenuItem(packageContextMenu, addStr, palletStr, TreeNodeContextMenu_AddPalletClick);
            AddMenuItem(packageContextMenu, addStr, slipsheetStr, TreeNodeContextMenu_AddSlipsheetClick);
        }

        /// <summary>
        /// Method to create the GripperTreeNode ContextMenu
        /// </summary>
        private void CreateGripperContextMenu()
        {
            //Context Menu for Grippers Treenode
            //Create Root context Menu
            gripperContextMenu = new ContextMenu();
            AddMenuItem(gripperContextMenu, null, addStr, null);
            AddMenuItem(gripperContextMenu, addStr, vacuumStr, TreeNodeContextMenu_AddVacuumGripperClick);
            AddMenuItem(gripperContextMenu, addStr, clampFixedEdgeStr, TreeNodeContextMenu_AddClampFixedEdgeGripperClick);
            AddMenuItem(gripperContextMenu, addStr, clampMovingEdgeStr, TreeNodeContextMenu_AddClampMovingEdgeGripperClick);
            AddMenuItem(gripperContextMenu, addStr, fixedForkStr, TreeNodeContextMenu_AddFixedForkGripperClick);
            AddMenuItem(gripperContextMenu, addStr, retractableForkStr, TreeNodeContextMenu_AddRetractableForkGripperClick);
            AddMenuItem(gripperContextMenu, addStr, VariableStrokeStr, TreeNodeContextMenu_AddVariableStrokeForkGripperClick);
            AddMenuItem(gripperContextMenu, addStr, BagGripperStr, TreeNodeContextMenu_AddBagGripperClick);
        }

        /// <summary>
        /// Method to Create the cell contextmenu 
        /// </summary>
        private void CreateCellContextMenu()
        {
            cellContextMenu = new ContextMenu();
            AddMenuItem(cellContextMenu, null, addCell, TreeNodeContextMenu_AddCellClick);
            AddMenuItem(cellContextMenu, null, delete, TreeNodeContextMenu_DeleteCellClick);
            AddMenuItem(cellContextMenu, null, unlock, TreeNodeContextMenu_UnlockCellClick);
        }

        private void CreatePatternContexMenu()
        {
            patternContextMenu = new ContextMenu();
            AddMenuItem(patternContextMenu, null, addNewPatternStr, TreeNodeContextMenu_AddNewPatternClick);            
            AddMenuItem(patternContextMenu, null, importPatternStr, null);
            AddMenuItem(patternContextMenu, importPatternStr, capeStr, TreeNodeContextMenu_ImportCapePatternClick);
            AddMenuItem(patternContextMenu, importPatternStr, topsStr, TreeNodeContextMenu_ImportTopsPatternClick);
            AddMenuItem(patternContextMenu, null, generateStr, TreeNodeContextMenu_GeneratePatternClick);
            AddMenuItem(patternContextMenu, null, copyPatternToCellStr, TreeNodeContextMenu_CopyPatternToCellClick);
            AddMenuItem(patternContextMenu, null, deleteStr, TreeNodeContextMenu_RemovePatternClick);
            AddMenuItem(patternContextMenu, null, openPatternFileLocationStr, TreeNodeContextMenu_OpenPatternFileLocationClick);
        }

        /// <summary>
        /// Method to add menu items to the context menu
        /// </summary>
        /// <param name="cm"></param>
        /// <param name="handler"></param>
        private MenuItem AddMenuItem(ContextMenu cm,string parentMenuItem, string text, System.EventHandler handler)
        {
            // The caption doubles as the item Name, and MouseUp finds items by that Name. If the
            // named parent is missing, the item is created but never attached.
            MenuItem mi = new MenuItem(text, handler);
            mi.Name = text;            
            //If the parent menu item is null then add it to the root context menu
            if(parentMenuItem == null)
            {
                cm.MenuItems.Add(mi);
            }
            else if(cm.MenuItems[parentMenuItem] != null)
            {
                //Root menu item
                cm.MenuItems[parentMenuItem].MenuItems.Add(mi);
            }

            return mi;      
        }


        private void ProjectExplorerTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Right-click selects the node under the cursor before showing a menu, so handlers
                // that read SelectedNode act on the clicked node.
                if (e.Button == MouseButtons.Right)
                {
                    //Obtain the Tree node closest to the Mouse location
                    Point position = new Point(e.X, e.Y);
                    TreeNode selectedNode = this.GetNodeAt(position);
                    if (selectedNode != null)
                    {
                        this.SelectedNode = selectedNode;
                        // Menus are chosen by comparing node text with the fixed node captions, so
                        // a cell or pattern whose name equals one of those captions gets that
                        // node's menu.
                        if(selectedNode.Text == this.packagesTreeNode.Text)
                        {
                            this.packageContextMenu.Show(this, e.Location);
                        }
                        else if(selectedNode.Text == this.grippersTreeNode.Text)
                        {
                            this.gripperContextMenu.Show(this, e.Location);
                        }
                        else if(selectedNode.Text == this.cellsTreeNode.Text)
                        {
                            //Show only the add cell item
                            this.cellContextMenu.MenuItems[addCell].Visible = true;
                            this.cellContextMenu.MenuItems[delete].Visible = false;
                            // Unlock is offered only while the project is not authenticated.
                            this.cellContextMenu.MenuItems[unlock].Visible = !patternFileManager.ProjectConfig.Authenticated;
                            this.cellContextMenu.Show(this, e.Location);
                        }
                        else if(selectedNode.Parent != null)
                        {
                            // Direct children of the patterns node are cell groups: they get add,
                            // import and open-folder items but not generate, delete or copy.
                            if (selectedNode.Parent.Text == this.patternsTreeNode.Text)
                            {
                                this.patternContextMenu.MenuItems[addNewPatternStr].Visible = true;
                                this.patternContextMenu.MenuItems[openPatternFileLocationStr].Visible = true;
                                this.patternContextMenu.MenuItems[importPatternStr].Visible = true;
                                this.patternContextMenu.MenuItems[generateStr].Visible = false;
                                this.patternContextMenu.MenuItems[openPatternFileLocationStr].Visible = true;
                                this.patternContextMenu.MenuItems[deleteStr].Visible = false;
                                this.patternContextMenu.MenuItems[copyPatternToCellStr].Visible = false;
                                this.patternContextMenu.Show(this, e.Location);
                            }
                            // This is a separate if, not an else, so the cell-group test above and
                            // this cell test are both checked for the same node.
                            if (selectedNode.Parent.Text == this.cellsTreeNode.Text)
                            {
                                //Show only the delete cell item
                                this.cellContextMenu.MenuItems[addCell].Visible = false;
                                this.cellContextMenu.MenuItems[delete].Visible = true;
                                this.cellContextMenu.MenuItems[unlock].Visible = !patternFileManager.ProjectConfig.Authenticated;

                                this.cellContextMenu.Show(this, e.Location);
                            }
                            else if(selectedNode.Parent.Parent != null)
                            {
                                // Grandchildren of the patterns node are pattern files: they get
                                // generate, copy, delete and open-folder items, but not add or
                                // import.
                                if (selectedNode.Parent.Parent.Text == this.patternsTreeNode.Text)
                                {
                                    this.patternContextMenu.MenuItems[addNewPatternStr].Visible = false;
                                    this.patternContextMenu.MenuItems[importPatternStr].Visible = false;
                                    this.patternContextMenu.MenuItems[generateStr].Visible = true;
                                    this.patternContextMenu.MenuItems[openPatternFileLocationStr].Visible = true;
                                    this.patternContextMenu.MenuItems[deleteStr].Visible = true;
                                    this.patternContextMenu.MenuItems[copyPatternToCellStr].Visible = true;
                                    this.patternContextMenu.Show(this, e.Location);
                                }
                            }
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        //Context Menu Handlers
        private void TreeNodeContextMenu_AddBoxClick(object sender, EventArgs e)
        {
            try
            {
                //Fire the add new package event
                AddNewPackageEvent argument = new AddNewPackageEvent(Globals.PackageType.Box);
                this.eventAggregator.Publish<AddNewPackageEvent>(argument);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }       
        private void TreeNodeContextMenu_AddBagClick(object sender, EventArgs e)
        {
            try
            {
                //Fire the add new package event
                AddNewPackageEvent argument = new AddNewPackageEvent(Globals.PackageType.Bag);
                this.eventAggregator.Publish<AddNewPackageEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TreeNodeContextMenu_AddPalletClick(object sender, EventArgs e)
        {
            try
            {
                //Fire the add new package event
                AddNewPackageEvent argument = new AddNewPackageEvent(Globals.PackageType.Pallet);
                this.eventAggregator.Publish<AddNewPackageEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TreeNodeContextMenu_AddSlipsheetClick(object sender, EventArgs e)
        {
            try
            {
                //Fire the add new package event
                AddNewPackageEvent argument = new AddNewPackageEvent(Globals.PackageType.Slipsheet);
                this.eventAggregator.Publish<AddNewPackageEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TreeNodeContextMenu_AddVacuumGripperClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }

                //Fire the add new gripper event
                AddNewGripperEvent argument = new AddNewGripperEvent(Globals.GripperType.VacuumGripper);
                this.eventAggregator.Publish<AddNewGripperEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TreeNodeContextMenu_AddClampFixedEdgeGripperClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }

                //Fire the add new gripper event
                AddNewGripperEvent argument = new AddNewGripperEvent(Globals.GripperType.ClampGripperFixedEdge);
                this.eventAggregator.Publish<AddNewGripperEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TreeNodeContextMenu_AddClampMovingEdgeGripperClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }

                //Fire the add new gripper event
                AddNewGripperEvent argument = new AddNewGripperEvent(Globals.GripperType.ClampGripperMovingEdge);
                this.eventAggregator.Publish<AddNewGripperEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TreeNodeContextMenu_AddFixedForkGripperClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }

                //Fire the add new gripper event
                AddNewGripperEvent argument = new AddNewGripperEvent(Globals.GripperType.FixedForkGripper);
                this.eventAggregator.Publish<AddNewGripperEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TreeNodeContextMenu_AddRetractableForkGripperClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }

                //Fire the add new gripper event
                AddNewGripperEvent argument = new AddNewGripperEvent(Globals.GripperType.RetractableForkGripper);
                this.eventAggregator.Publish<AddNewGripperEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TreeNodeContextMenu_AddVariableStrokeForkGripperClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }

                //Fire the add new gripper event
                AddNewGripperEvent argument = new AddNewGripperEvent(Globals.GripperType.VariableStrokeFork);
                this.eventAggregator.Publish<AddNewGripperEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_AddBagGripperClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }

                //Fire the add new gripper event
                AddNewGripperEvent argument = new AddNewGripperEvent(Globals.GripperType.BagGripper);
                this.eventAggregator.Publish<AddNewGripperEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_AddCellClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }
                // Published with a null payload; the subscriber has to work out what to add on its
                // own.
                this.eventAggregator.Publish<AddNewCellEvent>(null);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TreeNodeContextMenu_DeleteCellClick(object sender, EventArgs e)
        {
            try
            {
                //If unlocking fails don't open the node object
                if (patternFileManager.ProjectConfig.Authenticated == false && patternFileManager.ProjectConfig.SecurityCheck == true)
                {
                    //Unlock the selected item
                    //Call the same event handler used by the context menu
                    this.TreeNodeContextMenu_UnlockCellClick(sender, e);
                    //If unlocking fails don't open the node object
                    if (patternFileManager.ProjectConfig.Authenticated == false)
                        return;
                }
                // Published with a null payload, so the subscriber is expected to act on the item
                // that is currently selected.
                this.eventAggregator.Publish<DeleteItemEvent>(null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// This handler only publishes the request. Callers that check Authenticated right
        /// afterwards depend on the subscriber finishing its dialog synchronously.
        /// </summary>
        private void TreeNodeContextMenu_UnlockCellClick(object sender, EventArgs e)
        {
            //Security confirmation dialog
            //The user will be prompted with a dialog that will ask for the users he has to log in                
            //The event handler is the one responsible for reevaluating the settings
            //If theyt are correct the project will be unlocked and available to make changes
            try
            {
                //Fire an event to unlock the item
                this.eventAggregator.Publish<UnlockItemEvent>(null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void TreeNodeContextMenu_AddNewPatternClick(object sender, EventArgs e)
        {
            try
            {
                //Pattern Cell number
                int patternCellID = 0;
                //Check if its from a cell node collapsed
                if (SelectedNode.Parent != null)
                {
                    if (((ProjectExplorerNodeInfo)SelectedNode.Parent.Tag).Type == Globals.ProjectExplorerNodeType.Patterns)
                    {
                        patternCellID = ((ProjectExplorerNodeInfo)SelectedNode.Tag).ID;
                    }
                }

                //Fire the new event
                AddNewPatternEvent argument = new AddNewPatternEvent(patternCellID);
                this.eventAggregator.Publish<AddNewPatternEvent>(argument);            
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void TreeNodeContextMenu_OpenPatternFileLocationClick(object sender, EventArgs e)
        {
            try
            {
                // Without per-project subdirectories, the folder opened is the output root itself.
                string directory = this.patternFileManager.ProjectConfig.PatternsOutputDirectory;
                //Determine if the project is using Project and CellSubdirectories
                if (this.patternFileManager.ProjectConfig.CreateProjectAndCellSubdirectories)
                {
                    int patternCellID = 0;
                    //Check if its from a cell node collapsed
                    if (SelectedNode.Parent != null)
                    {
                        if (((ProjectExplorerNodeInfo)SelectedNode.Parent.Tag).Type == Globals.ProjectExplorerNodeType.Patterns)
                        {
                            patternCellID = ((ProjectExplorerNodeInfo)SelectedNode.Tag).ID;
                        }
                        else if (((ProjectExplorerNodeInfo)SelectedNode.Tag).Type == Globals.ProjectExplorerNodeType.PatternFile)
                        {
                            // For a pattern file, the cell ID comes from its parent group.
                            patternCellID = ((ProjectExplorerNodeInfo)SelectedNode.Parent.Tag).ID;
                        }

                        //Pattern Cell Generation
                        string outputDirectory = this.patternFileManager.ProjectConfig.PatternsOutputDirectory;
                        string outputDir = this.patternFileManager.ProjectConfig.PatternsOutputDirectory;
                        // Adds a trailing backslash only if one is missing. An empty path has
                        // length 0, so Substring takes nothing and a backslash is appended.
                        // Example: "D:\\Out" gives "D:\\Out\\<project>\\Cell2\\".
                        if(outputDir.Substring(outputDir.Length - Math.Min(1, outputDir.Length)) != @"\")
                        {
                            outputDirectory = this.patternFileManager.ProjectConfig.PatternsOutputDirectory + @"\";
                        }
                        string cell = "Cell" + patternCellID.ToString();
                        //Get the name of the project file
                        string projectFileName = System.IO.Path.GetFileNameWithoutExtension(patternFileManager.ProjectConfig.OpenedProjectFile);
                        directory = outputDirectory + projectFileName + @"\" + cell + @"\";
                    }
                }
                // Explorer is started with the path whether or not it exists.
                Process.Start("Explorer", directory);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }
        private void TreeNodeContextMenu_ImportCapePatternClick(object sender, EventArgs e)
        {
            try
            {
                //Pattern Cell number
                int patternCellID = 0;
                //Check if its from a cell node collapsed
                if (SelectedNode.Parent != null)
                {
                    // As with adding a pattern, only a cell group under patterns supplies a cell
                    // ID; otherwise 0 is sent.
                    if (((ProjectExplorerNodeInfo)SelectedNode.Parent.Tag).Type == Globals.ProjectExplorerNodeType.Patterns)
                    {
                        patternCellID = ((ProjectExplorerNodeInfo)SelectedNode.Tag).ID;
                    }
                }

                //Fire the new event
                ImportCapePatternEvent argument = new ImportCapePatternEvent(patternCellID);
                this.eventAggregator.Publish<ImportCapePatternEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void TreeNodeContextMenu_ImportTopsPatternClick(object sender, EventArgs e)
        {
            try
            {
                //Pattern Cell number
                int patternCellID = 0;
                //Check if its from a cell node collapsed
                if (SelectedNode.Parent != null)
                {
                    if (((ProjectExplorerNodeInfo)SelectedNode.Parent.Tag).Type == Globals.ProjectExplorerNodeType.Patterns)
                    {
                        patternCellID = ((ProjectExplorerNodeInfo)SelectedNode.Tag).ID;
                    }
                }

                //Fire the new event
                ImportTopsPatternEvent argument = new ImportTopsPatternEvent(patternCellID);
                this.eventAggregator.Publish<ImportTopsPatternEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void TreeNodeContextMenu_RemovePatternClick(object sender, EventArgs e)
        {
            try
            {
                // Shares DeleteItemEvent with cell deletion, so the subscriber must decide from
                // the current selection what to delete. No unlock is requested here.
                this.eventAggregator.Publish<DeleteItemEvent>(null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }

        }

        private void TreeNodeContextMenu_CopyPatternToCellClick(object sender, EventArgs e)
        {
            try
            {
                //Message
                string message = resources.GetString("PatternGenerator_SelectDestinationCell", culture);
                //Label
                string label = resources.GetString("PatternGenerator_Cell", culture);
                //Show a dialog with the list of the cells
                ComboBoxForm checkboxform = new ComboBoxForm(message, label);
                checkboxform.ComboBoxSize = new Size(120, 21);
                checkboxform.OkButtonText = resources.GetString("PatternGenerator_OK", culture);
                checkboxform.CancelButtonText = resources.GetString("PatternGenerator_Cancel", culture);
                //Get all cells from the DataSet of the patternManager
                PalletizationDataSet.CellRow[] rows = (PalletizationDataSet.CellRow[])patternFileManager.DataSet.Cell.Select();
                //Clear the combobox
                checkboxform.ComboBox.Items.Clear();
                checkboxform.ComboBox.Items.AddRange(rows);
                // Throws when the cell table is empty, because index 0 does not exist; the catch
                // shows the message.
                checkboxform.ComboBox.SelectedIndex = 0;
                if (checkboxform.ShowDialog() == DialogResult.OK)
                {
                    if (checkboxform.ComboBox.SelectedItem != null)
                    {
                        //The new CellID
                        int newCellID = ((PalletizationDataSet.CellRow)checkboxform.ComboBox.SelectedItem).CellID;
                        //Get the ProjectExplorerInfo of the selected item
                        ProjectExplorerNodeInfo info = (ProjectExplorerNodeInfo)this.SelectedNode.Tag;
                        //Publish a new pattern copied from the selected one into the new cell
                        AddNewPatternEvent newPattern = new AddNewPatternEvent(newCellID, info.ID);
                        this.eventAggregator.Publish<AddNewPatternEvent>(newPattern);
                    }               
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        private void TreeNodeContextMenu_GeneratePatternClick(object sender, System.EventArgs e)
        {
            try
            {                
                //Generate Pattern button
                //PatternInfo argument
                GeneratePatternEvent argument = new GeneratePatternEvent(((ProjectExplorerNodeInfo)SelectedNode.Tag).ID);
                eventAggregator.Publish<GeneratePatternEvent>(argument);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        #endregion

        #region IPatternGeneratorCommandHandler Members
        /// <summary>
        /// SetProjectName runs before the nodes are cleared, because it needs ProjectTreeNode to
        /// still be there. The node fields still point at the removed nodes until CreateProjectTree
        /// runs again.
        /// </summary>
        public void Clear()
        {
            SetProjectName(null);
            this.Nodes.Clear();
            this.cellNodes.Clear();
        }

        /// <summary>
        /// Edit commands do nothing here, and every Can... method returns false, so hosts always
        /// disable those commands for this panel.
        /// </summary>
        public virtual void UpdateData(bool bSave)
        {
        }

        public virtual void OnCommandUndo()
        {
        }
        public virtual void OnCommandRedo()
        {
        }
        public virtual void OnCommandCut()
        {
        }
        public virtual void OnCommandCopy()
        {
        }
        public virtual void OnCommandPaste()
        {
        }
        public virtual void OnCommandDelete()
        {
        }
        public virtual void OnCommandSelectAll()
        {
        }
        public virtual bool CanUndo()
        {
            return false;
        }
        public virtual bool CanRedo()
        {
            return false;
        }
        public virtual bool CanCut()
        {
            return false;
        }
        public virtual bool CanCopy()
        {
            return false;
        }
        public virtual bool CanPaste()
        {
            return false;
        }
        public virtual bool CanDelete()
        {
            return false;
        }
        public virtual bool CanSelectAll()
        {
            return false;
        }
        #endregion

        private void ProjectExplorerTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// Event Handler for  Node mouse click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectExplorerTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The main menu enables Delete for the clicked node's kind.
            this.eventAggregator.Publish<ProjectExplorerSingleClickEvent>(new ProjectExplorerSingleClickEvent((ProjectExplorerNodeInfo)e.Node.Tag));
        }
    }
}
