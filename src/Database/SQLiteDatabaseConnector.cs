/*
 * Stores and loads calcium silicate stones in a SQLite file, OBROTRADatabase.db, in a database
 * folder beside the running assembly. The constructor opens one connection, kept in conn and
 * reused by every method, so an instance must exist before any call and the connection stays open
 * unless a caller closes it. A stone is split across BasicStone, KickerCourseStone and
 * CalciumSilicateStone rows sharing one GUID; inserts write them in that order, reading joins them
 * back into the shared BasicStoneContainer, and the update and delete methods work on the same
 * tables.
 */
using MeldaLix.ConceptClasses;
using MeldaLix.ConceptClasses.Container;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MeldaLix.database
{
    class SQLiteDatabaseConnector
    {
        //***********************************************************************************************************
        //members
        //***********************************************************************************************************
        private string connectionString;
        //connection file location code found here: https://stackoverflow.com/questions/52797/how-do-i-get-the-path-of-the-executing-assembly
        private string dBPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Public and settable, so a caller can swap or close the connection; every method here
        /// runs its command on whatever conn holds at that moment.
        /// </summary>
        public SQLiteConnection conn { get; set; }
        //***********************************************************************************************************
        //constructor
        //***********************************************************************************************************
        public SQLiteDatabaseConnector()
        {
            //adding dbPath to wtring concatenation
            connectionString = "Data Source =" + Path.Combine(dBPath, "database", "OBROTRADatabase.db");
            // For an assembly in a folder named bin, the data source becomes
            // bin\database\OBROTRADatabase.db.
            conn = new SQLiteConnection(connectionString);
            // Opening here means a failure to open surfaces from the constructor, and every later
            // method runs on this already open connection.
            conn.Open();
        }
        //***********************************************************************************************************
        //calciumSilicateStone
        //***********************************************************************************************************
        public void changeIsFavoriteFlag(bool isFavorite, CalciumSilicateStone selectedStone)
        {
            //creating sql string
            string sql = "UPDATE CalciumSilicateStone SET isFavorite = " +
                Convert.ToInt32(isFavorite).ToString() +
                " WHERE CalciumSilicateStone.GUID =  " +
                "@guid";
            //creating command!!!!
            using (SQLiteCommand command = new SQLiteCommand(conn))
            {
                //setting command text
                command.CommandText = sql;
                // The flag is written into the SQL text as 1 or 0, so true gives "SET isFavorite =
                // 1", while the GUID is bound through @guid. Every CalciumSilicateStone row with
                // that GUID is updated; if none matches, nothing changes and no error is raised.
                // The selectedStone object itself is not modified, so its isFavorite keeps its old
                // value until the caller sets it or the stones are read again.
                command.Parameters.AddWithValue("@guid", selectedStone.guid);
                //executing command
                command.ExecuteNonQuery();
            }
        }
        //***********************************************************************************************************
        // read data
        //***********************************************************************************************************
        private static BasicStoneContainer container = BasicStoneContainer.Instance;
        /// <summary>
        /// Rebuilds the in-memory list from storage: the shared container is cleared first, then
        /// gets one new CalciumSilicateStone per row of the three-table join, in ascending ID
        /// order.
        /// </summary>
        public void readCalciumSilicateStone()
        {
            // Called before the query so each read starts from the cleared container rather than
            // adding to earlier results; rows added before a failing row stay in it.
            container.clearAllContainers();
            //creating sql string
            string sql = " SELECT * FROM BasicStone AS Basic" +
                " INNER JOIN KickerCourseStone As Kicker ON Basic.GUID=Kicker.GUID" +
                " INNER JOIN CalciumSilicateStone As Calc ON Basic.GUID = Calc.GUID" +
                " ORDER BY Basic.ID ASC; ";
            // The inner joins keep only GUIDs present in all three tables, so stones written by
            // insertBasicStone or insertRearSight alone never appear. Each row gives a new stone
            // with values taken by column name; integer flag columns become true when nonzero, and
            // a NULL in any read column makes its Convert call throw InvalidCastException, ending
            // the read with earlier rows already added.
            CalciumSilicateStone tempStone;
            //create command
            using (SQLiteCommand command = new SQLiteCommand(sql, conn))
            {
                //create reader
                using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    //stroing data into temporary stone objekt
                    tempStone = new CalciumSilicateStone(
                        reader["Guid"].ToString(),
                        Convert.ToInt32(reader["ID"]),
                        reader["ProductType"].ToString(),
                        Convert.ToInt32(reader["Thickness"]),
                        Convert.ToInt32(reader["Height"]),
                        Convert.ToInt32(reader["Length"]),
                        Convert.ToInt32(reader["StrengthClass"]),
                        Convert.ToDouble(reader["BulkDensityClass"]),
                        Convert.ToDouble(reader["ThermalConductivity"]),
                        Convert.ToBoolean(reader["ExternalWall"]),
                        Convert.ToBoolean(reader["HousePartitionWall"]),
                        Convert.ToBoolean(reader["ApartmentPartitionWall"]),
                        Convert.ToBoolean(reader["OuterBasementWall"]),
                        Convert.ToBoolean(reader["StairCaseWall"]),
                        Convert.ToBoolean(reader["InteriorWall"]),
                        Convert.ToBoolean(reader["NonLoadBearingPartition"]),
                        Convert.ToBoolean(reader["Attica"]),
                        Convert.ToBoolean(reader["FreeStandingWall"]),
                        Convert.ToBoolean(reader["RetainingWall"]),
                        Convert.ToBoolean(reader["Underpinning"]),
                        Convert.ToDouble(reader["ThinBedMortar"]),
                        Convert.ToInt32(reader["NormalMasonryMortar"]),
                        Convert.ToBoolean(reader["isFavorite"])
                        );
                    //add temporary stone object to container
                    container.addCalciumSilicateStone(tempStone);
                }
            }
        }
        //***********************************************************************************************************
        //insert data
        //***********************************************************************************************************
        public void insertBasicStone(BasicStone basicStone)
        {
            // Writes only the BasicStone row: GUID and product type are bound as parameters, while
            // the integer sizes go into the SQL text, so id 5, thickness 175, height 248, length
            // 248 gives VALUES(@guid, 5, @productType, 175, 248, 248). Such a stone is not
            // returned by readCalciumSilicateStone unless matching rows exist in the other two
            // tables.
            using (SQLiteCommand command = new SQLiteCommand(conn))
            {
                string sql = "INSERT INTO BasicStone(GUID, ID, ProductType, Thickness, Height, Length) VALUES(" +
                    "@guid, " + //GUID
                    basicStone.id.ToString() + ", " + //ID
                    "@productType, " +
                    basicStone.thickness.ToString() + ", " +
                    basicStone.height.ToString() + ", " +
                    basicStone.length.ToString() + ")";
                //setting command text
                command.CommandText = sql;
                command.Parameters.AddWithValue("@guid", basicStone.guid);
                command.Parameters.AddWithValue("@productType", basicStone.productType);
                //executing command
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Writes a kicker-course stone as two rows with the same GUID, a BasicStone row and then a
        /// RearSight row, both run one after the other on one reused command.
        /// </summary>
        public void insertRearSight(KickerCourseStone kickerCourseStone)
        {
            string sql = "";
            using (SQLiteCommand command = new SQLiteCommand(conn)) 
            {
                sql = "INSERT INTO BasicStone(GUID, ID, ProductType, Thickness, Height, Length) VALUES(" +
                    "@guid, " + //GUID
                    kickerCourseStone.id.ToString() + ", " + //ID
                    "@productType, " +
                    kickerCourseStone.thickness.ToString() + ", " +
                    kickerCourseStone.height.ToString() + ", " +
                    kickerCourseStone.length.ToString() + ")";
                command.CommandText = sql;
                command.Parameters.AddWithValue("@guid", kickerCourseStone.guid);
                command.Parameters.AddWithValue("@productType", kickerCourseStone.productType);
                command.ExecuteNonQuery();
                // Clearing is needed because the command is reused: without it the next
                // AddWithValue would add a second @guid to the list instead of replacing the
                // first.
                command.Parameters.Clear();

                //RearSight(GUID, BulkDensityClass, StrengthClass, ThermalConductivity)
                sql = "INSERT INTO RearSight(GUID, BulkDensityClass, StrengthClass, ThermalConductivity) VALUES(" +
                     "@guid, " + "'"
                     + kickerCourseStone.bulkDensityClass.ToString() + "', "
                     + kickerCourseStone.strengthClass.ToString() + ", " + "'"
                     + kickerCourseStone.thermalConductivity.ToString() + "')";
                // With bulkDensityClass 2, strengthClass 12 and thermalConductivity 1, the text
                // reads VALUES(@guid, '2', 12, '1'): the two doubles are quoted and the strength
                // class is a bare integer.
                command.CommandText = sql;
                command.Parameters.AddWithValue("@guid", kickerCourseStone.guid);
                // The two inserts are separate statements with no transaction in this method, so
                // if this one throws, the BasicStone row already written stays.
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Writes a calcium silicate stone as three rows sharing its GUID, in the order BasicStone,
        /// KickerCourseStone, CalciumSilicateStone, the three tables readCalciumSilicateStone
        /// joins; each insert is its own statement, so a failure part way leaves the rows already
        /// written.
        /// </summary>
        public void insertCalciumsilicateStone(CalciumSilicateStone calciumSilicateStone)
        {
            string sql="";
            using (SQLiteCommand command = new SQLiteCommand(conn))
            {
                //basic stone parameters (GUID, ID, ProductType, Thickness, Height, Length)
                sql = "INSERT INTO BasicStone(GUID, ID, ProductType, Thickness, Height, Length) VALUES(" +
                    "@guid, " + //GUID
                    calciumSilicateStone.id.ToString() + ", " + //ID
                    "@productType, " +
                    calciumSilicateStone.thickness.ToString() + ", " +
                    calciumSilicateStone.height.ToString() + ", " +
                    calciumSilicateStone.length.ToString() + ")";
                command.CommandText = sql;
                command.Parameters.AddWithValue("@guid", calciumSilicateStone.guid);
                command.Parameters.AddWithValue("@productType", calciumSilicateStone.productType);
                command.ExecuteNonQuery();
                command.Parameters.Clear();

                //KickerCourseStone(GUID, BulkDensityClass, StrengthClass, ThermalConductivity)
                sql = "INSERT INTO KickerCourseStone(GUID, BulkDensityClass, StrengthClass, ThermalConductivity) VALUES(" +
                     "@guid, " + "'" 
                     + calciumSilicateStone.bulkDensityClass.ToString() + "', "
                     + calciumSilicateStone.strengthClass.ToString() +", "+ "'"
                     + calciumSilicateStone.thermalConductivity.ToString() + "')";
                command.CommandText = sql;
                command.Parameters.AddWithValue("@guid", calciumSilicateStone.guid);
                command.ExecuteNonQuery();
                command.Parameters.Clear();

                //CalciumSilicateStone(GUID, ExternalWall, HousePartitionWall, ApartmentPartitionWall, 
                //OuterBasementWall, StairCaseWall, InteriorWall, NonLoadBearingPartition, Attica, 
                //FreeStandingWall, RetainingWall, Underpinning, ThinBedMortar, NormalMasonryMortar)
                sql = "INSERT INTO CalciumSilicateStone(GUID, ExternalWall, HousePartitionWall, ApartmentPartitionWall, OuterBasementWall, StairCaseWall, InteriorWall, NonLoadBearingPartition, Attica, FreeStandingWall, RetainingWall, Underpinning, ThinBedMortar, NormalMasonryMortar, isFavorite)" +
                    "VALUES(" +
                    "@guid, " + //GUID 
                    Convert.ToInt32(calciumSilicateStone.externalWall).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.housePartitionWall).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.apartmentPartitionWall).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.outerBasementWall).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.stairCaseWall).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.interiorWall).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.nonLoadBearingPartition).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.attica).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.freeStandingWall).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.retainingWall).ToString() + "," +
                    Convert.ToInt32(calciumSilicateStone.underpinning).ToString() + ",'" +
                    calciumSilicateStone.thinBedMortar.ToString() + "'," +
                    calciumSilicateStone.normalMasonryMortar.ToString() +
                    "," + Convert.ToInt32(calciumSilicateStone.isFavorite).ToString() + " )";
                // Each flag becomes 1 or 0 in the SQL text in column order, so externalWall true
                // and housePartitionWall false start the list as @guid, 1,0; thinBedMortar is
                // written quoted, normalMasonryMortar bare, and isFavorite last as 1 or 0.
                command.CommandText = sql;
                command.Parameters.AddWithValue("@guid", calciumSilicateStone.guid);
                command.ExecuteNonQuery();
            }
        }  
        //***********************************************************************************************************
        //delete all tables and data
        //***********************************************************************************************************
        public void deleteAllTableData()
        {
            // Empties the three stone tables, subtype tables first and BasicStone last, the
            // reverse of the insert order, so at no step is a subtype row left without its
            // BasicStone row.
            string sql = "";
            using (SQLiteCommand command = new SQLiteCommand(conn))
            {
                //deleting data from table CalciumSilicateStone
                sql = "DELETE FROM CalciumSilicateStone";
                command.CommandText = sql;
                command.ExecuteNonQuery();
                //deleting data from table KickerCourseStone
                sql = "DELETE FROM KickerCourseStone";
                command.CommandText = sql;
                command.ExecuteNonQuery();
                //deleting data from table BasicStone 
                sql = "DELETE FROM BasicStone";
                command.CommandText = sql;
                // The in-memory container is not touched here; a following
                // readCalciumSilicateStone finds no joined rows to add.
                command.ExecuteNonQuery();
            }

        }
    }
}
