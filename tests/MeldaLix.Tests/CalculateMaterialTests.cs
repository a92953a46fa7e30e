/*
 * Checks calculateMaterial against walls built in an in-memory Document. It fills the catalogue
 * through CatalogueTests' helpers and database, then compares both the returned rows and the
 * parameters written onto the walls.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using MeldaLix.userInterface;
using Xunit;

namespace MeldaLix.Tests
{
    public class CalculateMaterialTests
    {
        /// <summary>
        /// The area is stored in square feet, as squareMeters / 0.09290304, so the command's
        /// conversion gives the square meters back. For example, 12 m² is stored as about 129.17.
        /// </summary>
        private static Wall wall(Document doc, string ksId, double squareMeters)
        {
            Wall wall = doc.Add(new Wall());
            wall.AddParameter("KS_ID", StorageType.String).Set(ksId);
            wall.AddParameter(BuiltInParameter.HOST_AREA_COMPUTED, StorageType.Double).Set(squareMeters / 0.09290304);
            wall.AddParameter("KS_Steinbedarf", StorageType.Integer);
            wall.AddParameter("KS_Mörtelbedarf", StorageType.Integer);
            wall.AddParameter("KS_Mörteltyp", StorageType.String);
            return wall;
        }

        [Fact]
        public void WallsWithACatalogueStoneGetTheirStoneAndMortarAmounts()
        {
            CatalogueTests.emptyCatalogue();
            // Stone 7 has no thin-bed rate and a normal rate of 30, so it gets normal mortar.
            // Stone 8 has a thin-bed rate of 1.5, which takes precedence.
            CatalogueTests.insertStone(CatalogueTests.row("7", "KS-L 8DF", "500", "175", "250", "P----------", "0", "30"));
            CatalogueTests.insertStone(CatalogueTests.row("8", "KS-R 10DF", "248", "240", "248", "P----------", "1.5", "0"));
            CatalogueTests.connector.readCalciumSilicateStone();
            Document doc = new Document();
            Wall normalMortar = wall(doc, "7", 12);
            Wall thinBedMortar = wall(doc, "8", 10);
            // This wall has no KS_ID parameter, so LookupParameter gives null and the wall is
            // skipped. That leaves two rows, in the order of the remaining walls.
            Wall withoutStone = doc.Add(new Wall());

            List<CalculationListElement> calculation = new CalculateMaterialCommand()
                .calculateMaterial(doc, new List<Element> { normalMortar, withoutStone, thinBedMortar });

            Assert.Equal(2, calculation.Count);
            CalculationListElement first = calculation[0];
            // The expected values are 96 = 12 / (0.5 × 0.25) and 360 = 12 × 30. Width 175 is the
            // stone's thickness, and 20, 1.8 and 0.99 are the fixed values that row() puts in
            // every stone.
            Assert.Equal(new object[] { normalMortar.Id, "KS-L 8DF", 96, 360, "Normalmauermörtel", 500, 175, 250, 20, 1.8, 0.99 },
                new object[] { first.elementId, first.productType, first.stoneAmount, first.plasterAmount, first.plasterType,
                    first.length, first.width, first.height, first.strengthClass, first.bulkDensityClass, first.thermalConductivity });
            Assert.Equal(96, normalMortar.LookupParameter("KS_Steinbedarf").AsInteger());
            Assert.Equal(360, normalMortar.LookupParameter("KS_Mörtelbedarf").AsInteger());
            Assert.Equal("Normalmauermörtel", normalMortar.LookupParameter("KS_Mörteltyp").AsString());
            // Here 10 / (0.248 × 0.248) = 162.59 rounds up to 163, and 10 m² × 1.5 = 15.
            Assert.Equal(new object[] { 163, 15, "Dünnbettmörtel" },
                new object[] { calculation[1].stoneAmount, calculation[1].plasterAmount, calculation[1].plasterType });
            Assert.Equal("Dünnbettmörtel", thinBedMortar.LookupParameter("KS_Mörteltyp").AsString());
        }
    }
}
