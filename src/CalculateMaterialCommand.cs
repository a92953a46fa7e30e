/*
 * Works out how many calcium silicate stones and how much mortar each wall of the active document
 * needs, writes the amounts onto the walls and shows them. Execute collects the wall instances and
 * hands them to calculateMaterial. calculateMaterial looks up each wall's stone in the shared
 * BasicStoneContainer, so that container must already hold the catalogue. All parameter writes
 * happen in one transaction, and the returned rows feed CalculationWindow.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaLix.ConceptClasses;
using MeldaLix.ConceptClasses.Container;
using MeldaLix.UserInterface;
using MeldaLix.userInterface;

namespace MeldaLix
{
    //+*****************
    //+Summary:
    //+ Calculates the stones and the mortar that the walls with a catalogue stone need, writes the amounts
    //+ to the walls and shows them in the calculation window
    //+*****************
    [Transaction(TransactionMode.Manual)]
    class CalculateMaterialCommand : IExternalCommand
    {
        /// <summary>
        /// This is the process-wide catalogue. If nothing has been read into it yet, no wall finds
        /// a stone and the result is empty.
        /// </summary>
        private static BasicStoneContainer container = BasicStoneContainer.Instance;

        /// <summary>
        /// Set at the start of each Execute, so it holds the document of the most recent run.
        /// </summary>
        public static UIDocument uidoc { get; set; }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;

            //Filter collector after wall elements
            ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Walls);
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            var walls = collector.WherePasses(categoryFilter).WhereElementIsNotElementType().ToElements() as List<Element>;

            // The calculation runs and commits before the dialog opens. ShowDialog blocks until
            // the window is closed, and only then does Execute return.
            new CalculationWindow(calculateMaterial(doc, walls)).ShowDialog();
            return Result.Succeeded;
        }

        public List<CalculationListElement> calculateMaterial(Document doc, List<Element> walls)
        {
            List<CalculationListElement> calculation = new List<CalculationListElement>();
            using (Transaction t = new Transaction(doc, "Calculate Material"))
            {
                t.Start();
                foreach (Element wall in walls)
                {
                    Parameter ksId = wall.LookupParameter("KS_ID");
                    // The stone is found by comparing its id as text with the KS_ID text, so KS_ID
                    // "7" matches id 7. Find takes the first such stone. A wall without KS_ID, or
                    // with no matching stone, is skipped.
                    CalciumSilicateStone stone = ksId == null ? null :
                        container.getCalciumSilicateStonesContainer().Find(x => x.id.ToString() == ksId.AsString());
                    if (stone == null)
                    {
                        continue;
                    }

                    //area converted from square feet to square meters
                    double area = wall.get_Parameter(BuiltInParameter.HOST_AREA_COMPUTED).AsDouble() * 0.09290304;
                    //face of the stone converted from square millimeters to square meters
                    int stoneAmount = roundUp(area / (stone.length * stone.height / 1000000.0));
                    // Normal masonry mortar is the default, and any positive thin-bed rate
                    // overrides it. A stone with thin-bed 1.5 and normal 0 therefore gets
                    // Dünnbettmörtel at 1.5 per m².
                    string plasterType = "Normalmauermörtel";
                    double plasterPerSquareMeter = stone.normalMasonryMortar;
                    if (stone.thinBedMortar > 0)
                    {
                        plasterType = "Dünnbettmörtel";
                        plasterPerSquareMeter = stone.thinBedMortar;
                    }
                    // Mortar is area times the per-m² rate, rounded up, so 12 m² at 30 gives 360.
                    // The stone count above for the same wall with a 500 × 250 mm face (0.125 m²)
                    // is 12 / 0.125 = 96.
                    int plasterAmount = roundUp(area * plasterPerSquareMeter);

                    // Every wall that reaches here must carry these three parameters. Otherwise
                    // LookupParameter gives null, the call throws and the transaction is left
                    // uncommitted.
                    wall.LookupParameter("KS_Steinbedarf").Set(stoneAmount);
                    wall.LookupParameter("KS_Mörtelbedarf").Set(plasterAmount);
                    wall.LookupParameter("KS_Mörteltyp").Set(plasterType);

                    // The stone's thickness fills the row's width slot.
                    calculation.Add(new CalculationListElement(wall.Id, stone.productType, stoneAmount, plasterAmount, plasterType,
                        stone.length, stone.thickness, stone.height, stone.strengthClass, stone.bulkDensityClass, stone.thermalConductivity));
                }
                t.Commit();
            }
            return calculation;
        }

        //rounds up, after dropping the noise that the unit conversion leaves behind the sixth decimal
        private static int roundUp(double amount)
        {
            // A quotient of 96.00000000001 rounds to 96.0 and stays 96, while 162.59 becomes 163.
            return (int)Math.Ceiling(Math.Round(amount, 6));
        }
    }
}
