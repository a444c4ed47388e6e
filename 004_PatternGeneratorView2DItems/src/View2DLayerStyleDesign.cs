/*
 * Provides a 2D editing view for the boxes of one layer style on a build station, turning
 * context-menu picks and key presses into edits that are written through a PatternFileHelper. A
 * View2DContextLayerStyleDesign must be loaded and a helper must be set with SetPatternFileHelper
 * before any command acts; until then each command does nothing and returns false where it returns
 * a value. The move, flip, centre and label commands change item positions or orientations in
 * memory, then call OnItemsPositionChanged. That method copies the changed boxes to the pattern
 * file and redraws when the write succeeds. Gap and overlap edits made in the base view are
 * written box by box in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using PatternGenerator.WinformExtensions;

using sd  = System.Drawing;                              ///<summary>Pour utilisation de View2D et View2DItem</summary>
using pfmgr = PatternGenerator.PatternFileManager;       ///<summary>Pour utilisation des méthodes relatives au fichier de pattern</summary>

namespace PatternGenerator.View2DItems
{
  /// <summary>
  /// Specialises View2D for layer style design, adding box commands to the base view's context menu
  /// and keyboard handling, and mirroring item changes into the pattern file.
  /// </summary>
  public class View2DLayerStyleDesign : View2D
  {
    /// <summary>
    /// Holds the same context object that was passed to base.LoadContext, typed so that the
    /// build-station lists and layerStyleId can be reached. It is null before
    /// LoadContextLayerStyleDesign and after UnLoadContextLayerStyleDesign, and every command
    /// checks it.
    /// </summary>
    protected View2DContextLayerStyleDesign    view2DContextLayerStyleDesign    = null; ///<summary>Pour utilisation des fonctions membres de cette classe</summary>
    /// <summary>
    /// Stays null until SetPatternFileHelper is called. While it is null, no command or change
    /// handler writes anything, and the commands return false.
    /// </summary>
    protected PatternFileManager.PatternFileHelper patternFileHelper = null; ///<summary>Pour utilisation de l'API du fichier de pattern</summary>

    /// <summary>
    /// Each command item below is built once in the constructor and reused. GetContextualMenu
    /// re-adds them to the menu whenever they apply.
    /// </summary>
    protected ToolStripMenuItem addBoxCommandMenuItem           ; ///<summary>Menu contextuel commande pour construction d'un nouveau colis sur le poste de construction</summary>
    protected ToolStripMenuItem deleteBoxCommandMenuItem        ; ///<summary>Menu contextuel commande pour destruction des colis sélectionnés sur le poste de construction</summary>
    protected ToolStripMenuItem centerBoxesInOverhangCommandMenuItem ; ///<summary>Menu contextuel commande tout les colis vont être concentré au centre de la surplomb</summary>
    protected ToolStripMenuItem boxesFlipXCommandMenuItem       ; ///<summary>Menu contextuel commande retourne tout les colis sélectionnés selon l'axe X</summary>
    protected ToolStripMenuItem boxesFlipYCommandMenuItem       ; ///<summary>Menu contextuel commande retourne tout les colis sélectionnés selon l'axe Y</summary>
    protected ToolStripMenuItem boxesSetLabelsOutCommandMenuItem; ///<summary>Menu contextuel commande pour sortir tous les labels à l'extérieur des colis</summary>

    /// <summary>
    /// These three items are supplied from outside. GetContextualMenu adds each one only when it
    /// has been assigned, so leaving one null simply hides it.
    /// </summary>
    public ToolStripMenuItem CopyToolStripMenuItem  { get; set; } ///<summary>Menu contextuel pour copier les colis selectionnés</summary>
    public ToolStripMenuItem PasteToolStripMenuItem { get; set; } ///<summary>Menu contextuel coller les colis copiés</summary>
    public ToolStripMenuItem SelectAllToolStripMenuItem { get; set; } ///<summary>Menu contextuel pour sélectionner tous les colis</summary>

    /// <summary>
    /// Sets the base view's display and selection flags, then builds the six command items. Each
    /// item runs its handler on MouseUp, not on Click.
    /// </summary>
    public View2DLayerStyleDesign() : base()
    {
      this.view2DContextLayerStyleDesign = null;
      // Cursor coordinates are hidden, axes are drawn, rectangle selection is allowed and the base
      // view's gap editing is enabled for this view.
      DisplayCursorPosition         = false;
      DisplayAxis                   = true;
      RectangleSelectionEnabled     = true;
      ItemGapEnabled                = true;
      this.patternFileHelper        = null;

      this.addBoxCommandMenuItem              = new ToolStripMenuItem();
      this.addBoxCommandMenuItem.Text         = View2DStrings.strAddBox;
      this.addBoxCommandMenuItem.Image        = PatternGenerator.View2DItems.Properties.Resources.AddBox;
      this.addBoxCommandMenuItem.MouseUp     += OnCommandAddBox;
      this.deleteBoxCommandMenuItem           = new ToolStripMenuItem();
      this.deleteBoxCommandMenuItem.Text      = View2DStrings.strDeleteBox;
      this.deleteBoxCommandMenuItem.Image     = PatternGenerator.View2DItems.Properties.Resources.RemoveBox;
      this.deleteBoxCommandMenuItem.MouseUp  += OnCommandDeleteBox;
      this.centerBoxesInOverhangCommandMenuItem = new ToolStripMenuItem();
      this.centerBoxesInOverhangCommandMenuItem.Text = View2DStrings.strCenterOnPallet;
      this.centerBoxesInOverhangCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.CenterOnPallet;
      this.centerBoxesInOverhangCommandMenuItem.MouseUp += OnCommandCenterBoxesInOverhang;
      this.boxesFlipXCommandMenuItem              = new ToolStripMenuItem();
      this.boxesFlipXCommandMenuItem.Text         = View2DStrings.strFlipInXAxis;
      this.boxesFlipXCommandMenuItem.Image        = PatternGenerator.View2DItems.Properties.Resources.FlipX;
      this.boxesFlipXCommandMenuItem.MouseUp     += OnCommandBoxesFlipX;
      this.boxesFlipYCommandMenuItem              = new ToolStripMenuItem();
      this.boxesFlipYCommandMenuItem.Text         = View2DStrings.strFlipInYAxis;
      this.boxesFlipYCommandMenuItem.Image        = PatternGenerator.View2DItems.Properties.Resources.FlipY;
      this.boxesFlipYCommandMenuItem.MouseUp     += OnCommandBoxesFlipY;
      this.boxesSetLabelsOutCommandMenuItem       = new ToolStripMenuItem();
      this.boxesSetLabelsOutCommandMenuItem.Text  = View2DStrings.strSetLabelsOut;
      this.boxesSetLabelsOutCommandMenuItem.Image = PatternGenerator.View2DItems.Properties.Resources.LabelsOut;
      this.boxesSetLabelsOutCommandMenuItem.MouseUp += OnCommandSetBoxesLabelsOut;
    }

    ///<summary>rempli l'instance de patternFileHelper, qui est utilisé pour accéder aux fonctions a partir du fichier de pattern</summary>
    ///<param name="patternFileHelper">Instance de PatternFileHelper pour utilisation des méthodes relatives au fichier de pattern</param>
    public void SetPatternFileHelper(PatternFileManager.PatternFileHelper patternFileHelper)
    {
      // Replaces any earlier helper. Passing null turns every command back into a no-op.
      this.patternFileHelper = patternFileHelper;
    }

    /// <summary>
    /// Guarded by the base class's _disposed flag, so a second call does not dispose the menu items
    /// again. The items are released only on an explicit Dispose(true).
    /// </summary>
    protected override void  Dispose(bool disposing)
    {
      if (!_disposed)
      {
        if (disposing)
        {
          this.addBoxCommandMenuItem.Dispose();
          this.deleteBoxCommandMenuItem.Dispose();
          this.centerBoxesInOverhangCommandMenuItem.Dispose();
          this.boxesFlipXCommandMenuItem.Dispose();
          this.boxesFlipYCommandMenuItem.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    ///<summary>Pour accéder à toutes les listes du contexte</summary>
    public void LoadContextLayerStyleDesign(View2DContextLayerStyleDesign view2DContext, bool adjustScaleToFitItems)
    {
      // The base context is loaded before the typed field is set, so base state is ready by the
      // time the typed context becomes visible to the commands.
      base.LoadContext(view2DContext);
      this.view2DContextLayerStyleDesign = view2DContext;
      if (view2DContextLayerStyleDesign.listOfBuildStationItems != null)
      {
        if (adjustScaleToFitItems)
        {
          double ScaleMargin = 100.0;
          // Takes the four consecutive build-station items that start at index
          // BuildStationItems.PalletOverhangTop, which are the same four items that the centring
          // command uses as its target. List.GetRange throws if the list holds fewer items than
          // that range needs. The value 100.0 is passed through as the margin for
          // AdjustScaleAndPositionToItems.
          AdjustScaleAndPositionToItems(view2DContextLayerStyleDesign.listOfBuildStationItems.GetRange(BuildStationItems.PalletOverhangTop, 4), ScaleMargin);
        }
      }
    }

    ///<summary>On réinitialise les listes internes</summary>
    public void  UnLoadContextLayerStyleDesign()
    {
      // The typed reference is cleared before the base unload, so the commands stop acting as soon
      // as unloading begins.
      this.view2DContextLayerStyleDesign = null;
      base.UnLoadContext();
    }

    ///<summary>Renvoi le menu contextuel au niveau des colis</summary>
    ///<param name="toolStripItemCollection">liste d'items qui vont permettrent de construire le menu contextuel</param>
    public override void GetContextualMenu(ToolStripItemCollection toolStripItemCollection)
    {
      // With no context loaded, nothing of this class's own is added, and only the base view's
      // items appear.
      if (view2DContextLayerStyleDesign != null)
      {
        toolStripItemCollection.Add(addBoxCommandMenuItem);
        // This query runs over every item in the context, not just the build-station boxes, and
        // Count() re-runs it on each call. For example, with one item selected the menu gets add,
        // delete and centre; with two or more items selected it also gets flip X, flip Y and
        // labels out.
        IEnumerable<View2DItem> lstBoxesSelected = view2DContextLayerStyleDesign.listOfItems.Where(View2DItem => View2DItem.IsSelected);
        if (lstBoxesSelected.Count() > 0)
        {
          toolStripItemCollection.Add(deleteBoxCommandMenuItem);
          toolStripItemCollection.Add(centerBoxesInOverhangCommandMenuItem);
        }
        if (lstBoxesSelected.Count() > 1)
        {
          toolStripItemCollection.Add(boxesFlipXCommandMenuItem);
          toolStripItemCollection.Add(boxesFlipYCommandMenuItem);
          toolStripItemCollection.Add(boxesSetLabelsOutCommandMenuItem);
        }
        if (CopyToolStripMenuItem != null)
        {
          toolStripItemCollection.Add(CopyToolStripMenuItem);
        }
        if (PasteToolStripMenuItem != null)
        {
          toolStripItemCollection.Add(PasteToolStripMenuItem);
        }
        if (SelectAllToolStripMenuItem != null)
        {
          toolStripItemCollection.Add(SelectAllToolStripMenuItem);
        }
      }
      // The base view appends its own items after the ones added here.
      base.GetContextualMenu(toolStripItemCollection);
    }

    protected override void OnControlPaint(object sender, PaintEventArgs e)
    {
      base.OnControlPaint(sender, e);
    }

    protected override void OnControlMouseMove(object sender, MouseEventArgs e)
    {
      base.OnControlMouseMove(sender, e);
    }

    protected override void OnControlKeyDown(object sender, KeyEventArgs e)
    {
      base.OnControlKeyDown(sender, e);
    }

    /// <summary>
    /// Runs the base handling first, then maps single keys to commands. Inside this handler, the
    /// keys do nothing unless a context is loaded.
    /// </summary>
    protected override void OnControlKeyUp(object sender, KeyEventArgs e)
    {
      base.OnControlKeyUp(sender, e);
      if (context != null)
      {
        // Keys are skipped while Ctrl is held, so Ctrl+C, Ctrl+X, Ctrl+Y and similar combinations
        // do not also start centring, flipping or the other commands here.
        if (!keyCTRLDown)
        {
          if (e.KeyValue == 45)                         //Insert: ajouter une nouvelle boite
          {
            // The add and delete branches redraw only when the command reports success.
            if (CommandAddBoxNextToSelected())
            {
              control.Invalidate();
            }
          }
          else if (e.KeyValue == 46)                    //Delete: supprimer les colis sélectionnés
          {
            if (CommandDeleteSelectedBoxes())
            {
              control.Invalidate();
            }
          }
          else if (e.KeyValue == 67)                    //C: center boxes in the overhang
          {
            // The centre, flip and label branches do not invalidate here. A redraw comes from
            // OnItemsPositionChanged when the pattern-file write succeeds.
            if (CommandCenterBoxesInOverhang())
            {
            }
          }
          else if (e.KeyValue == 88)                  //X
          {
            if(CommandBoxesFlipX())
            {}
          }
          else if (e.KeyValue == 89)                  //Y
          {
            if(CommandBoxesFlipY())
            {}
          }
          else if (e.KeyValue == 79)                  //O
          {
            CommandSetBoxesLabelsOut();
          }
          
        }
      }
    }

    /// <summary>
    /// Writes the new position, orientation, gaps and overlaps of the moved build-station boxes to
    /// the pattern file in a single call, and redraws if that call succeeds. The foreach casts
    /// every entry to View2DItemBox, so every item passed in must be a box. Items that are not on
    /// the build station are cast but then ignored. The base handler always runs last, even when
    /// nothing was written.
    /// </summary>
    protected override void OnItemsPositionChanged(IEnumerable<View2DItem> listOfItems, bool bFromMouse = true)
    {
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        // Both lists are filled in step with each other, so entry i of the index list names the
        // canvas package whose new data is entry i of the package list.
        List<PatternFileManager.LayerStyleCanvasPackage> lstPackagesPosition = new List<PatternFileManager.LayerStyleCanvasPackage>();
        List<int> lstPackageIndex = new List<int>();
        bool bUpdate = false;
        foreach (View2DItemBox it in listOfItems)
        {
          if (view2DContextLayerStyleDesign.listOfBoxOnBuildStation.Contains(it))
          {
            if (bFromMouse)
            {
              // Only moves flagged as coming from the mouse are first passed through
              // UpdateItemPositionPrecision. The commands in this class call this method with the
              // default value, so their moves are passed through it as well.
              UpdateItemPositionPrecision(it);
            }
            lstPackagesPosition.Add(new PatternGenerator.PatternFileManager.LayerStyleCanvasPackage(it.CenterPositionX, it.CenterPositionY, it.Orientation, it.AirGapX, it.AirGapY, it.TopOverlap, it.BottomOverlap, it.SidesOverlap));
            lstPackageIndex.Add(it.packageIndexInCanvas);
          }
        }
        // When no moved item belongs to the build station, the helper is not called at all, and no
        // redraw happens.
        if(lstPackageIndex.Count > 0)
        {
          bool b = patternFileHelper.CommandCanvasListOfPackageSetPlaceCoordinates(view2DContextLayerStyleDesign.layerStyleId, lstPackageIndex, lstPackagesPosition);
          if (b)
          {
            bUpdate = true;
          }
        }
        if (bUpdate)
        {
          control.Invalidate();
        }
      }
      base.OnItemsPositionChanged(listOfItems, bFromMouse);
    }

    /// <summary>
    /// Unlike the position handler, this one runs the base handling first. It then writes the air
    /// gap of each changed build-station box in its own helper call, and redraws once if any of
    /// those writes succeeded.
    /// </summary>
    protected override void OnItemsGapChanged(IEnumerable<View2DItem> listOfItems)
    {
      base.OnItemsGapChanged(listOfItems);
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        bool bUpdate = false;
        foreach (View2DItem it in listOfItems)
        {
          if (view2DContextLayerStyleDesign.listOfBoxOnBuildStation.Contains(it))
          {
            // The cast is valid only because items in listOfBoxOnBuildStation are boxes. An item
            // that is not a box but is found in that list would throw here.
            bool b = patternFileHelper.CommandCanvasPackageSetAirGap(view2DContextLayerStyleDesign.layerStyleId, ((View2DItemBox)it).packageIndexInCanvas, it.AirGapX, it.AirGapY);
            if (b)
            {
              bUpdate = true;
            }
          }
        }
        if (bUpdate)
        {
          control.Invalidate();
        }
      }
    }

    /// <summary>
    /// Follows the same pattern as the gap handler, but writes the top, bottom and side overlaps
    /// for each changed build-station box. A single successful write is enough to trigger the
    /// redraw.
    /// </summary>
    protected override void OnItemsOverlapChanged(IEnumerable<View2DItem> listOfItems)
    {
      base.OnItemsOverlapChanged(listOfItems);
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        bool bUpdate = false;
        foreach (View2DItem it in listOfItems)
        {
          if (view2DContextLayerStyleDesign.listOfBoxOnBuildStation.Contains(it))
          {
            bool b = patternFileHelper.CommandCanvasPackageSetOverlap(view2DContextLayerStyleDesign.layerStyleId, ((View2DItemBox)it).packageIndexInCanvas, it.TopOverlap, it.BottomOverlap, it.SidesOverlap);
            if (b)
            {
              bUpdate = true;
            }
          }
        }
        if (bUpdate)
        {
          control.Invalidate();
        }
      }
    }

    /// <summary>
    /// Commande pour ajout d'un colis aux alentours de selection
    /// </summary>
    /// <returns>
    /// Commande exécutée avec succès ? true/false
    /// </returns>
    public bool CommandAddBoxNextToSelected()
    {
      bool ReturnValue = false;
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        int packageIndexInCanvas = 0;
        int layerStyleIndex = view2DContextLayerStyleDesign.layerStyleId;
        IEnumerable<View2DItem> lstPackageSelected = view2DContextLayerStyleDesign.listOfBoxOnBuildStation.Where(it => it.IsSelected);
        // Count() re-runs the Where query each time it is called, and so does ElementAt further
        // down. All of these calls therefore see the current selection.
        if (lstPackageSelected.Count() == 0)
        {
          lstPackageSelected = view2DContextLayerStyleDesign.listOfBoxOnBuildStation;
        }
        List<int> selectedPackagesIndex = new List<int>();
        foreach (View2DItemBox it in lstPackageSelected)
        {
          selectedPackagesIndex.Add(it.packageIndexInCanvas);
        }
        double airGapX = 0, airGapY = 0;
        double topOverlap = 0, bottomOverlap = 0, sidesOverlap = 0;
        // The drop height is read from the last box in the set, while the gaps and overlaps are
        // read from the first.
        int dropHeight = View2DItemDropHeight.LowDrop;        
        if(lstPackageSelected.Count() != 0)
        {
          airGapX = lstPackageSelected.ElementAt(0).AirGapX;
          airGapY = lstPackageSelected.ElementAt(0).AirGapY;
          topOverlap = lstPackageSelected.ElementAt(0).TopOverlap;
          bottomOverlap = lstPackageSelected.ElementAt(0).BottomOverlap;
          sidesOverlap = lstPackageSelected.ElementAt(0).SidesOverlap;
          dropHeight = lstPackageSelected.ElementAt(lstPackageSelected.Count() - 1).DropHeight;
        }
        // packageIndexInCanvas is passed by reference starting at 0. The method returns only the
        // helper's success flag.
        if (patternFileHelper.CommandCanvasAddNewPackageNextToPackages(layerStyleIndex, ref packageIndexInCanvas, selectedPackagesIndex, airGapX, airGapY, topOverlap, bottomOverlap, sidesOverlap))
        {
          ReturnValue = true;
        }
      }
      return ReturnValue;
    }

    /// <summary>
    /// Commande pour ajout d'un colis
    /// </summary>
    /// <param name="centerX">
    /// Coordonnée du centre en abcisse (en millimètres).
    /// </param>
    /// <param name="centerY">
    /// Coordonnée du centre en ordonnée (en millimètres).
    /// </param>
    /// <returns>
    /// Commande exécutée avec succès ? true/false
    /// </returns>
    protected bool CommandAddBox(double centerX, double centerY, double TopOverlap = 0, double BottomOverlap = 0, double SidesOverlap = 0)
    {
      bool ReturnValue = false;
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        int packageIndexInCanvas = 0;
        int layerStyleIndex = view2DContextLayerStyleDesign.layerStyleId;
        List<int> lstPackageSelected = new List<int>();
        IEnumerable<View2DItem> lstPackageSelectedItems= view2DContextLayerStyleDesign.listOfBoxOnBuildStation.Where(it => it.IsSelected);
        if (lstPackageSelectedItems.Count() == 0)
        {
          lstPackageSelectedItems = view2DContextLayerStyleDesign.listOfBoxOnBuildStation;
        }
        foreach (View2DItemBox it in lstPackageSelectedItems)
        {
          lstPackageSelected.Add(it.packageIndexInCanvas);
        }
        double airGapX = 0, airGapY = 0;
        double orientation = 0;
        if (lstPackageSelectedItems.Count() != 0)
        {
          airGapX = lstPackageSelectedItems.ElementAt(0).AirGapX;
          airGapY = lstPackageSelectedItems.ElementAt(0).AirGapY;
          // These lines replace the caller's overlap values, so the overlaps passed in by
          // OnCommandAddBox are kept only on an empty station.
          TopOverlap = lstPackageSelectedItems.ElementAt(0).TopOverlap;
          BottomOverlap = lstPackageSelectedItems.ElementAt(0).BottomOverlap;
          SidesOverlap = lstPackageSelectedItems.ElementAt(0).SidesOverlap;
          orientation = lstPackageSelectedItems.ElementAt(0).Orientation;
        }
        if (patternFileHelper.CommandCanvasAddNewPackage(layerStyleIndex, ref packageIndexInCanvas, centerX, centerY, orientation, airGapX, airGapY, TopOverlap, BottomOverlap, SidesOverlap))
        {
          ReturnValue = true;
        }
      }
      return ReturnValue;
    }

    /// <summary>
    /// Commande pour destruction des colis sélectionnés
    /// </summary>
    /// <returns>
    /// Commande exécutée avec succès ? true/false
    /// </returns>
    public bool CommandDeleteSelectedBoxes()
    {
      bool ReturnValue = false;
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        IEnumerable<View2DItem> lstPackagesSelected = view2DContextLayerStyleDesign.listOfItems.Where(View2DItem => View2DItem.IsSelected);
        bool bUpdate = false;
          foreach (View2DItem it in lstPackagesSelected)
          {
            if (it.GetType() == typeof(View2DItemBox))
            {
              int idLayerStyle = view2DContextLayerStyleDesign.layerStyleId;
              // Removal is keyed by the package object held in packageInCanvas, not by
              // packageIndexInCanvas as in the other helper calls.
              if (patternFileHelper.CommandCanvasRemovePackage(idLayerStyle, ((View2DItemBox)it).packageInCanvas))
              {
                bUpdate = true;
              }
            }
          }
        if (bUpdate)
        {
          // Local item references are cleared only after at least one package has actually been
          // removed.
          ClearItemLocalReferences();
          ReturnValue = true;
        }
      }
      return ReturnValue;
    }

    /// <summary>
    /// Commande pour centrer tous les colis dans le surplomb
    /// </summary>
    /// <returns>
    /// Commande exécutée avec succès ? true/false
    /// </returns>
    public bool CommandCenterBoxesInOverhang()
    {
      bool ReturnValue = false;
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        IEnumerable<View2DItem> lstPackagesSelected = view2DContextLayerStyleDesign.listOfItems.Where(View2DItem => View2DItem.IsSelected);
        double xMinPackagesSelected = 0.0, yMinPackagesSelected = 0.0; //position of top left corner of boxes
        double xMaxPackagesSelected = 0.0, yMaxPackagesSelected = 0.0;
        FindRectangleSurroundingItems(lstPackagesSelected, ref xMinPackagesSelected, ref yMinPackagesSelected, ref xMaxPackagesSelected, ref yMaxPackagesSelected);
        double xMinBuildStation = 0.0, yMinBuildStation = 0.0;
        double xMaxBuildStation = 0.0, yMaxBuildStation = 0.0;
        // The target is the same group of four overhang items, starting at
        // BuildStationItems.PalletOverhangTop, that LoadContextLayerStyleDesign fits the view to.
        FindRectangleSurroundingItems(view2DContextLayerStyleDesign.listOfBuildStationItems.GetRange(BuildStationItems.PalletOverhangTop, 4), ref xMinBuildStation, ref yMinBuildStation, ref xMaxBuildStation, ref yMaxBuildStation);
        // FindRectangleSurroundingItems gives the centre of the bounds, so the selection's centre
        // is shifted onto the centre of the four overhang items; for example, with the overhang's
        // centre at x 600 and the selection's at 570, every selected box moves 30 in X.
        double xDifference = xMinBuildStation - xMinPackagesSelected;
        double yDifference = yMinBuildStation - yMinPackagesSelected;
        // The shift itself is passed through the precision helper before use, so every box moves
        // by the same adjusted amount and the selection keeps its layout.
        Calcul.UpdatePositionValuePrecision(ref xDifference, ref yDifference);
        foreach (View2DItem it in lstPackagesSelected)
        {
          it.CenterPositionX += xDifference;
          it.CenterPositionY += yDifference;
        }
        OnItemsPositionChanged(lstPackagesSelected);
        ReturnValue = true;
      }
      return ReturnValue;
    }

    /// <summary>
    /// Commande pour retourner les colis sélectionnés selon l'axe X
    /// </summary>
    /// <returns>
    /// Commande exécutée avec succès ? true/false
    /// </returns>
    protected bool CommandBoxesFlipX()
    {
      bool ReturnValue = false;
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        IEnumerable<View2DItem> lstPackagesSelected = view2DContextLayerStyleDesign.listOfItems.Where(View2DItem => View2DItem.IsSelected);
        double xMinPackagesSelected = 0.0, yMinPackagesSelected = 0.0; //position of top left corner of boxes
        double xMaxPackagesSelected = 0.0, yMaxPackagesSelected = 0.0;
        FindRectangleSurroundingItems(lstPackagesSelected, ref xMinPackagesSelected, ref yMinPackagesSelected, ref xMaxPackagesSelected, ref yMaxPackagesSelected);
        double xDiffCenter = 0.0, yDiffCenter = 0.0;
        // xMinPackagesSelected holds the centre of the selection's bounds, and each box is
        // mirrored about it, to 2 * centre - CenterPositionX; for example, with the centre at 100
        // a box at 150 gets a difference of 100 and moves to 50, and a box at 80 gets 40 and
        // moves to 120.
        foreach (View2DItem it in lstPackagesSelected)
        {
          if (it.CenterPositionX <= xMinPackagesSelected)
          {
            xDiffCenter = 2 * (xMinPackagesSelected - it.CenterPositionX);
            // yDiffCenter stays 0 throughout this loop. It is passed only because the precision
            // helper adjusts both values together.
            Calcul.UpdatePositionValuePrecision(ref xDiffCenter, ref yDiffCenter);
            it.CenterPositionX += xDiffCenter;
          }
          else //if center is > to the right of gagetrement
          {
            xDiffCenter = 2 * (it.CenterPositionX - xMinPackagesSelected);
            Calcul.UpdatePositionValuePrecision(ref xDiffCenter, ref yDiffCenter);
            it.CenterPositionX -= xDiffCenter;
          }
          // Only boxes at exactly 0 or 180 degrees are turned, and the modulo maps 0 to 180 and
          // 180 back to 0. Boxes at 90 or 270 degrees, or at any other angle, keep their
          // orientation and are only moved.
          if (it.Orientation == 0 || it.Orientation == 180)
          {
            it.Orientation = (it.Orientation + 180) % 360;
          }
        }
        OnItemsPositionChanged(lstPackagesSelected);
        ReturnValue = true;
      }
      return ReturnValue;
    }

    /// <summary>
    /// Commande pour retourner les colis sélectionnés selon l'axe Y
    /// </summary>
    /// <returns>
    /// Commande exécutée avec succès ? true/false
    /// </returns>
    protected bool CommandBoxesFlipY()
    {
      bool ReturnValue = false;
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        IEnumerable<View2DItem> lstPackagesSelected = view2DContextLayerStyleDesign.listOfItems.Where(View2DItem => View2DItem.IsSelected);
        double xMinPackagesSelected = 0.0, yMinPackagesSelected = 0.0; //position of top left corner of boxes
        double xMaxPackagesSelected = 0.0, yMaxPackagesSelected = 0.0;
        FindRectangleSurroundingItems(lstPackagesSelected, ref xMinPackagesSelected, ref yMinPackagesSelected, ref xMaxPackagesSelected, ref yMaxPackagesSelected);
        double xDiffCenter = 0.0, yDiffCenter = 0.0;
        // This uses the same rule as the X flip on the Y axis: a box moves to 2 *
        // yMinPackagesSelected (the centre of the bounds) - CenterPositionY, and only boxes at 90
        // or 270 degrees are turned by 180.
        foreach (View2DItem it in lstPackagesSelected)
        {
          if (it.CenterPositionY <= yMinPackagesSelected)
          {
            yDiffCenter = 2 * (yMinPackagesSelected - it.CenterPositionY);
            // xDiffCenter stays 0 throughout this loop. It is passed only because the precision
            // helper takes both values.
            Calcul.UpdatePositionValuePrecision(ref xDiffCenter, ref yDiffCenter);
            it.CenterPositionY += yDiffCenter;
          }
          else
          {
            yDiffCenter = 2 * (it.CenterPositionY - yMinPackagesSelected);
            Calcul.UpdatePositionValuePrecision(ref xDiffCenter, ref yDiffCenter);
            it.CenterPositionY -= yDiffCenter;
          }
          if (it.Orientation == 90 || it.Orientation == 270)
          {
            it.Orientation = (it.Orientation + 180) % 360;
          }
        }
        OnItemsPositionChanged(lstPackagesSelected);
        ReturnValue = true;
      }
      return ReturnValue;
    }

    /// <summary>
    /// Reads where the right mouse button went down. When that press hit nothing, or hit an item
    /// that is not a box, a box is added at that spot in world coordinates. When it hit a box, or
    /// args is null, a box is added next to the selection instead. The view is redrawn in every
    /// case.
    /// </summary>
    public virtual void OnCommandAddBox(object sender, MouseEventArgs args)
    {
      try
      {
        if (args != null && (_mouseDownRightHitItem == null || _mouseDownRightHitItem.GetType() != typeof(View2DItemBox)))
        {
          double centerX = 0, centerY = 0;
          ScreenToWorldCoordinates(_screenMouseRightDownX, _screenMouseRightDownY, ref centerX, ref centerY);
          if (_mouseDownRightHitItem == null)
          {
            CommandAddBox(centerX, centerY);
          }
          else
          {
            // When the press hit an item that is not a box, that item's overlaps are offered as
            // defaults. CommandAddBox keeps them only when the station has no boxes.
            CommandAddBox(centerX, centerY, _mouseDownRightHitItem.TopOverlap, _mouseDownRightHitItem.BottomOverlap, _mouseDownRightHitItem.SidesOverlap);
          }
        }
        else
        {
         CommandAddBoxNextToSelected();
        }
        control.Invalidate();
        }
        catch (InvalidOperationException ex)
        {
          // An InvalidOperationException shows just its message, while any other exception also
          // shows its stack trace.
          MessageBox.Show(ex.Message);
        }
        catch (Exception e)
        {
          MessageBox.Show(e.Message + e.StackTrace);
        }
      }

    /// <summary>
    /// The handlers below run their commands inside a try block and show any exception in a message
    /// box, so a failing command cannot escape from the menu event.
    /// </summary>
    public virtual void OnCommandDeleteBox(object sender, MouseEventArgs args)
    {
      try
      {
        if (CommandDeleteSelectedBoxes())
        {
          control.Invalidate();
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message + e.StackTrace);
      }
    }

    public virtual void OnCommandCenterBoxesInOverhang(object sender, MouseEventArgs args)
    {
      try
      {
        if (CommandCenterBoxesInOverhang())
        {
          control.Invalidate();
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message + e.StackTrace);
      }
    }

    public virtual void OnCommandBoxesFlipX(object sender, MouseEventArgs args)
    {
      try
      {
        // Nothing is invalidated here. The redraw relies on OnItemsPositionChanged after a
        // successful write.
        if (CommandBoxesFlipX())
        {
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message + e.StackTrace);
      }
    }

    public virtual void OnCommandBoxesFlipY(object sender, MouseEventArgs args)
    {
      try
      {
        if (CommandBoxesFlipY())
        {
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message + e.StackTrace);
      }
    }

    public virtual void OnCommandSetBoxesLabelsOut(object sender, MouseEventArgs args)
    {
      try
      {
        CommandSetBoxesLabelsOut();
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message + e.StackTrace);
      }
    }

    /// <summary>
    /// Turns each selected box so that its first labelled side faces away from the middle of the
    /// selection's bounds. The quadrant a box falls in decides which side counts as outward. A box
    /// keeps its axis and can only switch between 0 and 180 degrees or between 90 and 270 degrees.
    /// The new orientations are then saved through OnItemsPositionChanged.
    /// </summary>
    public void CommandSetBoxesLabelsOut()
    {
      if (patternFileHelper != null && view2DContextLayerStyleDesign != null)
      {
        // Filtering with is View2DItemBox means the later casts to View2DItemBox cannot fail, and
        // it also means only boxes are passed to OnItemsPositionChanged.
        IEnumerable<View2DItem> lstPackagesSelected = view2DContextLayerStyleDesign.listOfItems.Where(View2DItem => View2DItem is View2DItemBox && View2DItem.IsSelected);
        double xMinPackagesSelected = 0.0, yMinPackagesSelected = 0.0; //position of top left corner of boxes
        double xMaxPackagesSelected = 0.0, yMaxPackagesSelected = 0.0;
        FindRectangleSurroundingItems(lstPackagesSelected, ref xMinPackagesSelected, ref yMinPackagesSelected, ref xMaxPackagesSelected, ref yMaxPackagesSelected);
        foreach (View2DItem it in lstPackagesSelected)
        {
          AxGlobals.Quadrant quadrant = FindItemQuadrantInRectangle(it, xMinPackagesSelected, yMinPackagesSelected, xMaxPackagesSelected, yMaxPackagesSelected);
          // An index of -1, meaning no label bit is set, matches none of the branches below, so
          // such a box keeps its orientation. The same holds for orientations other than 0, 90,
          // 180 and 270, and for quadrants other than the four named.
          int pLeftLabelIndex = GetFirstLabel(((View2DItemBox)it).GetPackageLabelPosition());
          if (pLeftLabelIndex == 0)               //left
          {
            if (it.Orientation == 0 || it.Orientation == 180)
            {         
              // For example, a box whose first label is on the left, lying at 180 degrees in the
              // NORTHEAST quadrant, is set to 0 degrees.
              if (quadrant == AxGlobals.Quadrant.NORTHEAST || quadrant == AxGlobals.Quadrant.SOUTHEAST)
              {
                it.Orientation = 0;               //right
              }
              else if (quadrant == AxGlobals.Quadrant.SOUTHWEST || quadrant == AxGlobals.Quadrant.NORTHWEST)
              {
                it.Orientation = 180;             //left
              }
            }
            else if (it.Orientation == 90 || it.Orientation == 270)
            {
              if (quadrant == AxGlobals.Quadrant.NORTHEAST || quadrant == AxGlobals.Quadrant.NORTHWEST)
              {
                it.Orientation = 90;              //up
              }
              else if (quadrant == AxGlobals.Quadrant.SOUTHWEST || quadrant == AxGlobals.Quadrant.SOUTHEAST)
              {
                it.Orientation = 270;             //down
              }
            }
          }
          else if (pLeftLabelIndex == 1)          //up
          {
            if (it.Orientation == 0 || it.Orientation == 180)
            {
              if (quadrant == AxGlobals.Quadrant.NORTHEAST || quadrant == AxGlobals.Quadrant.NORTHWEST)
              {
                it.Orientation = 0;               //right
              }
              else if (quadrant == AxGlobals.Quadrant.SOUTHWEST || quadrant == AxGlobals.Quadrant.SOUTHEAST)
              {
                it.Orientation = 180;             //left
              }
            }
            else if (it.Orientation == 90 || it.Orientation == 270)
            {
              if (quadrant == AxGlobals.Quadrant.NORTHEAST || quadrant == AxGlobals.Quadrant.SOUTHEAST)
              {
                it.Orientation = 270;
              }
              else if (quadrant == AxGlobals.Quadrant.SOUTHWEST || quadrant == AxGlobals.Quadrant.NORTHWEST)
              {
                it.Orientation = 90;
              }
            }
          }
          else if (pLeftLabelIndex == 2)          //right
          {
            if (it.Orientation == 0 || it.Orientation == 180)
            {
              if (quadrant == AxGlobals.Quadrant.NORTHEAST || quadrant == AxGlobals.Quadrant.SOUTHEAST)
              {
                it.Orientation = 180;
              }
              else if (quadrant == AxGlobals.Quadrant.SOUTHWEST || quadrant == AxGlobals.Quadrant.NORTHWEST)
              {
                it.Orientation = 0;
              }
            }
            else if (it.Orientation == 90 || it.Orientation == 270)
            {
              if (quadrant == AxGlobals.Quadrant.NORTHEAST || quadrant == AxGlobals.Quadrant.NORTHWEST)
              {
                it.Orientation = 270;
              }
              else if (quadrant == AxGlobals.Quadrant.SOUTHWEST || quadrant == AxGlobals.Quadrant.SOUTHEAST)
              {
                it.Orientation = 90;
              }
            }
          }
          else if (pLeftLabelIndex == 3)          //down
          {
            if (it.Orientation == 0 || it.Orientation == 180)
            {
              if (quadrant == AxGlobals.Quadrant.NORTHEAST || quadrant == AxGlobals.Quadrant.NORTHWEST)
              {
                it.Orientation = 180;
              }
              else if (quadrant == AxGlobals.Quadrant.SOUTHWEST || quadrant == AxGlobals.Quadrant.SOUTHEAST)
              {
                it.Orientation = 0;
              }
            }
            else if (it.Orientation == 90 || it.Orientation == 270)
            {
              if (quadrant == AxGlobals.Quadrant.NORTHEAST || quadrant == AxGlobals.Quadrant.SOUTHEAST)
              {
                it.Orientation = 90;              //up
              }
              else if (quadrant == AxGlobals.Quadrant.SOUTHWEST || quadrant == AxGlobals.Quadrant.NORTHWEST)
              {
                it.Orientation = 270;             //down
              }
            }
          }
        }
        OnItemsPositionChanged(lstPackagesSelected);
      }
    }

    ///<summary>retourne l'index du premier label, dans l'ordre left, up, right, down</summary>
    ///<param name="labelPosition">nombre (en bit) definissant la position des différents labels</param>
    ///<returns>index du 1er label trouvé (compris entre 0 et 3)</returns>
    private int GetFirstLabel(int labelPosition)
    {
      for (int i=0; i< 4; i++)
      {
        // Math.Pow gives 1, 2, 4 or 8 here, and each of these fits in a byte, so the cast keeps
        // the exact mask value.
        int result = labelPosition & (byte)Math.Pow(2, i);
        if (result != 0)
          return i;
      }
      // Returned when none of the four low bits is set, including when labelPosition is 0.
      return -1;
    }
  }
}
