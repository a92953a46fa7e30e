/*
 * Registers the add-in with Revit and, at startup, builds a ribbon tab with three panels of push
 * buttons. Each button names a command class in this assembly and gets a large icon loaded from an
 * images folder next to the assembly file. Once the ribbon is built, a database connector is
 * created and its readCalciumSilicateStone method is called. Shutdown only reports success.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.IO;
using Autodesk.Revit.UI;


namespace MeldaLix
{
    //+*****************
    //+Summary:
    //+ Creates the own revits tab which consists of three panels "Allgemeines", "Wand bearbeiten" and "Kalkulation"
    //+ Furthermore the method starts the database functionalities
    //+*****************
    public class OBROTRARibbon : IExternalApplication
    {
        private List<string> componentTypes = new List<string>()
        {
            "Attika",
            "Außenwand",
            "freistehende Wand",
            "Innenwand",
            "Kelleraußenwand",
            "nichttragende Trennwand",
            "Stützwand",
            "Treppenhauswand",
            "Unterfangung",
            "Wohnungstrennwand"
        };

        /// <summary>
        /// Nothing is opened at startup that needs closing here, so shutdown just returns success.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        public Result OnStartup(UIControlledApplication application)
        {
            //Create new Ribbon Tab In Revit
            application.CreateRibbonTab("KS-Standardproduktdaten");

            //Create the ribbon panels and their content
            string thisAssemblyPath = Assembly.GetExecutingAssembly().Location;
            // This is the same path as thisAssemblyPath, minus the file name. Every icon path
            // below is built from it, so the images folder must sit beside the deployed DLL.
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            //Create first panel called "Allgemeines"
            RibbonPanel generalRibbonPanel = application.CreateRibbonPanel("KS-Standardproduktdaten", "Allgemeines");

            // The first argument is the button's internal name and must stay unique across the
            // add-in, which is why the numbering is not in panel order. The last argument must be
            // the full name of an IExternalCommand class in the assembly at thisAssemblyPath;
            // Revit resolves it when the button is clicked.
            PushButtonData Info = new PushButtonData("Button1", "Info", thisAssemblyPath, "MeldaLix.Information");
            // The absolute file URI is built by joining strings with a backslash, so the folder
            // path must not already end in one.
            Uri urlImage = new Uri(assemblyFolder + @"\images\KSInfo.png");
            BitmapImage bitmapInfo = new BitmapImage(urlImage);
            // AddItem returns a RibbonItem, which is cast to PushButton so the large icon can be
            // set after the button is added.
            PushButton infoButton = generalRibbonPanel.AddItem(Info) as PushButton;
            infoButton.LargeImage = bitmapInfo;

            PushButtonData Search = new PushButtonData("Button2", "Suche", thisAssemblyPath, "MeldaLix.SearchWallCommand");
            urlImage = new Uri(assemblyFolder + @"\images\Search.png");
            bitmapInfo = new BitmapImage(urlImage);
            PushButton searchButton = generalRibbonPanel.AddItem(Search) as PushButton;
            searchButton.LargeImage = bitmapInfo;

            PushButtonData Favorite = new PushButtonData("Button6", "Favoriten", thisAssemblyPath, "MeldaLix.FavoriteWallCommand");
            urlImage = new Uri(assemblyFolder + @"\images\Favorite.png");
            bitmapInfo = new BitmapImage(urlImage);
            PushButton favoriteButton = generalRibbonPanel.AddItem(Favorite) as PushButton;
            favoriteButton.LargeImage = bitmapInfo;

            PushButtonData Support = new PushButtonData("Button7", "Support", thisAssemblyPath, "MeldaLix.Support");
            urlImage = new Uri(assemblyFolder + @"\images\Support.png");
            bitmapInfo = new BitmapImage(urlImage);
            PushButton supportButton = generalRibbonPanel.AddItem(Support) as PushButton;
            supportButton.LargeImage = bitmapInfo;

            //Create second panel called "Wand bearbeiten"
            RibbonPanel chooseRibbonPanel = application.CreateRibbonPanel("KS-Standardproduktdaten", "Wand bearbeiten");

            // The "\n" breaks the button label onto two lines under the icon.
            PushButtonData Choose = new PushButtonData("Button3", "Eigenschaften \n bearbeiten", thisAssemblyPath, "MeldaLix.ChooseWallCommand");
            urlImage = new Uri(assemblyFolder + @"\images\ChangeExsistingWall.png");
            bitmapInfo = new BitmapImage(urlImage);
            // The tooltip is set on the data object before AddItem, so it is carried into the
            // created button.
            Choose.ToolTip = "Wählen sie mindestens eine Wand aus und klicken Sie zur Bestätigung Ihrer Auswahl auf Fertigstellen. Danach können sie den gewählten Objekten die gewünschten Kalksandsteineigenschaften zuweisen.";
            PushButton chooseButton = chooseRibbonPanel.AddItem(Choose) as PushButton;
            chooseButton.LargeImage = bitmapInfo;


            //Create third panel called "Kalkulation"
            RibbonPanel calculateRibbonPanel = application.CreateRibbonPanel("KS-Standardproduktdaten", "Kalkulation");

            PushButtonData CalculateMaterial = new PushButtonData("Button5", "Material", thisAssemblyPath, "MeldaLix.CalculateMaterialCommand");
            urlImage = new Uri(assemblyFolder + @"\images\MatAmount.png");
            bitmapInfo = new BitmapImage(urlImage);
            PushButton calculateMaterial = calculateRibbonPanel.AddItem(CalculateMaterial) as PushButton;
            calculateMaterial.LargeImage = bitmapInfo;

            //Database stuff
            database.SQLiteDatabaseConnector databaseConnector = new database.SQLiteDatabaseConnector();


            // Runs once per Revit session, after all panels exist; its result is not checked
            // before startup reports success.
            databaseConnector.readCalciumSilicateStone();

            return Result.Succeeded;

        }

       
    }
}
