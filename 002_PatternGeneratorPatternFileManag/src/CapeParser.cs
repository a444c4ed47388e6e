using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// One "field=value" pair from the file. Field is trimmed; Value keeps its spaces and is empty
    /// when the line has no '='.
    /// </summary>
    internal struct Line
    {
        public string Field;
        public string Value;

        public Line(string field, string value)
        {
            Field = field;
            Value = value;
        }
    }

    /// <summary>
    ///   Parse Cape CRF File into a CapeCrfFile 
    /// </summary>
    public class CapeParser
    {
        private ResourceManager resourceManager;
        private CultureInfo culture;
        /// <summary>
        /// The result and the current layer number are created once per parser, so a second parse
        /// on the same instance adds to the first result. Use a new CapeParser for each file.
        /// </summary>
        private CapeCrfFile capeFile;
        /// <summary>
        /// Starts at 0 and is raised by each [SPDLayer header. Layer fields read before the first
        /// header find no entry and are dropped.
        /// </summary>
        private int currentSPDLayer = 0;

        public CapeParser()
        {
            capeFile = new CapeCrfFile();
        }

        /// <summary>
        /// Must be called before parsing. Without it, resourceManager is null and the error paths
        /// throw NullReferenceException instead of InvalidDataException.
        /// </summary>
        public void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;
        }

        /// <summary>
        ///   Parse contents of Cape file (an ANSI encoded .crf file) into a CapeCrfFile.
        /// </summary>
        /// <param name="fileName">Name of file to parse.</param>
        public CapeCrfFile ParseCapeCrfFile(string fileName)
        {
            // Open file stream for reading.
            StreamReader streamReader = new StreamReader(fileName);

            // Read each line, splitting it into a Field and Value pair and adding it to the list
            string lineString = string.Empty;
            List<Line> lineList = new List<Line>();
            while ((lineString = streamReader.ReadLine()) != null)
            {
                string field = string.Empty;
                string value = string.Empty;

                // Split the line string into its 2 parts : field, value.
                string[] split2Values = lineString.Split(new char[] { '=' }, 2);
                if (split2Values.Count() > 0)
                {
                    field = split2Values[0].Trim();
                    if (split2Values.Count() > 1)
                    {
                        value = split2Values[1];
                    }

                    lineList.Add(new Line(field, value));
                }
            }

            // Close the file
            streamReader.Close();

            // Parsing runs only after the whole file has been read, because the layer and box
            // sections read ahead into the list by index.
            ParseCrfData(lineList);
            ValidateCapeCrfFile();

            return capeFile;
        }

        // Parse the file data by iterating through the lines and extracting the neccessary fields.
        private void ParseCrfData(List<Line> list)
        {
            // An empty file is rejected here. A file with lines but no boxes or layers is rejected
            // later by ValidateCapeCrfFile.
            if (list.Count <= 0)
            {
                string message = resourceManager.GetString("PatternGenerator_InvalidFileFormat", culture);
                throw new InvalidDataException(message);
            }

            // The fields are handled one line at a time in file order. Any scaling step uses the
            // sPDUNITS and iPDSCALE values seen so far, so those lines must come before the
            // dimensions they scale. Before them, iPDSCALE is 0 and any scaled value becomes 0.
            for (int i = 0; i < list.Count; i++)
            {
                Line line = list[i];

                #region Header Group

                // Optional text defining the file title or associating the file with an
                // application simulation or policy.
                if (line.Field == "sPDNAME")
                {
                    capeFile.LoadHeader.sPDName = line.Value;
                }

                // Not used in an interface file. The interpretation of this data is carried on
                // privately between the client and their internal systems.
                else if (line.Field == "SolRef")
                {
                    capeFile.LoadHeader.SolRef = line.Value;
                }
                #endregion

                #region LoadInfo Group

                // Total number of items in load. This is a count of all items loaded on the
                // pallet. This is a one-origin count.
                else if (line.Field == "iLDBNUM")
                {
                    // Decimal fields are read with the invariant culture, since commas separate
                    // the values of a line. A value that does not parse leaves 0 without raising
                    // an error.
                    int.TryParse(line.Value, out capeFile.LoadInfo.iLDBNUM);
                }

                // Total number of layers (tiers) making up load. This is a one-origin count.
                else if (line.Field == "iLDTNUM")
                {
                    int.TryParse(line.Value, out capeFile.LoadInfo.iLDTNUM);
                }

                // Not used in an interface file.
                else if (line.Field == "iLDTime" || line.Field == "sLDTIME")
                {

                }

                // Total mass of load, in units defined by the Problem Definition (PROBDEF) section.
                else if (line.Field == "fLDM1")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDM1);
                }

                // Area of the pallet or load utilized by the pack pattern. This value is used both
                // by the pallet size calculator and pattern simulators to improve the accuracy of the
                // bounding box dimensions used for simulation.
                else if (line.Field == "AreaEff")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.AreaEff);
                }

                // Length of the rectangular envelope enclosing the load, in units defined by
                // the Problem Definition (PROBDEF) section.
                else if (line.Field == "fLDDIM1")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDDIM1);
                }

                // Width of the rectangular envelope enclosing the load, in units defined by
                // the Problem Definition (PROBDEF) section.
                else if (line.Field == "fLDDIM2")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDDIM2);
                }

                // Height of the rectangular envelope enclosing the load, in units defined by
                // the Problem Definition (PROBDEF) section.
                else if (line.Field == "fLDDIM3")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDDIM3);
                }

                // Mass of the rectangular envelope enclosing the load, in units defined by
                // the Problem Definition (PROBDEF) section.
                else if (line.Field == "fLDLWGT")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDLWGT);
                }

                // Length of the effective rectangular envelope enclosing the load. This is the
                // rectangle whose area equals the pallet area less AreaEff REALs, with the
                // same width to length ratio as the load, scaled as shown. This Length is
                // not scaled by PDScale, so it will describe the bounding box for a scaled
                // down pallet. This is available only if the AreaEff unit exists. It should also
                // be used if a pallet is automatically upgraded in size.
                else if (line.Field == "fLDDIM1E")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDDIM1E);
                }

                // Width of the effective rectangular envelope enclosingthe load. This is the
                // rectangle whose area equals the pallet area less AreaEff REALs, with the
                // same width to length ratio as the load, scaled as shown. This width value
                // is not scaled by PDScale, so it will describe the bounding box for a scaled
                // down pallet. This is available only if the AreaEff unit exists. It should also
                // be used if a pallet is automatically upgraded in size.
                else if (line.Field == "fLDDIM2E")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDDIM2E);
                }

                // Height of the effective rectangular envelope enclosing the load. This is the
                // rectangle whose area equals the pallet area less AreaEff REALs, with the
                // same width to length ratio as the load, scaled as shown. This height value is
                // not scaled by PDScale, so it will describe the bounding box for a scaled down
                // pallet. This is available only if the AreaEff unit exists. It should also be
                // used if a pallet is automatically upgraded in size.
                else if (line.Field == "fLDDIM3E")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDDIM3E);
                }

                // Mass of the effective rectangular envelope enclosing the load. This is the
                // rectangle whose area equals the pallet area less AreaEff REALs, with the
                // same mass to volume ratio as the load, scaled as shown. This mass value
                // is not scaled by PDScale, so it will describe the bounding box for a scaled
                // down pallet. This is available only if the AreaEff unit exists. It should also
                // be used if a pallet is automatically upgraded in size.
                else if (line.Field == "fLDLWGTE")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.fLDLWGTE);
                }

                // Optional: user-defined x-value characterizing the x-coordinates of items in the
                // load (e.g., average of all x coordinates).
                else if (line.Field == "LoadX")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.LoadX);
                }

                // Optional: user-defined y-value characterizing the y-coordinates of items in the
                // load (e.g., average of all y coordinates).
                else if (line.Field == "LoadY")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.LoadY);
                }

                // Optional: user-defined z-value characterizing the z-coordinates of items in the
                // load (e.g., average of all z coordinates).
                else if (line.Field == "LoadZ")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.LoadZ);
                }

                // Optional: user-defined value characterizing the weight of the load.
                else if (line.Field == "LoadWgt")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.LoadInfo.LoadWgt);
                }
                #endregion

                #region ProbDef Group

                // Not used in an interface file.
                else if (line.Field == "sPDSDESC")
                {
                    capeFile.ProbDef.sPDSDESC = line.Value;
                }

                // Not used in an interface file.
                else if (line.Field == "sPDLDESC")
                {
                    capeFile.ProbDef.sPDLDESC = line.Value;
                }

                // Not used in an interface file.
                else if (line.Field == "sPDDATE")
                {

                }

                // Must be 1, 2, or 3 - "inches, millimeters, pounds, kilograms"
                else if (line.Field == "sPDUNITS" || line.Field == "iPDUNITS")
                {
                    int.TryParse(line.Value, out capeFile.ProbDef.sPDUNITS);
                }

                // Conversion factor to convert user units (unless SPDUNITS is Inches) to world units (inches).
                else if (line.Field == "sPDSCALE" || line.Field == "iPDSCALE")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.ProbDef.iPDSCALE);
                }

                // Optional user-defined text fields.
                else if (line.Field == "Utext1")
                {
                    capeFile.ProbDef.Utext1 = line.Value;
                }
                else if (line.Field == "Utext2")
                {
                    capeFile.ProbDef.Utext2 = line.Value;
                }
                else if (line.Field == "Utext3")
                {
                    capeFile.ProbDef.Utext3 = line.Value;
                }
                else if (line.Field == "Utext4")
                {
                    capeFile.ProbDef.Utext4 = line.Value;
                }
                else if (line.Field == "Utext5")
                {
                    capeFile.ProbDef.Utext5 = line.Value;
                }
                else if (line.Field == "Utext6")
                {
                    capeFile.ProbDef.Utext6 = line.Value;
                }

                // Optional list of forward and reverse Chase references.
                else if (line.Field == "Ufield1")
                {
                    capeFile.ProbDef.Ufield1 = line.Value;
                }

                // Optional list of forward and reverse Chase references.
                else if (line.Field == "Ufield2")
                {
                    capeFile.ProbDef.Ufield2 = line.Value;
                }

                // Optional list of forward and reverse Chase references.
                else if (line.Field == "Ufield3")
                {
                    capeFile.ProbDef.Ufield3 = line.Value;
                }

                // Optional list of forward and reverse Chase references.
                else if (line.Field == "Ufield4")
                {
                    capeFile.ProbDef.Ufield4 = line.Value;
                }
                #endregion

                #region PalRest group

                // The binary file name, which allows a convention to associate a palletizer
                // mode, unit identifier or size with the file.
                else if (line.Field == "sLBFILE")
                {
                    capeFile.PalRest.sLBFILE = line.Value;
                }

                // (REAL) Length of pallet platform. In packing this value is adjusted by
                // subtracting the pallet packaging margin, if these modes are used.
                else if (line.Field == "fLBLEN")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBLEN);
                }

                // (REAL) Width of pallet platform. In packing, this value adjusted by subtracting
                // the pallet packaging margin, if these modes are used.
                else if (line.Field == "fLBWID")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBWID);
                }

                // (REAL) Height of pallet platform.
                else if (line.Field == "fLBHGT")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBHGT);
                }

                // (REAL) Mass of pallet platform.
                else if (line.Field == "fLBWGT")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBWGT);
                }

                // (REAL) Maximum height allowed including platform. To use SKU heights directly,
                // set this value to -1. In packing mode this value is adjusted by subtracting the
                // stretch wrap margin.
                else if (line.Field == "fLBMAXLH")
                {
                    // The maximum height is scaled only when sPDUNITS is 1. For example, 60 with
                    // iPDSCALE 25.4 becomes 1524.
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBMAXLH);
                    if (capeFile.ProbDef.sPDUNITS == 1)
                    {
                        capeFile.PalRest.fLBMAXLH *= capeFile.ProbDef.iPDSCALE;
                    }
                }

                // (REAL) Maximum mass of all items and the platform. To ignore mass constraint,
                // set this value to -1.
                else if (line.Field == "fLBMAXLW")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBMAXLW);
                }

                // length of the effective rectangular envelope describing the physical limits
                // of the pallet platform.
                else if (line.Field == "fLBLENE")
                {
                    // A successfully parsed effective length replaces fLBLEN, rounded to a whole
                    // number. For example, 47.98 × 1 becomes 48. This happens whatever sPDUNITS
                    // is, and whichever of the two lines comes last decides nothing, because this
                    // one always overwrites.
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBLENE))
                    {
                        capeFile.PalRest.fLBLEN = Math.Round(capeFile.PalRest.fLBLENE * capeFile.ProbDef.iPDSCALE);
                    }
                }

                // width of the effective rectangular envelope describing the physical limits
                // of the pallet platform.
                else if (line.Field == "fLBWIDE")
                {
                    // A successfully parsed effective width replaces fLBWID, scaled and rounded to
                    // a whole number like the length.
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBWIDE))
                    {
                        capeFile.PalRest.fLBWID = Math.Round(capeFile.PalRest.fLBWIDE * capeFile.ProbDef.iPDSCALE);
                    }
                }

                // height of the effective rectangular envelope describing the height limits
                // of the pallet platform.
                else if (line.Field == "fLBHGTE")
                {
                    // A successfully parsed effective height replaces fLBHGT, scaled and rounded
                    // to a whole number like the length.
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBHGTE))
                    {
                        capeFile.PalRest.fLBHGT = Math.Round(capeFile.PalRest.fLBHGTE * capeFile.ProbDef.iPDSCALE);
                    }
                }

                // mass of the effective rectangular envelope describing the mass limits of
                // the platform.
                else if (line.Field == "fLBWGTE")
                {
                    // The effective mass replaces fLBWGT scaled but not rounded, unlike the
                    // length, width and height.
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.PalRest.fLBWGTE))
                    {
                        capeFile.PalRest.fLBWGT = capeFile.PalRest.fLBWGTE * capeFile.ProbDef.iPDSCALE;
                    }
                }
                #endregion

                // Parse the PalletLoc object
                else if (line.Field == "PalletLoc")
                {
                    ParsePalletLocation(line.Value);
                }

                #region SPInfo

                // Not used in an interface file.
                else if (line.Field == "SPName")
                {
                    capeFile.SpInfo.SPName = line.Value;
                }

                // Package’s original dimensions (not including appurtenances) in the X direction.
                else if (line.Field == "SPODLength")
                {
                    // Outer dimensions are scaled and rounded only when sPDUNITS is 1. For
                    // example, 0.9449 × 25.4 = 24.0005 becomes 24. With other units the raw value
                    // is kept.
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPODLength))
                    {
                        if (capeFile.ProbDef.sPDUNITS == 1)
                        {
                            capeFile.SpInfo.SPODLength *= capeFile.ProbDef.iPDSCALE;

                            // Round to nearist number, this is needed as some values are close to, 
                            // but not exactly the correct values (i.e. 23.9999 vs 24)
                            capeFile.SpInfo.SPODLength = Math.Round(capeFile.SpInfo.SPODLength);
                        }
                    }
                }

                // Package’s original dimension(not including appurtenances) in the Y direction.
                else if (line.Field == "SPODWidth")
                {
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPODWidth))
                    {
                        if (capeFile.ProbDef.sPDUNITS == 1)
                        {
                            capeFile.SpInfo.SPODWidth *= capeFile.ProbDef.iPDSCALE;

                            // Round to nearist number, this is needed as some values are close to, 
                            // but not exactly the correct values (i.e. 23.9999 vs 24)
                            capeFile.SpInfo.SPODWidth = Math.Round(capeFile.SpInfo.SPODWidth);
                        }
                    }
                }

                // Package’s original dimensions (not including appurtenances) in the Z direction.
                else if (line.Field == "SPODHeight")
                {
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPODHeight))
                    {
                        if (capeFile.ProbDef.sPDUNITS == 1)
                        {
                            capeFile.SpInfo.SPODHeight *= capeFile.ProbDef.iPDSCALE;

                            // Round to nearist number, this is needed as some values are close to, 
                            // but not exactly the correct values (i.e. 23.9999 vs 24)
                            capeFile.SpInfo.SPODHeight = Math.Round(capeFile.SpInfo.SPODHeight);
                        }
                    }
                }

                // Optional REAL representing the maximum inner package dimension in the X direction.
                else if (line.Field == "SPIDLength")
                {
                    // Inner dimensions are scaled like the outer ones but are not rounded.
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPIDLength))
                    {
                        if (capeFile.ProbDef.sPDUNITS == 1)
                        {
                            capeFile.SpInfo.SPIDLength *= capeFile.ProbDef.iPDSCALE;
                        }
                    }
                }

                // Optional REAL representing the maximum inner package dimension in the Y direction.
                else if (line.Field == "SPIDWidth")
                {
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPIDWidth))
                    {
                        if (capeFile.ProbDef.sPDUNITS == 1)
                        {
                            capeFile.SpInfo.SPIDWidth *= capeFile.ProbDef.iPDSCALE;
                        }
                    }
                }

                // Optional INTEGER representing the maximum inner package dimension in the Z direction.
                else if (line.Field == "SPIDHeight")
                {
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPIDHeight))
                    {
                        if (capeFile.ProbDef.sPDUNITS == 1)
                        {
                            capeFile.SpInfo.SPIDHeight *= capeFile.ProbDef.iPDSCALE;
                        }
                    }
                }

                // Optional REAL representing the scored package, net weight in the load.
                else if (line.Field == "SPNWeight")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPNWeight);
                }

                // Optional REAL representing the scored package, gross weight in the load.
                else if (line.Field == "SPGWeight")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPGWeight);
                }

                // Optional REAL representing the thickness of intra-layer material.
                else if (line.Field == "SPMatThick")
                {
                    if (double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPMatThick))
                    {
                        if (capeFile.ProbDef.sPDUNITS == 1)
                        {
                            capeFile.SpInfo.SPMatThick *= capeFile.ProbDef.iPDSCALE;
                        }
                    }
                }

                // Optional REAL representing the weight of intra-layer material.
                else if (line.Field == "SPMatWeight")
                {
                    double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SpInfo.SPMatWeight);
                }
                #endregion

                #region Solution

                // INTEGER containing the number of layers in the load pattern.
                else if (line.Field == "LayersPerLoad")
                {
                    int.TryParse(line.Value, out capeFile.SolutionInfo.LayersPerLoad);
                }

                // INTEGER containing the number of secondary packages in the load.
                else if (line.Field == "SPperLoad")
                {
                    int.TryParse(line.Value, out capeFile.SolutionInfo.SPperLoad);
                }

                // INTEGER containing the number of secondary packages per layer.
                else if (line.Field == "SPperLayer")
                {
                    int.TryParse(line.Value, out capeFile.SolutionInfo.SPperLayer);
                }
                #endregion

                #region SPDLayer

                // Distance between layers, in world units.
                else if (line.Field == "LayerLevel")
                {
                    // Layer fields apply to the most recent [SPDLayer header.
                    if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SPDLayers[currentSPDLayer].LayerLevel);
                    }
                }

                // 0 = no separator sheet, specified as a 1 if a pallet, 2 if a slipsheet.
                else if (line.Field == "LayerTray/Pad")
                {
                    if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        int.TryParse(line.Value, out capeFile.SPDLayers[currentSPDLayer].LayerTray);
                    }
                }

                // Thickness, in world units, of the layer separator.
                else if (line.Field == "LayerTray/PadThickness")
                {
                    if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SPDLayers[currentSPDLayer].LayerTrayThickness);
                    }
                }

                // 0 = no separator top-cap sheet, 1 = separator top-cap sheet.
                else if (line.Field == "TopCap")
                {
                    if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        int.TryParse(line.Value, out capeFile.SPDLayers[currentSPDLayer].TopCap);
                    }
                }

                // Thickness, in world units, of the top cap.Ignored if TopCap flag is 0.
                else if (line.Field == "TopCapThickness")
                {
                    if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SPDLayers[currentSPDLayer].TopCapThickness);
                    }
                }

                // StringType(1) where 0 = not used, P = packages are vertical
                // in the load pattern, multi-package layers must be side-by-side, N = packages
                // are horizontal in the load pattern and multi-package layers must be atop
                // one another.Side-by-side packages are side by side only at one height and
                // may be any height.
                else if (line.Field == "Dimension Vertical")
                {
                    if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        capeFile.SPDLayers[currentSPDLayer].DimensionVertical = line.Value;
                    }
                }

                // Z position, in world units, of the lower left corner of the secondary
                // packages on the current layer.
                else if (line.Field == "Pos_Z")
                {
                    if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        double.TryParse(line.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out capeFile.SPDLayers[currentSPDLayer].Pos_z);
                    }
                }

                // INTEGER containing the number of packages per layer in this layer of the
                // load pattern.Packages may stack vertically when this number is
                // greater than the number of layers in the load.
                else if (line.Field == "SecondaryPackPerLayer")
                {
                    if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        // The count read here decides how many of the following lines are taken as
                        // coordinates. If fewer lines than that remain, GetRange throws
                        // ArgumentException. Those coordinate lines are visited again by the main
                        // loop, but their numeric fields match no branch.
                        int.TryParse(line.Value, out capeFile.SPDLayers[currentSPDLayer].SecondaryPackperLayer);

                        // Convert the x,y coordinates into a list of their own
                        List<Line> list2 = list.GetRange(i + 1, capeFile.SPDLayers[currentSPDLayer].SecondaryPackperLayer);
                        ParseSPCoordinates(list2);
                    }
                }
                #endregion

                #region BoxLocations

                // BoxLocations - Parse the 'Location' options of each box
                // BoxLocations is the start of that group
                if (line.Field.Contains("[BoxLocations"))
                {
                    int nextLine = i + 1;

                    // The first entry may be on the same line as the label
                    if (list[i + 1].Field != "1")
                    {
                        nextLine = i + 2;
                    }

                    // Create a list of each line, starting from nextLine for the number of lines specified in 'capeFile.LoadInfo.iLDBNUM'
                    List<Line> list2 = list.GetRange(nextLine, capeFile.LoadInfo.iLDBNUM);
                    ParseBoxLocations(list2);
                }

                #endregion

                #region SPDLayer
                // Find out next SPDLayer
                if (line.Field.Contains("[SPDLayer"))
                {
                    // The counter is raised before the entry is added, so the first layer is key
                    // 1.
                    currentSPDLayer++;
                    if (!capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                    {
                        capeFile.SPDLayers.Add(currentSPDLayer, new SPDLayer());
                    }
                }

                #endregion
            }
        }

        // Parse the location from the value and store it into capeFile.PalletLocation
        private void ParsePalletLocation(string location)
        {
            string[] list = location.Split(new char[] { ',' });
            // Anything other than exactly three comma-separated parts leaves PalletLoc unchanged
            // at its default of (0,0,0).
            if (list.Count() == 3)
            {
                double tempDouble = 0;
                double.TryParse(list[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempDouble);
                capeFile.PalletLocation.PalletLoc.X = tempDouble;

                double.TryParse(list[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempDouble);
                capeFile.PalletLocation.PalletLoc.Y = tempDouble;

                double.TryParse(list[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempDouble);
                capeFile.PalletLocation.PalletLoc.Z = tempDouble;
            }
        }

        // Parse the location from the value and store it into capeFile.BoxLocations
        private void ParseBoxLocations(List<Line> locations)
        {
            foreach (Line line in locations)
            {
                // Lines whose field is not an integer, such as headers, are skipped.
                int tempInt = 0;
                if (int.TryParse(line.Field, out tempInt))
                {
                    BoxLocation location = new BoxLocation();
                    string[] list = line.Value.Split(new char[] { ',' });
                    // Only lines with exactly six parts are stored: package number, an unused
                    // value, orientation, and X, Y, Z.
                    if (list.Count() == 6)
                    {
                        int.TryParse(list[0], out location.SPNo);
                        int.TryParse(list[1], out location.NoCurrentUse);
                        int.TryParse(list[2], out location.Orientation);
                        double tempDouble = 0;
                        double.TryParse(list[3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempDouble);
                        location.Location.X = tempDouble;

                        double.TryParse(list[4], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempDouble);
                        location.Location.Y = tempDouble;

                        double.TryParse(list[5], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempDouble);
                        location.Location.Z = tempDouble;

                        if (!capeFile.BoxLocations.ContainsKey(tempInt))
                        {
                            capeFile.BoxLocations.Add(tempInt, location);
                        }
                    }
                }
            }
        }

        private void ParseSPCoordinates(List<Line> coordinates)
        {
            foreach (Line line in coordinates)
            {
                int tempInt = 0;
                if (int.TryParse(line.Field, out tempInt))
                {
                    string[] list = line.Value.Split(new char[] { ',' });
                    // Only lines with exactly three parts are stored: middle X, middle Y and a
                    // single turn character. A longer third part leaves SPTurn as '\0'.
                    if (list.Count() == 3)
                    {
                        SPCoordiante tempSP = new SPCoordiante();
                        double.TryParse(list[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempSP.MiddleX);
                        double.TryParse(list[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempSP.MiddleY);
                        char.TryParse(list[2], out tempSP.SPTurn);

                        if (capeFile.SPDLayers.ContainsKey(currentSPDLayer))
                        {
                            // Dictionary.Add throws ArgumentException if the same package number
                            // appears twice in one layer.
                            capeFile.SPDLayers[currentSPDLayer].SPCoordiantes.Add(tempInt, tempSP);
                        }
                    }
                }

            }
        }

        // Perform a basic check to ensure the data was parsed
        private void ValidateCapeCrfFile()
        {
            // The file passes only with at least one box location and at least one layer.
            if (capeFile.SpInfo == null ||
                capeFile.PalRest == null ||
                capeFile.BoxLocations.Count < 1 ||
                capeFile.SPDLayers.Count < 1)
            {
                string message = resourceManager.GetString("PatternGenerator_InvalidFileFormat", culture);
                throw new InvalidDataException(message);
            }
        }
    }
}
