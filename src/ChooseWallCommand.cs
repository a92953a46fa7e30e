using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaLix.UserInterface;

namespace MeldaLix
{
    //+*****************
    //+Summary:
    //+ Lets the user pick walls in the project and opens the main window, in which the properties of a
    //+ calcium silicate stone of the catalogue are assigned to them
    //+*****************
    [Transaction(TransactionMode.Manual)]
    class ChooseWallCommand : IExternalCommand
    {
        public static Document doc { get; set; }
        public static Autodesk.Revit.ApplicationServices.Application app { get; set; }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            app = commandData.Application.Application;
            doc = uidoc.Document;

            MainWindow mainwindow = new MainWindow();
            mainwindow.createSharedParameters(doc, app);

            List<Element> selectedElements;
            try
            {
                selectedElements = mainwindow.getSelectElements(uidoc, doc);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }

            createWindow(selectedElements).ShowDialog();
            return Result.Succeeded;
        }

        //main window over the whole catalogue
        protected virtual MainWindow createWindow(List<Element> selectedElements)
        {
            return new MainWindow(selectedElements);
        }
    }
}
