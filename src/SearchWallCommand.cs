/*
 * Runs the search command: it stores the current Revit application, UI document and document in
 * static properties, then collects every placed wall in the active document. If the shared stone
 * container holds entries, shared parameters are created and a search window is shown over those
 * walls, reopening each time it closes with true. Otherwise the user is asked to import the
 * catalog, an import window reopens in the same way, and shared parameters are created afterwards
 * without showing a search window.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using MeldaLix.UserInterface;

namespace MeldaLix
{
    /// <summary>
    /// Revit opens no transaction for a manual-mode command, so any model change made by the
    /// windows must open its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    class SearchWallCommand : IExternalCommand
    {
        /// <summary>
        /// Holds the container singleton, fetched once when the class is first used and shared by
        /// every run of this command.
        /// </summary>
        private static ConceptClasses.Container.BasicStoneContainer container = ConceptClasses.Container.BasicStoneContainer.Instance;

        private static Autodesk.Revit.UI.UIApplication uiapp { get; set; }
        public static Autodesk.Revit.UI.UIDocument uidoc { get; set; }
        public static Document doc { get; set; }
        public static Document docs { get; set; }
        public static Autodesk.Revit.ApplicationServices.Application app { get; set; }


        /// <summary>
        /// The static properties are overwritten on each run, so they always hold the values from
        /// the most recent invocation.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
           
            uiapp = commandData.Application;
            uidoc = uiapp.ActiveUIDocument;
            app = uiapp.Application;
            doc = uidoc.Document;

            //Filter collector after wall elements
            ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Walls);
            FilteredElementCollector collector = new FilteredElementCollector(doc);

            // WhereElementIsNotElementType drops wall types, leaving only wall instances placed in
            // the model.
            var selectedElements = collector.WherePasses(categoryFilter).WhereElementIsNotElementType().ToElements() as List<Element>;

            

            if (container.getCalciumSilicateStonesContainer().Count > 0)
            {
                MainWindow mainwindow = new MainWindow();
                mainwindow.createSharedParameters(doc, app);

                SearchWindow existingWindow = new SearchWindow(selectedElements);

                // ShowDialog returns a nullable bool. Closing with true opens a fresh window over
                // the same wall list, while false or null ends the loop.
                while (existingWindow.ShowDialog() == true)
                {
                    existingWindow = new SearchWindow(selectedElements);
                }
                
            }
            else
            {
                System.Windows.MessageBox.Show("Bitte importieren sie zunächst den aktuellen Produktkatalog.", "Fehler");

                ImportWindow import = new ImportWindow();

                while (import.ShowDialog() == true)
                {
                    import = new ImportWindow();


                }
                MainWindow mainwindow = new MainWindow();
                mainwindow.createSharedParameters(doc, app);

            }

            return Result.Succeeded;
        }
    }
}
