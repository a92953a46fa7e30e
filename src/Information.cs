/*
 * Opens InformationWindow as a modal dialog and returns Succeeded once it closes. ReadOnly mode
 * means the command may not change the document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using MeldaLix.userInterface;

namespace MeldaLix
{
    [Transaction(TransactionMode.ReadOnly)]
    class Information : IExternalCommand
    {
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            new InformationWindow().ShowDialog();
            return Result.Succeeded;
        }
    }
}
