/*
 * Runs stone rows through the stone constructors and SQLiteDatabaseConnector into the database,
 * then reads them back into the BasicStoneContainer singleton. The connector and container are
 * static and shared with CalculateMaterialTests, which is why test parallelization is turned off.
 * Each test starts from emptied tables. The tests check field round trips, favorites, deletion,
 * comma decimals under a German culture, and rejection of text in a number field.
 */
using System;
using System.Globalization;
using System.Linq;
using MeldaLix.ConceptClasses;
using MeldaLix.ConceptClasses.Container;
using MeldaLix.database;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MeldaLix.Tests
{
    // The catalogue as the import window fills it: rows through the stone constructors and the connector's
    // insert methods into the database beside MeldaLix.dll, read back into BasicStoneContainer.
    public class CatalogueTests
    {
        internal static readonly BasicStoneContainer container = BasicStoneContainer.Instance;
        internal static readonly SQLiteDatabaseConnector connector = new SQLiteDatabaseConnector();

        /// <summary>
        /// xUnit builds a new instance for every test, so each test here begins with empty tables.
        /// </summary>
        public CatalogueTests()
        {
            emptyCatalogue();
        }

        internal static void emptyCatalogue()
        {
            // The invariant culture's decimal separator is the '.' used in row()'s values, such as
            // "1.8".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            connector.deleteAllTableData();
        }

        // id; productType; length; thickness; height; strengthClass; bulkDensityClass; thermalConductivity;
        // eleven component flags ("P" is set); thinBedMortar; normalMasonryMortar
        internal static string[] row(string id, string productType, string length, string thickness, string height,
            string flags, string thinBedMortar, string normalMasonryMortar)
        {
            // The result has 21 fields: the eight values, one per flag character, and the two
            // mortar rates. Each 'P' in the flag string gives "P" and any other character gives
            // "", so "P-P" becomes "P", "", "P".
            return new[] { id, productType, length, thickness, height, "20", "1.8", "0.99" }
                .Concat(flags.Select(flag => flag == 'P' ? "P" : ""))
                .Concat(new[] { thinBedMortar, normalMasonryMortar }).ToArray();
        }

        internal static CalciumSilicateStone insertStone(string[] fields)
        {
            // The constructed stone is returned so tests can compare its ToString or guid with
            // what is read back.
            CalciumSilicateStone stone = new CalciumSilicateStone(fields);
            connector.insertCalciumsilicateStone(stone);
            return stone;
        }

        [Fact]
        public void ImportedRowsReadBackAsCalciumSilicateStonesWithEveryField()
        {
            // Id 2 is inserted before id 1. The assertion below expects id 1 first after reading.
            CalciumSilicateStone second = insertStone(row("2", "KS-L 12DF", "498", "240", "249", "-P-P-P-P-P-", "0", "35"));
            CalciumSilicateStone first = insertStone(row("1", "KS-R 2DF", "240", "115", "113", "P-P-P-P-P-P", "1.5", "0"));
            // The kicker course stone and basic stone must not show up among the calcium silicate
            // stones, which must still number exactly two.
            connector.insertRearSight(new KickerCourseStone(new[] { "3", "KS-Kimmstein", "248", "175", "113", "20", "2.0", "1.1", "" }));
            connector.insertBasicStone(new BasicStone(new[] { "4", "KS-Ergänzung", "123", "175", "248", "" }));

            connector.readCalciumSilicateStone();

            Assert.Equal(new[] { first.ToString(), second.ToString() },
                container.getCalciumSilicateStonesContainer().Select(stone => stone.ToString()));
            // Flag string "P-P-P-P-P-P" sets the first position, giving externalWall true, and
            // leaves the second empty, giving housePartitionWall false.
            Assert.True(container.getCalciumSilicateStonesContainer()[0].externalWall);
            Assert.False(container.getCalciumSilicateStonesContainer()[0].housePartitionWall);
        }

        [Fact]
        public void FavoriteFlagPutsAStoneIntoTheFavoritesAndTakesItOut()
        {
            CalciumSilicateStone stone = insertStone(row("1", "KS-R 2DF", "240", "115", "113", "P----------", "1.5", "0"));
            insertStone(row("2", "KS-L 12DF", "498", "240", "249", "P----------", "0", "35"));

            // The flag is checked only after a fresh read, so it must survive in the database.
            connector.changeIsFavoriteFlag(true, stone);
            connector.readCalciumSilicateStone();
            Assert.Equal(new[] { stone.guid }, container.getFavoriteCalciumSilicateStonesContainer().Select(favorite => favorite.guid));
            Assert.Equal(2, container.getCalciumSilicateStonesContainer().Count);

            connector.changeIsFavoriteFlag(false, stone);
            connector.readCalciumSilicateStone();
            Assert.Empty(container.getFavoriteCalciumSilicateStonesContainer());
        }

        [Fact]
        public void DeletingAllTableDataLeavesNothingToRead()
        {
            insertStone(row("1", "KS-R 2DF", "240", "115", "113", "P----------", "1.5", "0"));

            connector.deleteAllTableData();
            // The container ends up empty after this read, so reading replaces its earlier
            // contents rather than adding to them.
            connector.readCalciumSilicateStone();

            Assert.Empty(container.getCalciumSilicateStonesContainer());
        }

        [Fact]
        public void CommaDecimalsOfAGermanSystemReadBackWithTheirDecimals()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The string is split on ';' because the German values contain commas, as in
                // "1,4".
                insertStone("2;KS-L 8DF;248;240;248;12;1,4;0,7;P;P;;;;P;;;;;;1,5;0".Split(';'));

                connector.readCalciumSilicateStone();

                CalciumSilicateStone stone = container.getCalciumSilicateStonesContainer().Single();
                Assert.Equal(new[] { 1.4, 0.7, 1.5 }, new[] { stone.bulkDensityClass, stone.thermalConductivity, stone.thinBedMortar });
            }
            finally
            {
                // The culture is restored in finally so later tests do not inherit de-DE, even
                // when an assertion fails.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ARowWithTextInANumberFieldThrowsSoTheImportSkipsIt()
        {
            // The text "zwei" sits in the length field, and the constructor throws FormatException
            // for it.
            Assert.Throws<FormatException>(() => new CalciumSilicateStone(row("1", "KS-R 2DF", "zwei", "115", "113", "P----------", "1.5", "0")));
        }
    }
}
