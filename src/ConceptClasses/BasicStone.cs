/*
 * Holds the identity and dimensions shared by every stone type, filled either property by property
 * or from one split CSV row, and prints them as labelled lines for display.
 */
using System;
using System.CodeDom.Compiler;

namespace MeldaLix.ConceptClasses
{
    public class BasicStone
    {
        public int id { get; set; }
        public string guid { get; set; }
        public string productType { get; set; }
        public int thickness { get; set; }
        public int height { get; set; }
        public int length { get; set; }
        /// <summary>
        /// Empty constructor
        /// </summary>
        public BasicStone()
        {

        }
        /// <summary>
        /// With string array as argument
        /// </summary>
        /// <param name="csvLine"></param>
        public BasicStone(string[] csvLine)
        {
            // Each parse gets a fresh random GUID, so parsing the same CSV row twice gives two
            // stones with different identities.
            guid = System.Guid.NewGuid().ToString(); 
            //assigning paramterts to fields, parsing string to type
            id = int.Parse(csvLine[0]);
            productType = csvLine[1];
            // The CSV order is id, type, length, thickness, height, unlike the order ToString
            // prints; a row with fewer than five fields or a non-integer size throws.
            length = int.Parse(csvLine[2]);
            thickness = int.Parse(csvLine[3]);
            height = int.Parse(csvLine[4]);
        }
        public override string ToString()
        {
            string temp = "guid: " + guid + "\n" +
            "ID: " + id.ToString() + "\n" +
            "productType: " + productType + "\n" +
            "thickness: " + thickness.ToString() + "\n" +
            "height: " + height.ToString() + "\n" +
            "length: " + length.ToString() + "\n" ;
            return temp;
        }
    }
}
