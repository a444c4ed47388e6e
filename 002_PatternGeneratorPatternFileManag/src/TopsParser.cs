/*
 * Reads a comma-separated layout text file into a TopsFile: each line whose first field is an
 * integer becomes a case position, and lines starting with [Ship Case] or [Pallet] become package
 * descriptions. TopsParser fills one TopsFile created in its constructor, so every call to
 * ParseTopsFile on the same instance appends to the same lists and returns that same object. After
 * reading, the result must hold at least two packages, one case position, a Ship Case entry and a
 * Pallet entry, or an InvalidDataException with a localized message is thrown; SetGUIStrings must
 * therefore be called before parsing.
 */
namespace PatternGenerator.PatternFileManager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Globalization;
    using System.Resources;
    using System.Windows;
    using System.Linq;
    public class TopsFile
    {
        /// <summary>
        /// Case positions in file order, one per accepted coordinate line.
        /// </summary>
        public List<TopsCaseCoordinates> CasesCoordinates;
        public List<TopsPackageInfo> Packages;
        public TopsFile()
        {
            this.CasesCoordinates = new List<TopsCaseCoordinates>();
            this.Packages = new List<TopsPackageInfo>();
        }
        public TopsPackageInfo GetCaseInfo()
        {
            // Type values come from the bracketed first field with brackets and spaces trimmed, so
            // [Ship Case] matches here; with several Ship Case lines the first one read wins.
            return this.Packages.FirstOrDefault(e => e.Type == "Ship Case");
        }
        public TopsPackageInfo GetPalletInfo()
        {
            return this.Packages.FirstOrDefault(e => e.Type == "Pallet");
        }
    }
    public class TopsCaseCoordinates
    {
        public int LayerIndex;
        public double X;
        public double Y;
        public double Z;
        public int Orientation;
        public TopsCaseCoordinates()
        {
        }
        public double GetOrientation()
        {
            // Code 0 maps to 0 degrees and 1 to 90 degrees; any other code also yields 0.
            if (this.Orientation == 0)
            {
                return 0.0;
            }
            else if (this.Orientation == 1)
            {
                return 90.0;
            }
            return 0;
        }
    }
    public class TopsPackageInfo
    {
        public string Type;
        public string Name;
        public string Description;
        public double Length;
        public double Width;
        public double Height;
        public TopsPackageInfo()
        {
        }
    }
    public class TopsParser
    {
        private ResourceManager resourceManager;
        private CultureInfo culture;
        private TopsFile topsFile;
        public TopsParser()
        {
            this.topsFile = new TopsFile();
        }
        public void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
            this.resourceManager = resourceManager;
            this.culture = culture;
        }
        public TopsFile ParseTopsFile(string fileName)
        {
            using (var reader = new StreamReader(fileName))
            {
                var line = string.Empty;
                while ((line = reader.ReadLine()) != null)
                {
                    // Splitting into at most two parts only isolates the first field to choose the
                    // line kind; lines without a comma, and lines whose first field is neither an
                    // integer nor a known tag, are skipped.
                    var arr = line.Split(new char[]{','}, 2);
                    if (arr.Count() > 1)
                    {
                        int val = 0;
                        if (int.TryParse(arr[0].Trim(), out val))
                        {
                            // The whole line is passed on, so each handler splits it again into
                            // all its fields.
                            this.ParseCaseCoordinates(line);
                        }
                        else if (arr[0].Trim() == "[Ship Case]")
                        {
                            this.ParseCaseInfo(line);
                        }
                        else if (arr[0].Trim() == "[Pallet]")
                        {
                            this.ParsePalletInfo(line);
                        }
                    }
                }
            }
            this.ValidateTopsFile();
            return this.topsFile;
        }
        private void ParseCaseCoordinates(string line)
        {
            // Exactly six fields are required, otherwise the line is dropped without error. Fields
            // that fail to parse are left as 0. Parsing uses the invariant culture, so a comma
            // decimal separator would change the field count.
            var splitValue = line.Split(new char[]{','});
            if (splitValue.Count() == 6)
            {
                var coordinates = new TopsCaseCoordinates();
                int.TryParse(splitValue[0].Trim(), out coordinates.LayerIndex);
                double.TryParse(splitValue[1].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out coordinates.X);
                double.TryParse(splitValue[2].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out coordinates.Y);
                double.TryParse(splitValue[3].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out coordinates.Z);
                int.TryParse(splitValue[4].Trim(), out coordinates.Orientation);
                this.topsFile.CasesCoordinates.Add(coordinates);
            }
        }
        private void ParseCaseInfo(string line)
        {
            var splitValue = line.Split(new char[]{','});
            // Seven fields are required: tag, quoted description, quoted name, length, width,
            // height and a last field that is never read; other counts drop the line silently and
            // dimensions that fail to parse stay 0.
            if (splitValue.Count() == 7)
            {
                var packageInfo = new TopsPackageInfo();
                packageInfo.Type = splitValue[0].Trim(new char[]{
                    ' ',
                    '[',
                    ']'
                });
                packageInfo.Description = splitValue[1].Trim(new char[]{
                    ' ',
                    '"'
                });
                packageInfo.Name = splitValue[2].Trim(new char[]{
                    ' ',
                    '"'
                });
                double.TryParse(splitValue[3].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out packageInfo.Length);
                double.TryParse(splitValue[4].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out packageInfo.Width);
                double.TryParse(splitValue[5].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out packageInfo.Height);
                this.topsFile.Packages.Add(packageInfo);
            }
        }
        private void ParsePalletInfo(string line)
        {
            var splitValue = line.Split(new char[]{','});
            // Six fields are required: tag, quoted name, length, width, height and an unread last
            // field; there is no description, so Description stays null for the pallet.
            if (splitValue.Count() == 6)
            {
                var packageInfo = new TopsPackageInfo();
                // Example: "[Pallet]" trims to "Pallet", the value GetPalletInfo looks for.
                packageInfo.Type = splitValue[0].Trim(new char[]{
                    ' ',
                    '[',
                    ']'
                });
                packageInfo.Name = splitValue[1].Trim(new char[]{
                    ' ',
                    '"'
                });
                double.TryParse(splitValue[2].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out packageInfo.Length);
                double.TryParse(splitValue[3].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out packageInfo.Width);
                double.TryParse(splitValue[4].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out packageInfo.Height);
                this.topsFile.Packages.Add(packageInfo);
            }
        }
        private void ValidateTopsFile()
        {
            // Fails when there are fewer than two packages, no case position, no Ship Case entry,
            // or no Pallet entry; two Ship Case lines with no Pallet still fail on the last test.
            if ((this.topsFile.Packages.Count >= 2 && this.topsFile.CasesCoordinates.Count >= 1 && this.topsFile.GetCaseInfo() != null) == false || this.topsFile.GetPalletInfo() == null)
            {
                // Uses the resource manager and culture set by SetGUIStrings; if that was never
                // called, this line throws before the intended exception.
                var msg = this.resourceManager.GetString("PatternGenerator_InvalidFileFormat", this.culture);
                throw new InvalidDataException(msg);
            }
        }
    }
}
