/*
 * Adds strength, bulk density and thermal conductivity to the basic stone values, filled from a
 * CSV row whose first five columns follow the BasicStone layout and whose columns 5 to 7 hold
 * these three, and prints all nine values as labelled lines.
 */
using System;
using System.Linq;

namespace MeldaLix.ConceptClasses
{
    public class KickerCourseStone : BasicStone
    {
        //attributes
        public int strengthClass { get; set; }
        public double bulkDensityClass { get; set; }
        public double thermalConductivity { get; set; }
        //empty constructor
        public KickerCourseStone() 
        {
        }
        //constructor with array from csv line
        public KickerCourseStone(string[] csvLine) 
        {
            // The base constructor with no arguments runs first, so columns 0 to 4 are parsed here
            // as well; the row needs at least eight fields.
            guid = System.Guid.NewGuid().ToString(); 
            //assigning paramterts to fields, parsing string to type
            id = int.Parse(csvLine[0]);
            productType = csvLine[1];
            length = int.Parse(csvLine[2]);
            thickness = int.Parse(csvLine[3]);
            height = int.Parse(csvLine[4]);
            strengthClass = int.Parse(csvLine[5]);
            // Columns 6 and 7 may hold fractions, while column 5 must be a whole number.
            bulkDensityClass = double.Parse(csvLine[6]);
            thermalConductivity = double.Parse(csvLine[7]);
        }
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
            "thermalConductivity: " + thermalConductivity.ToString() + "\n" ;
            return temp;
        }
    }
}
