using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using MeldaLix.UserInterface;

namespace MeldaLix
{
    //+*****************
    //+Summary:
    //+ Works as ChooseWallCommand, but the main window lists the favorite stones only
    //+*****************
    [Transaction(TransactionMode.Manual)]
    class FavoriteWallCommand : ChooseWallCommand
    {
        protected override MainWindow createWindow(List<Element> selectedElements)
        {
            return new MainWindow(selectedElements, "Favoriten");
        }
    }
}
