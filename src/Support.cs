using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Diagnostics;

namespace MeldaLix
{
    [Transaction(TransactionMode.ReadOnly)]
    class Support : IExternalCommand
    {
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            showSupport();
            return Result.Succeeded;
        }

        //+*****************
        //+Summary:
        //+ The method opens the support page which offers the availability to find a consultant near you.
        //+*****************
        public void showSupport()
        {
            Process.Start("https://www.consultants.example/beratersuche/");
        }


    }
}
