/*
 * Holds the figures for one Revit element as a plain data object: product type, stone and plaster
 * amounts, plaster type, whole-number dimensions, strength class, bulk density class and thermal
 * conductivity, linked to the element by its ElementId.
 */
using Autodesk.Revit.DB;

namespace MeldaLix.userInterface
{
    public class CalculationListElement
    {
        /// <summary>
        /// Copies each argument into the property of the same name without checks, so null, zero or
        /// negative values are stored as given.
        /// </summary>
        public CalculationListElement(ElementId elementId, string productType, int stoneAmount, int plasterAmount,
            string plasterType, int length, int width, int height, int strengthClass, double bulkDensityClass,
            double thermalConductivity)
        {
            this.elementId = elementId;
            this.productType = productType;
            this.stoneAmount = stoneAmount;
            this.plasterAmount = plasterAmount;
            this.plasterType = plasterType;
            this.length = length;
            this.width = width;
            this.height = height;
            this.strengthClass = strengthClass;
            this.bulkDensityClass = bulkDensityClass;
            this.thermalConductivity = thermalConductivity;
        }

        public ElementId elementId { get; set; }

        public string productType { get; set; }

        public int stoneAmount { get; set; }

        public int plasterAmount { get; set; }

        public string plasterType { get; set; }

        public int length { get; set; }

        public int width { get; set; }

        public int height { get; set; }

        public int strengthClass { get; set; }

        public double bulkDensityClass { get; set; }

        public double thermalConductivity { get; set; }
    }
}
