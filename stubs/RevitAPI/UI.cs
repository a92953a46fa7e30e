// Stand-in for the Revit API's user interface, application and attribute types (RevitAPIUI.dll and RevitAPI.dll):
// Revit can't be had here. Nothing is drawn: ribbon items are only held, and as there is no user to pick
// anything, every pick ends as a cancelled one does in Revit.
using System.Collections.Generic;
using System.Windows.Media;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual = 1,
        ReadOnly = 2
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TransactionAttribute : System.Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
        }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : System.Exception
    {
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public string SharedParametersFilename { get; set; }

        /// <summary>The stand-in reads no shared parameter file: the file it hands out holds no definitions.</summary>
        public DefinitionFile OpenSharedParameterFile() => new DefinitionFile();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Element
    }

    public class Selection
    {
        public IList<Reference> PickObjects(ObjectType objectType) => throw new Exceptions.OperationCanceledException();

        public Reference PickObject(ObjectType objectType) => throw new Exceptions.OperationCanceledException();
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Succeeded = 0,
        Cancelled = 1
    }

    public enum TaskDialogResult
    {
        Close
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
        public View ActiveView { get; set; }
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application)
        {
            Application = application;
        }

        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public abstract class RibbonItemData
    {
        public string Name { get; protected set; }
        public string ToolTip { get; set; }
    }

    public class PushButtonData : RibbonItemData
    {
        /// <summary>
        /// The text, assemblyName and className are dropped here. Revit keeps them so the button
        /// can load and run that command class.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name;
        }
    }

    public abstract class RibbonItem
    {
    }

    public class PushButton : RibbonItem
    {
        public ImageSource LargeImage { get; set; }
    }

    public class RibbonPanel
    {
        public RibbonItem AddItem(RibbonItemData itemData) => new PushButton();
    }

    public class UIControlledApplication
    {
        public void CreateRibbonTab(string tabName)
        {
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName) => new RibbonPanel();
    }

    public class TaskDialog
    {
        /// <summary>
        /// Writes to the console and returns Close at once, where Revit shows a modal dialog and
        /// waits for the user.
        /// </summary>
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            System.Console.WriteLine(title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }
    }
}
