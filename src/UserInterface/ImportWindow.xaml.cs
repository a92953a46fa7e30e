/*
 * Imports a semicolon-separated catalogue file into the database through SQLiteDatabaseConnector,
 * one row at a time. The search button only fills the path text box, and the import button reads
 * whatever path that box holds, so a typed path works as well. Each row is sorted by whether the
 * fields at index 5 and 8 are filled, then passed to the matching stone constructor and insert
 * method. When the overwrite box is ticked, the tables and the BasicStoneContainer singleton are
 * cleared once the file is open.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using System.Windows;
using MeldaLix.ConceptClasses.Container;
using MeldaLix.database;
using MeldaLix.ConceptClasses;
using System.Windows.Controls;
using Microsoft.VisualBasic.FileIO;

namespace MeldaLix.UserInterface
{
    /// <summary>
    /// Interaktionslogik für ImportWindow.xaml
    /// </summary>
    public partial class ImportWindow : Window
    {
        /// <summary>
        /// Konstruktor der ImportWindow-Klasse
        /// </summary>
        public ImportWindow()
        {
            InitializeComponent();
        }       

        /// <summary>
        /// Diese Methode liest die CSV-Datei ein, schlüsselt sie auf und überprüft sie auf Korrektheit.
        /// Anschließend werden alle BasisSteine in die Datenbank eingespeichert.
        /// </summary>
        /// <param name="sender">Das Aufrufende Objekt</param>
        /// <param name="e"></param>
        private void buttonImportClick(object sender, RoutedEventArgs e)
        {
            BasicStone element;
            SQLiteDatabaseConnector databaseConnector = new SQLiteDatabaseConnector();
            BasicStoneContainer basicstoneContainer = BasicStoneContainer.Instance;
            TextFieldParser parser = null;

            string filePath = textBoxFilepath.Text;

            try
            {
                long currentRow = 0;
                // A missing or unreadable path throws here and ends in the outer catch, so no rows
                // are inserted or deleted.
                parser = new TextFieldParser(filePath);

                // IsChecked is a nullable bool, so comparing with true treats an undetermined state
                // like unchecked.
                if (checkBoxOverRideData.IsChecked == true)
                {
                    databaseConnector.deleteAllTableData();
                    basicstoneContainer.clearAllContainers();
                }
                // Lines starting with "#" are skipped and never reach the row classification
                // below.
                parser.CommentTokens = new string[] { "#" };
                parser.SetDelimiters(new string[] { ";" });
                // Quoted fields may hold semicolons without being split.
                parser.HasFieldsEnclosedInQuotes = true;
                while (!parser.EndOfData)
                {
                    currentRow = parser.LineNumber;

                    string[] fields = parser.ReadFields();

                    // A row with fewer than six fields throws here, outside the per-row tries,
                    // which aborts the whole import through the outer catch.
                    if(!(fields[5] == null) && fields[5] != "")
                    {
                        // If index 5 is filled and index 8 is empty, the row becomes a
                        // KickerCourseStone. If both are filled, it becomes a
                        // CalciumSilicateStone, and such a row needs at least nine fields.
                        if(!(fields[8] == null) && fields[8] != "")
                        {
                            // A failing constructor or insert only drops this row; the loop goes
                            // on with the next one.
                            try
                            {
                                element = new CalciumSilicateStone(fields);
                                databaseConnector.insertCalciumsilicateStone((CalciumSilicateStone) element);
                            }
                            catch (Exception)
                            {
                                System.Console.WriteLine("Invalide Zeile");
                            }                          
                        }
                        else
                        {
                            try
                            {
                                element = new KickerCourseStone(fields);
                                databaseConnector.insertRearSight((KickerCourseStone)element);
                            }
                            catch (Exception)
                            {
                                System.Console.WriteLine("Invalide Zeile");
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            element = new BasicStone(fields);
                            databaseConnector.insertBasicStone(element);
                        }
                        catch (Exception)
                        {
                            System.Console.WriteLine("Invalide Zeile");
                        }

                    }

                }
            }
            catch (Exception)
            {
                // Reached on file errors, malformed quoted lines or too-short rows; rows inserted
                // before the failure remain in the database.
                System.Windows.MessageBox.Show("Die ausgewälte Datei lässt sich nicht importieren!", "Fehler");
                return;
            }
            finally
            {
                parser?.Close();
            }

            databaseConnector.readCalciumSilicateStone();
            System.Windows.MessageBox.Show("Der Produktkatalog wurde erfolgreich importiert!", "Erfolgreich");
            
        }

        /// <summary>
        /// Diese Methode öffnet den Windows Dateiexplorer zum Auswählen der 
        /// CSV-Datei.
        /// </summary>
        /// <param name="sender">Das Aufrufende Objekt</param>
        /// <param name="e"></param>
        private void buttonSearchCSVFileClick(object sender, RoutedEventArgs e)
        {
            string filePath = string.Empty;

            OpenFileDialog csvFileDialog = new OpenFileDialog();

            csvFileDialog.Filter = "csv Files (*.csv)|*.csv|All Files (*.*)|*.*";
            // FilterIndex is 1-based, so the dialog opens on the csv filter.
            csvFileDialog.FilterIndex = 1;
            csvFileDialog.RestoreDirectory = true;

            DialogResult result = csvFileDialog.ShowDialog();

            // On cancel the text box keeps its previous path.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                filePath = csvFileDialog.FileName;
                textBoxFilepath.Text = filePath;
            }

        }
    }
}
