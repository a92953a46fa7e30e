/*
 * Describes a calcium silicate stone: the kicker-course values plus eleven wall-use flags, two
 * mortar values and a favorite mark. It is built either from a split CSV row, where a flag column
 * counts as true only when it holds exactly "P", or from values already read from the database,
 * where the stored GUID and favorite mark are kept. ToString lists every value as one labelled
 * line, inherited values first.
 */
using System;
using System.Linq;

namespace MeldaLix.ConceptClasses
{
    public class CalciumSilicateStone : KickerCourseStone
    {
        //fields
        public bool externalWall { get; set; }
        /// <summary>
        /// The flags from externalWall through underpinning match CSV columns 8 to 18 in
        /// declaration order.
        /// </summary>
        public bool housePartitionWall { get; set; }
        public bool apartmentPartitionWall { get; set; }
        public bool outerBasementWall { get; set; }
        public bool stairCaseWall { get; set; }
        public bool interiorWall { get; set; }
        public bool nonLoadBearingPartition { get; set; }
        public bool attica { get; set; }
        public bool freeStandingWall { get; set; }
        public bool retainingWall { get; set; }
        public bool underpinning { get; set; }
        /// <summary>
        /// Read from column 19 as a decimal number, while normalMasonryMortar below comes from
        /// column 20 and must be a whole number.
        /// </summary>
        public double thinBedMortar { get; set; }
        public int normalMasonryMortar { get; set; }
        /// <summary>
        /// Written to storage as 1 or 0 and changed there through changeIsFavoriteFlag on the
        /// connector.
        /// </summary>
        public bool isFavorite { get; set; }
        /// <summary>
        /// Leaves every value at its default, with guid and productType null, numbers zero and all
        /// flags false, for callers that set properties one by one.
        /// </summary>
        public CalciumSilicateStone() { }
        /// <summary>
        /// Constructor with string array as argument 
        /// </summary>
        /// <param name="csvLine"></param>
        public CalciumSilicateStone(string[] csvLine) 
        {
            //assigning basic stone parameters
            guid = System.Guid.NewGuid().ToString(); 
            //assigning paramterts to fields, parsing string to type
            id = int.Parse(csvLine[0]);
            //productType
            productType = csvLine[1];
            //length
            length = int.Parse(csvLine[2]);
            //thickness
            thickness = int.Parse(csvLine[3]);
            //height
            height = int.Parse(csvLine[4]);

            //assigning kickerStone parameters
            //strengthClass
            strengthClass = int.Parse(csvLine[5]);
            //bulkDensityClass
            bulkDensityClass = double.Parse(csvLine[6]);
            //thermalConductivity
            thermalConductivity = double.Parse(csvLine[7]);

            //calciumSilicateStone parameters parsed from csv
            externalWall = toBool(csvLine[8]);
            // The row must have 21 fields, columns 0 to 20; a shorter row throws
            // IndexOutOfRangeException at the first missing index, and a non-numeric size, class
            // or mortar field makes its Parse call throw FormatException.
            housePartitionWall = toBool(csvLine[9]);
            apartmentPartitionWall = toBool(csvLine[10]);
            outerBasementWall = toBool(csvLine[11]);
            stairCaseWall = toBool(csvLine[12]);
            interiorWall = toBool(csvLine[13]);
            nonLoadBearingPartition = toBool(csvLine[14]);
            attica = toBool(csvLine[15]);
            freeStandingWall = toBool(csvLine[16]);
            retainingWall = toBool(csvLine[17]);
            underpinning = toBool(csvLine[18]);
            // A field 20 of "10" gives normalMasonryMortar 10, while "10.5" throws because that
            // column is parsed as an int.
            thinBedMortar = double.Parse(csvLine[19]);
            normalMasonryMortar = int.Parse(csvLine[20]);
            // isFavorite is not in the CSV, so every parsed stone starts unmarked.
            isFavorite = false;
        }
        /// <summary>
        /// Prints one "name: value" line per property, basic values first, then kicker values, then
        /// this class's own, each line ending in a newline, the last one included.
        /// </summary>
        public override string ToString()
        {
            string temp = "guid: " + guid + "\n" +
            "ID: " + id.ToString() + "\n" +
            "productType: " + productType + "\n" +
            "thickness: " + thickness.ToString() + "\n" +
            "height: " + height.ToString() + "\n" +
            "length: " + length.ToString() + "\n" +
            "strengthClass: " + strengthClass.ToString() + "\n" +
            "bulkDensityClass: " + bulkDensityClass.ToString() + "\n" +
            "thermalConductivity: " + thermalConductivity.ToString() + "\n" +
            "externalWall: " + externalWall.ToString() + "\n" +
            "housePartitionWall: " + housePartitionWall.ToString() + "\n" +
            "apartmentPartitionWall: " + apartmentPartitionWall.ToString() + "\n" +
            "outerBasementWall: " + outerBasementWall.ToString() + "\n" +
            "stairCaseWall: " + stairCaseWall.ToString() + "\n" +
            "interiorWall: " + interiorWall.ToString() + "\n" +
            "nonLoadearingPartition: " + nonLoadBearingPartition.ToString() + "\n" +
            "attica: " + attica.ToString() + "\n" +
            "freeStandingWall: " + freeStandingWall.ToString() + "\n" +
            "retainingWall: " + retainingWall.ToString() + "\n" +
            "underpinning: " + underpinning.ToString() + "\n" +
            "thinBedMortar: " + thinBedMortar.ToString() + "\n" +
            "normalMasonryMortar: " + normalMasonryMortar.ToString() + "\n" +
            "isFavorite: " + isFavorite.ToString() + "\n";
            return temp;
        }
        /// <summary>
        /// helper function to convert string "P" to boolean
        /// </summary>
        /// <param name="stringBool"></param>
        /// <returns></returns>
        private bool toBool(string stringBool) 
        {
            // The comparison is ordinal and case-sensitive: "P" gives true, while "p", " P", an
            // empty string or null give false.
            bool boolean;
            if (string.Equals(stringBool, "P"))
            {
                boolean = true;
            }
            else
            {
                boolean = false;
            }
            return boolean;
        }
        //constructor to get data from database as paratmeters
        public CalciumSilicateStone(
            string guid,
            int id,
            string productType,
            int thickness,
            int height,  
            int length,
            int strengthClass,
            double bulkDensityClass,
            double thermalConductivity,
            bool externalWall,
            bool housePartitionWall,
            bool apartmentPartitionWall,
            bool outerBasementWall,
            bool stairCaseWall,
            bool interiorWall,
            bool nonLoadBearingPartition,
            bool attica,
            bool freeStandingWall,
            bool retainingWall,
            bool underpinning,
            double thinBedMortar,
            int normalMasonryMortar,
            bool isFavorite
        )
        {
            //assigning data given through parametrs to calcuim Silicate stone
            //assigning BasicStoneParemeters
            this.guid = guid;
            // Values are copied as given, including the stored GUID assigned above, so a stone
            // read back keeps the identity it was inserted with and can be matched by
            // changeIsFavoriteFlag.
            this.id = id;
            this.productType = productType;
            // This constructor takes thickness, height, length in that order, while the CSV row
            // holds length before thickness; readCalciumSilicateStone passes them by column name
            // in this order.
            this.thickness = thickness;
            this.height = height;
            this.length = length;
            //assigning KickerStoneParamters
            this.strengthClass = strengthClass;
            this.bulkDensityClass = bulkDensityClass;
            this.thermalConductivity = thermalConductivity;
            //assigning CalciumSilicateStone Parameters 
            this.externalWall = externalWall;
            this.housePartitionWall = housePartitionWall;
            this.apartmentPartitionWall = apartmentPartitionWall;
            this.outerBasementWall = outerBasementWall;
            this.stairCaseWall = stairCaseWall;
            this.interiorWall = interiorWall;
            this.nonLoadBearingPartition = nonLoadBearingPartition;
            this.attica = attica;
            this.freeStandingWall = freeStandingWall;
            this.retainingWall = retainingWall;
            this.underpinning = underpinning;
            this.thinBedMortar = thinBedMortar;
            this.normalMasonryMortar = normalMasonryMortar;
            // Here isFavorite comes from the caller, unlike the CSV constructor, which sets it to
            // false.
            this.isFavorite = isFavorite;
            
        }
    }
}
