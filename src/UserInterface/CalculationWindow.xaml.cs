/*
 * Shows wall calculation results in a list and turns them into output: a semicolon-separated CSV
 * export, or a new Revit wall schedule placed on its own sheet. The walls list passed to the
 * constructor is the single source for both the list view and the CSV rows. Schedule creation runs
 * inside one transaction group. Within it, CreateSchedules first builds and filters the schedule
 * in its own transaction, and then AddScheduleToNewSheet creates one sheet per returned schedule
 * in a further transaction each.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaLix.ConceptClasses.Container;
using MeldaLix.userInterface;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Document = Autodesk.Revit.DB.Document;
using MessageBox = System.Windows.MessageBox;

namespace MeldaLix.UserInterface
{
    public partial class CalculationWindow : Window
    {
        /// <summary>
        /// Replaced by the constructor argument, so the list view and the CSV export always show
        /// the same elements.
        /// </summary>
        private List<CalculationListElement> walls = new List<CalculationListElement>();
        static BasicStoneContainer container = BasicStoneContainer.Instance;
        /// <summary>
        /// Built-in parameter ids that CreateSchedules never adds as columns, even when their field
        /// name is in scheduleParameters.
        /// </summary>
        private static BuiltInParameter[] s_skipParameters = new BuiltInParameter[]
        {
            BuiltInParameter.ALL_MODEL_MARK
        };

        /// <summary>
        /// Field names that become schedule columns; a field is added only when its displayed name
        /// equals one of these exactly, case and whitespace included.
        /// </summary>
        private static string[] scheduleParameters =
        {
            "Typ", "Länge", "Fläche", "Nicht verknüpfte Höhe", "KS_ID",
            "Abmessung_Länge l", "Abmessung_Breite b", "Abmessung_Höhe h",
            "Rohdichteklasse RDK", "Bauteiltyp_aktuelle Nutzung", "Produktyp",
            "Steinfestigkeitsklasse SFK", "Wärmeleitfähigkeit", "KS_Mörtelbedarf",
            "KS_Mörteltyp", "KS_Steinbedarf"
        };

        public CalculationWindow(List<CalculationListElement> walls)
        {
            InitializeComponent();
            this.walls = walls;
            // The constructor fills the list immediately, so the window opens already populated.
            refreshListViewCalculation(walls);

        }

        public void refreshListViewCalculation(List<CalculationListElement> walls)
        {
            // Clearing first lets a repeated call replace the rows instead of appending
            // duplicates.
            this.listViewCalculation.Items.Clear();
            foreach (CalculationListElement item in walls)
            {
                this.listViewCalculation.Items.Add(item);
            }
        }

        private void buttonExportToCSVOnClick(object sender, RoutedEventArgs e)
        {
            String location = "";
            var savepath = new System.Windows.Forms.SaveFileDialog();
            savepath.Filter = "CSV-Dateien|*.csv";
            savepath.Title = "CSV-Datei speichern";
            // The dialog result is not checked; a cancelled dialog leaves FileName empty, which
            // the check below treats as an invalid path.
            savepath.ShowDialog();
            location = savepath.FileName;

            if (location != "")
            {
                // Opens the file with UTF-8 encoding and replaces an existing file's content.
                using (StreamWriter writetext = new StreamWriter(@location, false, System.Text.Encoding.UTF8))
                {
                    writetext.WriteLine("ElementID; Produkttyp; Steinmenge; Mörtelmenge; Länge; Breite; Höhe");
                    foreach (CalculationListElement wall in walls)
                    {
                        // One semicolon-plus-space separated row per wall in list order; the
                        // product type is trimmed, while the numbers use ToString() with the
                        // current culture.
                        writetext.WriteLine(wall.elementId.ToString() + "; " + wall.productType.Trim() + "; " + wall.stoneAmount.ToString() + "; " + wall.plasterAmount.ToString() + "; " + wall.length.ToString() + "; " + wall.width.ToString() + "; " + wall.height.ToString());
                    }

                }
                TaskDialog.Show("Erfolg", "Export erfolgreich. Datei gespeichtert unter: " + location);

            }
            else
            {
                System.Windows.MessageBox.Show("Bitte geben sie einen korrekten Pfad an", "Fehler");
            }

        }

        /// <summary>
        /// Writes the rows of the CSV export into a new Excel workbook (XLS), one cell a value.
        /// </summary>
        private void buttonExportToXLSOnClick(object sender, RoutedEventArgs e)
        {
            var savepath = new System.Windows.Forms.SaveFileDialog();
            savepath.Filter = "XLS-Dateien|*.xls";
            savepath.Title = "XLS-Datei speichern";
            savepath.ShowDialog();
            String location = savepath.FileName;

            if (location != "")
            {
                HSSFWorkbook workbook = new HSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("Berechnung");
                IRow row = sheet.CreateRow(0);
                string[] header = { "ElementID", "Produkttyp", "Steinmenge", "Mörtelmenge", "Länge", "Breite", "Höhe" };
                for (int i = 0; i < header.Length; i++)
                {
                    row.CreateCell(i).SetCellValue(header[i]);
                }
                foreach (CalculationListElement wall in walls)
                {
                    row = sheet.CreateRow(sheet.LastRowNum + 1);
                    row.CreateCell(0).SetCellValue(wall.elementId.ToString());
                    row.CreateCell(1).SetCellValue(wall.productType.Trim());
                    row.CreateCell(2).SetCellValue(wall.stoneAmount);
                    row.CreateCell(3).SetCellValue(wall.plasterAmount);
                    row.CreateCell(4).SetCellValue(wall.length);
                    row.CreateCell(5).SetCellValue(wall.width);
                    row.CreateCell(6).SetCellValue(wall.height);
                }
                using (FileStream stream = new FileStream(location, FileMode.Create))
                {
                    workbook.Write(stream);
                }
                TaskDialog.Show("Erfolg", "Export erfolgreich. Datei gespeichtert unter: " + location);
            }
            else
            {
                System.Windows.MessageBox.Show("Bitte geben sie einen korrekten Pfad an", "Fehler");
            }
        }

        /// <summary>
        /// Reads the UIDocument from the static CalculateMaterialCommand.uidoc, so that field must
        /// be set before this button is clicked.
        /// </summary>
        public void CreateAndAddSchedules(object sender, RoutedEventArgs e)
        {

            // Get the current Revit UIDocument
            UIDocument uidoc = CalculateMaterialCommand.uidoc;

            // Create a transaction group for the schedules and add them to new sheets
            var transactionGroup = new TransactionGroup(uidoc.Document, "Create schedules and sheets");
            transactionGroup.Start();

            // Create schedules for walls
            var schedules = CreateSchedules(uidoc);

            // Add schedules to different sheets
            // Loops the list of them and executes the function to add them to a new sheet
            foreach (var sch in schedules)
            {
                AddScheduleToNewSheet(uidoc.Document, sch);
            }
            // Assimilate merges the inner transactions into a single undo step, so one undo
            // removes the schedule and all of its sheets together.
            transactionGroup.Assimilate();
        }

        /// <summary>
        /// Creates one sheet and places the schedule near the top-left corner of the sheet's title
        /// block, or at the origin if the document has no title block type.
        /// </summary>
        private void AddScheduleToNewSheet(Document document, ViewSchedule schedule)
        {
            // Prepares a transaction
            var collector = new FilteredElementCollector(document);
            collector.OfCategory(BuiltInCategory.OST_TitleBlocks);
            collector.WhereElementIsElementType();
            var transaction = new Transaction(document, "Create and populate sheet");
            transaction.Start();

            // Gets the first title block ID that was found
            var titleBlockId = collector.FirstElementId();
            // Crates a sheet
            var sheet = ViewSheet.Create(document, titleBlockId);
            sheet.Name = "Sheet for " + schedule.Name;

            // Regenerating makes the new title block instance and its bounding box available to
            // the collector query below.
            document.Regenerate();

            var insertUnit = new XYZ();
            // Positions the insert unit sheet if a title block is found
            if (titleBlockId != ElementId.InvalidElementId)
            {
                collector = new FilteredElementCollector(document);
                collector.OfCategory(BuiltInCategory.OST_TitleBlocks);
                collector.OwnedByView(sheet.Id);
                var titleBlock = collector.FirstElement();
                var titleBlockBB = titleBlock.get_BoundingBox(sheet);

                // Min.X with Max.Y is the title block's top-left corner in sheet coordinates,
                // which are in feet.
                insertUnit = new XYZ(titleBlockBB.Min.X, titleBlockBB.Max.Y, titleBlockBB.Min.Z);

                // To rounded corners of the title block, it is a necessary correction
                insertUnit += new XYZ(1.0 / 6.0, -1.0 / 6.0, 0);
            }

            // Adds the schedule to the sheet
            ScheduleSheetInstance.Create(document, sheet.Id, schedule.Id, insertUnit);
            transaction.Commit();
        }

        /// <summary>
        /// Builds one wall schedule in its own transaction, adding only instance fields that pass
        /// both the skip list and the name list, and returns it in a list for sheet placement.
        /// </summary>
        private ICollection<ViewSchedule> CreateSchedules(UIDocument uiDocument)
        {
            Document document = uiDocument.Document;
            var transaction = new Transaction(document, "Create Schedules");
            transaction.Start();

            var schedules = new List<ViewSchedule>();

            // Create schedule
            var wallSchedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_Walls), ElementId.InvalidElementId);
            DateTime date = DateTime.Now;
            // A timestamp down to the second keeps the name distinct from schedules made in
            // earlier runs.
            string specificTime = string.Format("{0:yyyy-MM-ddTHH-mm-ss}", date);
            wallSchedule.Name = "Wall Schedule " + specificTime;

            // Add schedule fields
            schedules.Add(wallSchedule);
            foreach (var schedulableField in wallSchedule.Definition.GetSchedulableFields())
            {
                if (schedulableField.FieldType == ScheduleFieldType.Instance)
                {

                    var paramId = schedulableField.ParameterId;
                    if (ShouldSkip(paramId))
                        continue;

                    //Spalten filtern

                    if (isOBROTRAScheduleParameter(schedulableField.GetName(document)))
                    {


                        var field = wallSchedule.Definition.AddField(schedulableField);

                        // Parameter-ID explizit prüfen
                        if (Enum.IsDefined(typeof(BuiltInParameter), paramId.IntegerValue))
                        {
                            var bip = (BuiltInParameter)paramId.IntegerValue;
                            var storageType = document.get_TypeOfStorage(bip);

                            if (storageType == StorageType.String || storageType == StorageType.ElementId)
                            {
                                // Spaltenbreite erhöhen
                                field.GridColumnWidth = 3 * field.GridColumnWidth;
                                field.HorizontalAlignment = ScheduleHorizontalAlignment.Left;
                            }
                            else
                            {
                                field.HorizontalAlignment = ScheduleHorizontalAlignment.Center;
                            }
                        }



                        if (field.ParameterId == new ElementId(BuiltInParameter.HOST_VOLUME_COMPUTED))
                        {
                            // Filterwert in ft³ umrechnen (1 m³ = 35.3147 ft³)
                            double valueInFtCubed = 0.8 * (Math.Pow(3.2808399, 3));

                            ScheduleFilter filter = new ScheduleFilter(
                                field.FieldId,
                                ScheduleFilterType.LessThan,
                                valueInFtCubed
                            );
                            wallSchedule.Definition.AddFilter(filter);
                        }

                        // Sorts and groups rows by the type field, with a header row shown for each
                        // group.
                        if (field.ParameterId == new ElementId(BuiltInParameter.ELEM_TYPE_PARAM))
                        {
                            // Grouping wall schedule
                            var sortGroupKeyRef = new ScheduleSortGroupField(field.FieldId);
                            sortGroupKeyRef.ShowHeader = true;
                            wallSchedule.Definition.AddSortGroupField(sortGroupKeyRef);
                        }
                    }

                }
            }
            transaction.Commit();

            // Switching the active view opens the new schedule for the user.
            uiDocument.ActiveView = wallSchedule;
            return schedules;
        }
        private bool ShouldSkip(ElementId parameterId)
        {
            foreach (var bip in s_skipParameters)
                if (new ElementId(bip) == parameterId) return true;
            return false;
        }

        private bool isOBROTRAScheduleParameter(string fieldName)
        {
            foreach (var scheduleParameter in scheduleParameters)
            {
                if (scheduleParameter.Equals(fieldName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
