using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// class to simulate the data structure of a CRF file from a CAPE machine.
    /// </summary>
    public class CapeCrfFile
    {
        /// <summary>
        /// Sections of the parsed file. The constructor fills each one, so a file that lacks a
        /// section leaves its defaults rather than null.
        /// </summary>
        public LoadHeader LoadHeader;
        public LoadInfo LoadInfo;
        public ProbDef ProbDef;
        public PalRest PalRest;
        public PalletLocation PalletLocation;
        /// <summary>
        /// Keyed by the number in front of '=' on each BoxLocations line. When a number repeats,
        /// the first entry is the one kept.
        /// </summary>
        public Dictionary<int, BoxLocation> BoxLocations;
        public SPInfo SpInfo;
        public SolutionInfo SolutionInfo;
        /// <summary>
        /// Keyed from 1 upward in the order the [SPDLayer headers appear in the file.
        /// </summary>
        public Dictionary<int, SPDLayer> SPDLayers;

        public CapeCrfFile()
        {
            LoadHeader = new LoadHeader();
            LoadInfo = new LoadInfo();
            ProbDef = new ProbDef();
            PalRest = new PalRest();
            PalletLocation = new PalletLocation();
            BoxLocations = new Dictionary<int, BoxLocation>();
            SpInfo = new SPInfo();
            SolutionInfo = new SolutionInfo();
            SPDLayers = new Dictionary<int, SPDLayer>();
        }
    }

    /// <summary>
    /// Represent Cape Crf Load Header,the Load Header  contains information for Pattern
    /// </summary>
    public class LoadHeader
    {
        public string sPDName;
        public object SolRef;

        public LoadHeader()
        {
        }
    }

    /// <summary>
    /// Represent Cape Crf LoadInfo, the LoadInfo  defines values for the load bounding box and efficiency
    /// </summary>
    public class LoadInfo
    {
        public int iLDBNUM;
        public int iLDTNUM;
        public System.DateTime sLDTIME;
        public double fLDM1;
        public double AreaEff;
        public double fLDDIM1;
        public double fLDDIM2;
        public double fLDDIM3;
        public double fLDLWGT;
        public double fLDDIM1E;
        public double fLDDIM2E;
        public double fLDDIM3E;
        public double fLDLWGTE;
        public double LoadX;
        public double LoadY;
        public double LoadZ;
        public double LoadWgt;

        public LoadInfo()
        {
        }
    }

    /// <summary>
    /// Represent Cape Crf ProbDef, the problem definition area describes the problem or pattern
    /// </summary>
    public class ProbDef
    {
        public string sPDSDESC;
        public string sPDLDESC;
        public System.DateTime sPDDATE;

        /// <summary>
        /// 1 = Inches, millimeters, pounds, kilograms, 2 = U.S.Standard, 3 = Metric
        /// </summary>
        public int sPDUNITS;

        /// <summary>
        /// scaling factor to convert user units to inches
        /// </summary>
        public double iPDSCALE;

        public string Utext1;
        public string Utext2;
        public string Utext3;
        public string Utext4;
        public string Utext5;
        public string Utext6;
        public string Ufield1;
        public string Ufield2;
        public string Ufield3;
        public string Ufield4;

        public ProbDef()
        {
        }
    }

    /// <summary>
    /// Represent Cape Crf PalRest, Palletizer object parameter information
    /// </summary>
    public class PalRest
    {
        public string sLBFILE;

        /// <summary>
        /// Length of the placement surface of the palletizer
        /// </summary>
        public double fLBLEN;

        /// <summary>
        /// Width of the placement surface of the palletizer
        /// </summary>
        public double fLBWID;

        public double fLBHGT;
        public double fLBWGT;
        public double fLBMAXLH;
        public double fLBMAXLW;
        public double fLBLENE;
        public double fLBWIDE;
        public double fLBHGTE;
        public double fLBWGTE;

        public PalRest()
        {
        }
    }

    /// <summary>
    ///  Represent Pallet Location in x,y,z axis
    /// </summary>
    public class PalletLocation
    {
        /// <summary>
        /// Point3D is a struct held in a field, so the parser sets X, Y and Z on the stored value
        /// directly.
        /// </summary>
        public Point3D PalletLoc;

        public PalletLocation()
        {
        }
    }

    /// <summary>
    ///  Represent BoxLocation, the location of a scored package in a cape pattern
    /// </summary>
    public class BoxLocation
    {
        public int SPNo;
        public int NoCurrentUse;
        public int Orientation;
        /// <summary>
        /// Point3D is a struct held in a field, so the parser sets X, Y and Z on the stored value
        /// directly.
        /// </summary>
        public Point3D Location;

        public BoxLocation()
        {
        }
    }

    /// <summary>
    /// Represent Sp Information
    /// </summary>
    public class SPInfo
    {
        public string SPName;
        public double SPODLength;
        public double SPODWidth;
        public double SPODHeight;
        public double SPIDLength;
        public double SPIDWidth;
        public double SPIDHeight;
        public double SPNWeight;
        public double SPGWeight;
        public double SPMatThick;
        public double SPMatWeight;

        public SPInfo()
        {
        }
    }

    /// <summary>
    /// Represent KPI object for cape pattern
    /// </summary>
    public class SolutionInfo
    {
        public int LayersPerLoad;
        public int SPperLoad;
        public int SPperLayer;

        public SolutionInfo()
        {
        }
    }

    /// <summary>
    /// Represent SPDLayer information
    /// </summary>
    public class SPDLayer
    {
        /// <summary>
        /// Distance between layers in world units
        /// </summary>
        public double LayerLevel;

        /// <summary>
        /// 0= no separator sheet, specified as a 1 if a pallet, 2 if a slipsheet
        /// </summary>
        public int LayerTray;

        public double LayerTrayThickness;

        /// <summary>
        /// 0= no separator top-cap sheet, 1=separator top-cap sheet
        /// </summary>
        public int TopCap;

        public double TopCapThickness;
        public string DimensionVertical;

        /// <summary>
        /// Z position, in world units, of the lower left corner of the secondary packages on the current layer.
        /// </summary>
        public double Pos_z;

        /// <summary>
        ///  Number of packages per layer in this layer of the load pattern.
        ///  Packages may stack vertically when this number is greater than the number of layers.
        /// </summary>
        public int SecondaryPackperLayer;

        /// <summary>
        /// Keyed by the number in front of '=' on each coordinate line. A repeated number makes the
        /// Add in CapeParser throw.
        /// </summary>
        public Dictionary<int, SPCoordiante> SPCoordiantes;

        public SPDLayer()
        {
            SPCoordiantes = new Dictionary<int, SPCoordiante>();
        }
    }

    /// <summary>
    /// all information specific to each secondary package within the layer
    /// </summary>
    public class SPCoordiante
    {
        /// <summary>
        /// X position, in world units, of the middle of the secondary packages on the current layer.
        /// </summary>
        public double MiddleX;

        /// <summary>
        /// Y position, in world units, of the middle of the secondary packages on the current layer.
        /// </summary>
        public double MiddleY;

        /// <summary>
        /// Boolean flag for whether secondary package orientation should be portrait or landscape.
        /// </summary>
        public char SPTurn;

        public SPCoordiante()
        {
        }

        /// <summary>
        /// Calculate orientation from SPTurn:
        ///    ‘W’ = SP turned :returns 90
        /// </summary>
        /// <returns></returns>
        public double GetOrientation()
        {
            return this.SPTurn == 'W' ? 90 : 0;
        }
    }
}
