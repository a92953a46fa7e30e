/*
 * Lets the user browse the walls of the open Revit document, narrow them with four combo-box
 * filters and open MainWindow for the chosen walls. The constructor reads every wall once into
 * listElementcontainer via getLookUpParameter, fills the filter drop-downs from those rows and
 * fills the list view. Each row takes its figures from the calcium-silicate stone catalogue in
 * BasicStoneContainer when the wall's KS_ID matches a catalogue id, and from the wall's own shared
 * parameters otherwise. onFilterChanged filters the full listElementcontainer, not the rows on
 * screen, and rebuilds the list view from the matching elements. After MainWindow is left, the
 * walls are read again from SearchWallCommand.doc.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaLix.ConceptClasses;
using MeldaLix.ConceptClasses.Container;
using MeldaLix.userInterface;
using Element = Autodesk.Revit.DB.Element;


namespace MeldaLix.UserInterface
{
    /// <summary>
    /// This is the window in which the user searches and filters the walls of the Revit project.
    /// </summary>
    public partial class SearchWindow
    {
        /// <summary>
        /// Every readable wall of the document as a row, filled by populateContainer; it supplies
        /// the drop-down values and is the starting set of each filter pass, and it is replaced,
        /// not appended to, when the walls are read again.
        /// </summary>
        private List<SearchWindowListElement> listElementcontainer = new List<SearchWindowListElement>();
        private List<SearchWindowListElement> filteredList = new List<SearchWindowListElement>();
        private List<SearchWindowListElement> tempList = new List<SearchWindowListElement>();

        /// <summary>
        /// Fixed list of uses; its order defines the combo values 0 to 10, which the switch in
        /// comboBoxComponentTypeSelectionChanged maps back to these same texts, so both must keep
        /// the same order.
        /// </summary>
        private readonly List<string> componentTypes = new List<string>()
        {
            "Attika", "Außenwand", "freistehende Wand", "Haustrennwand", "Innenwand", "Kelleraußenwand",
            "nichttragende Trennwand", "Stützwand", "Treppenhauswand", "Unterfangung", "Wohnungstrennwand"
        };

        /// <summary>
        /// Distinct values collected from listElementcontainer in populateDropDowns to fill the
        /// matching combo boxes.
        /// </summary>
        private List<int> wallThicknesses = new List<int>();
        private List<string> revitNames = new List<string>();
        private List<string> productTypes = new List<string>();

        /// <summary>
        /// This is the basic constructor of the class, which is called under the hood.
        /// </summary>
        /// <param name="walls"> A list of walls which are currently in the Revit project</param>
        public SearchWindow(List<Element> walls)
        {
            InitializeComponent();
            // populateContainer must run before populateDropDowns, because the drop-downs are
            // built from listElementcontainer; the list view is then filled from the same walls on
            // its own.
            populateContainer(walls);
            // ButtonSelectElementOnClick rebuilds the container without calling populateDropDowns,
            // so new thickness, name or product values reach the combos only when this method runs
            // again.
            populateDropDowns();
            refreshListViewWallsInRevitProject(walls);
        }

        /// <summary>
        /// This method fills the filter drop-downs with the values found in the list container.
        /// </summary>
        public void populateDropDowns()
        {
            //Clear all containers for their new elements.
            wallThicknesses = new List<int>();
            revitNames = new List<string>();
            productTypes = new List<string>();

            // The component types never change, so this combo is filled only on the first call;
            // the entry "alle" with -1 means no filter.
            if (comboBoxComponentType.Items.Count == 0)
            {
                int i = 0;
                // Values start at 0 for the first entry of componentTypes, so "Attika" gets 0 and
                // "Wohnungstrennwand" gets 10.
                comboBoxComponentType.Items.Add(new ComboItemInt("alle", -1));
                foreach (string type in componentTypes)
                {
                    comboBoxComponentType.Items.Add(new ComboItemInt(type, i));
                    i++;
                }

                // These paths name the key and value properties of the item classes; renaming
                // those properties would break what the combo shows and returns.
                comboBoxComponentType.DisplayMemberPath = "key";
                comboBoxComponentType.SelectedValuePath = "value";
            }


            foreach (SearchWindowListElement element in listElementcontainer)
            {
                // Contains keeps each thickness once; for example rows of 175, 240 and 175 mm give
                // the entries alle, 175 and 240 after sorting.
                if (!wallThicknesses.Contains(element.wallthickness))
                {
                    wallThicknesses.Add(element.wallthickness);
                }
            }

            // The other three combos are cleared and rebuilt on every call, so their current
            // selection is lost whenever this runs.
            comboBoxWallThickness.Items.Clear();
            comboBoxWallThickness.Items.Add(new ComboItemInt("alle", -1));

            wallThicknesses.Sort();
            foreach (int wallthickness in wallThicknesses)
            {
                // Display text and value are the same number, for example key "240" with value
                // 240.
                comboBoxWallThickness.Items.Add(new ComboItemInt(wallthickness.ToString(), wallthickness));
            }

            comboBoxWallThickness.DisplayMemberPath = "key";
            comboBoxWallThickness.SelectedValuePath = "value";


            foreach (SearchWindowListElement element in listElementcontainer)
            {
                if (!revitNames.Contains(element.revitName))
                {
                    revitNames.Add(element.revitName);
                }
            }

            comboBoxRevitName.Items.Clear();
            // The "alle" entry carries the string "-1" as its value, which onFilterChanged tests
            // for to skip the name filter.
            comboBoxRevitName.Items.Add(new ComboItemString("alle", "-1"));
            // Sorted with the default string comparer, which compares by the current culture.
            revitNames.Sort();
            foreach (string revitName in revitNames)
            {
                comboBoxRevitName.Items.Add(new ComboItemString(revitName, revitName));
            }

            comboBoxRevitName.DisplayMemberPath = "key";
            comboBoxRevitName.SelectedValuePath = "value";


            foreach (SearchWindowListElement element in listElementcontainer)
            {
                // Rows with an empty product type get no entry, so such walls stay visible only
                // while the product filter is on "alle".
                if (!element.productType.Equals(""))
                {
                    if (!productTypes.Contains(element.productType))
                    {
                        productTypes.Add(element.productType);
                    }
                }
            }

            productTypes.Sort();
            comboBoxProductType.Items.Clear();
            comboBoxProductType.Items.Add(new ComboItemString("alle", "-1"));
            foreach (string productType in productTypes)
            {
                comboBoxProductType.Items.Add(new ComboItemString(productType, productType));
            }

            comboBoxProductType.DisplayMemberPath = "key";
            comboBoxProductType.SelectedValuePath = "value";
        }

        /// <summary>
        /// Shared catalogue of calcium-silicate stones; populateContainer and
        /// refreshListViewWallsInRevitProject search it for a wall's KS_ID by id.
        /// </summary>
        private static BasicStoneContainer container =
            BasicStoneContainer.Instance;

        /// <summary>
        /// This method converts all walls into a list for the listContainer and reads all lookup parameters
        /// </summary>
        /// <param name="walls"> A list which contains all walls</param>
        private void populateContainer(List<Element> walls)
        {
            // A fresh list on each call, so reading the walls again drops rows of walls that are
            // no longer passed in.
            listElementcontainer = new List<SearchWindowListElement>();
            foreach (Element element in walls)
            {
                // Revit keeps lengths in feet; multiplying by 304.8 gives millimetres, and
                // Convert.ToInt32 rounds to the nearest int (halves to the even neighbour), e.g. a
                // width of 0.574147 ft gives about 175.0 and so 175 mm.
                int wallthickness = System.Convert.ToInt32(((Wall)element).Width * 304.8);


                // A null result means reading the shared parameters failed and the message box has
                // already been shown.
                string[] infos = getLookUpParameter(element);
                if (infos != null)
                {
                    // The catalogue is searched only when the wall has a KS_ID parameter and
                    // infos[0] is non-empty, i.e. its AsValueString was neither null nor "0".
                    if (element.LookupParameter("KS_ID") != null && !infos[0].Equals(""))
                    {
                        // The search uses the AsString text, while infos[0] holds the
                        // AsValueString form; the text is converted to an int inside the
                        // predicate, once for each stone compared.
                        String ksId = element.LookupParameter("KS_ID").AsString();
                        CalciumSilicateStone stone =
                            container.getCalciumSilicateStonesContainer().Find(x =>
                                x.id == System.Convert.ToInt32(ksId));
                        // With a catalogue match, id, product type, dimensions and material
                        // classes come from the catalogue stone; only the Revit id, name,
                        // thickness and current use come from the wall.
                        if (stone != null)
                        {
                            SearchWindowListElement searchWindowListElement = new SearchWindowListElement(
                                stone.id.ToString(),
                                element.Id,
                                element.Name,
                                wallthickness,
                                stone.productType,
                                stone.length.ToString(),
                                stone.thickness.ToString(),
                                stone.height.ToString(),
                                stone.strengthClass.ToString(),
                                stone.bulkDensityClass.ToString(),
                                stone.thermalConductivity.ToString(),
                                infos[5]);
                            listElementcontainer.Add(searchWindowListElement);
                        }
                        else
                        {
                            // No catalogue match: the wall's own parameter values are used,
                            // reordered from the getLookUpParameter layout into the constructor's
                            // order (product type from infos[6], strength class from infos[7],
                            // thermal conductivity from infos[8]).
                            SearchWindowListElement searchWindowListElement = new SearchWindowListElement(
                                infos[0],
                                element.Id,
                                element.Name,
                                wallthickness,
                                infos[6],
                                infos[1],
                                infos[2],
                                infos[3],
                                infos[7],
                                infos[4],
                                infos[8],
                                infos[5]);
                            listElementcontainer.Add(searchWindowListElement);
                        }

                    }
                    else
                    {
                        // Without a usable KS_ID the row is built the same way from the wall's
                        // parameters.
                        SearchWindowListElement searchWindowListElement = new SearchWindowListElement(
                            infos[0],
                            element.Id,
                            element.Name,
                            wallthickness,
                            infos[6],
                            infos[1],
                            infos[2],
                            infos[3],
                            infos[7],
                            infos[4],
                            infos[8],
                            infos[5]);
                        listElementcontainer.Add(searchWindowListElement);
                    }
                }
                else
                {
                    // Stops at the first wall whose parameters cannot be read; rows for earlier
                    // walls stay and later walls are not added.
                    return;
                }
            }
        }

        /// <summary>
        /// This method clears the list view with wall elements for the Revit project and adds all wall inside the parameter to the list view.
        /// </summary>
        /// <param name="walls"> A list which contains all walls which are to be inside the list</param>
        public void refreshListViewWallsInRevitProject(List<Element> walls)
        {
            // The list view items are rebuilt from the given walls, not from listElementcontainer,
            // so every refresh reads the parameters from the document again.
            listViewWallsInRevitProject.Items.Clear();
            foreach (Element element in walls)
            {
                int wallthickness = System.Convert.ToInt32(((Wall)element).Width * 304.8);


                string[] infos = getLookUpParameter(element);
                if (infos != null)
                {
                    // Here the test is on the raw AsString text of KS_ID, whereas
                    // populateContainer tests infos[0], which is empty when AsValueString is null
                    // or "0".
                    if (element.LookupParameter("KS_ID") != null && element.LookupParameter("KS_ID").AsString() != "")
                    {
                        String ksId = element.LookupParameter("KS_ID").AsString();
                        // A KS_ID with no matching catalogue id makes Find return null, and the
                        // row falls back to the parameter values.
                        CalciumSilicateStone stone =
                            container.getCalciumSilicateStonesContainer().Find(x =>
                                x.id == System.Convert.ToInt32(ksId));
                        if (stone != null)
                        {
                            SearchWindowListElement searchWindowListElement = new SearchWindowListElement(
                                stone.id.ToString(),
                                element.Id,
                                element.Name,
                                wallthickness,
                                stone.productType,
                                stone.length.ToString(),
                                stone.thickness.ToString(),
                                stone.height.ToString(),
                                stone.strengthClass.ToString(),
                                stone.bulkDensityClass.ToString(),
                                stone.thermalConductivity.ToString(),
                                infos[5]);
                            // The list view holds these row objects, which
                            // ButtonSelectElementOnClick later maps back to elements through
                            // elementId.
                            listViewWallsInRevitProject.Items.Add(searchWindowListElement);
                        }
                        else
                        {
                            SearchWindowListElement searchWindowListElement = new SearchWindowListElement(
                                infos[0],
                                element.Id,
                                element.Name,
                                wallthickness,
                                infos[6],
                                infos[1],
                                infos[2],
                                infos[3],
                                infos[7],
                                infos[4],
                                infos[8],
                                infos[5]);
                            listViewWallsInRevitProject.Items.Add(searchWindowListElement);
                        }

                    }
                    else
                    {
                        SearchWindowListElement searchWindowListElement = new SearchWindowListElement(
                            infos[0],
                            element.Id,
                            element.Name,
                            wallthickness,
                            infos[6],
                            infos[1],
                            infos[2],
                            infos[3],
                            infos[7],
                            infos[4],
                            infos[8],
                            infos[5]);
                        listViewWallsInRevitProject.Items.Add(searchWindowListElement);
                    }
                }
                else
                {
                    // As in populateContainer, the first unreadable wall ends the refresh, leaving
                    // only the rows added so far.
                    return;
                }
            }
        }

        /// <summary>
        /// This method reads the lookup parameters of an element and returns them.
        /// </summary>
        /// <param name="element"> An element from which the lookup parameter should be retrieved.</param>
        /// <returns> The values in a string[] in this order: id, length, thickness, height, bulk density class, current use, product type, strength class, thermal conductivity </returns>
        private string[] getLookUpParameter(Element element)
        {
            // Nine slots in the order given in the summary; each slot ends up non-null, with empty
            // text standing for a missing or zero value.
            string[] values = new string[9];
            try
            {
                // LookupParameter returns null when the element lacks the parameter, so the call
                // on it throws and lands in the catch below; that is how a missing shared
                // parameter shows up here.
                if (element.LookupParameter("KS_ID").AsValueString() != null &&
                    element.LookupParameter("KS_ID").AsValueString() != "0")
                {
                    values[0] = element.LookupParameter("KS_ID").AsValueString();
                }
                else
                {
                    values[0] = "";
                }

                // AsValueString gives the value as Revit formats it for display rather than the
                // internal number, and the text "0" is treated as not set.
                if (element.LookupParameter("Abmessung_Länge l").AsValueString() != null &&
                    element.LookupParameter("Abmessung_Länge l").AsValueString() != "0")
                {
                    values[1] = element.LookupParameter("Abmessung_Länge l").AsValueString();
                }
                else
                {
                    values[1] = "";
                }

                if (element.LookupParameter("Abmessung_Breite b").AsValueString() != null &&
                    element.LookupParameter("Abmessung_Breite b").AsValueString() != "0")
                {
                    values[2] = element.LookupParameter("Abmessung_Breite b").AsValueString();
                }
                else
                {
                    values[2] = "";
                }

                if (element.LookupParameter("Abmessung_Höhe h").AsValueString() != null &&
                    element.LookupParameter("Abmessung_Höhe h").AsValueString() != "0")
                {
                    values[3] = element.LookupParameter("Abmessung_Höhe h").AsValueString();
                }
                else
                {
                    values[3] = "";
                }

                if (element.LookupParameter("Rohdichteklasse RDK").AsValueString() != null &&
                    element.LookupParameter("Rohdichteklasse RDK").AsValueString() != "0")
                {
                    values[4] = element.LookupParameter("Rohdichteklasse RDK").AsValueString();
                }
                else
                {
                    values[4] = "";
                }

                // Text parameters are tested for null through AsString and for emptiness through
                // AsValueString, and the AsString text is stored.
                if (element.LookupParameter("Bauteiltyp_aktuelle Nutzung").AsString() != null &&
                    element.LookupParameter("Bauteiltyp_aktuelle Nutzung").AsValueString() != "")
                {
                    values[5] = element.LookupParameter("Bauteiltyp_aktuelle Nutzung").AsString();
                }
                else
                {
                    values[5] = "";
                }

                if (element.LookupParameter("Produktyp").AsString() != null &&
                    element.LookupParameter("Produktyp").AsValueString() != "")
                {
                    values[6] = element.LookupParameter("Produktyp").AsString();
                }
                else
                {
                    values[6] = "";
                }

                if (element.LookupParameter("Steinfestigkeitsklasse SFK").AsValueString() != null &&
                    element.LookupParameter("Steinfestigkeitsklasse SFK").AsValueString() != "0")
                {
                    values[7] = element.LookupParameter("Steinfestigkeitsklasse SFK").AsValueString();
                }
                else
                {
                    values[7] = "";
                }

                if (element.LookupParameter("Wärmeleitfähigkeit").AsValueString() != null &&
                    element.LookupParameter("Wärmeleitfähigkeit").AsValueString() != "0")
                {
                    values[8] = element.LookupParameter("Wärmeleitfähigkeit").AsValueString();
                }
                else
                {
                    values[8] = "";
                }
            }
            catch
            {
                // Any exception while reading shows this message and returns null; both callers
                // then stop their loops, so one failing wall shows the box once per pass.
                MessageBox.Show(
                    "Beim Zugriff auf die gemeinsam genutzten Parameter des OBROTRA-Addins ist ein Fehler aufgetreten. Bitte stellen sie sicher, dass die gemeinsam genutzten Parameter im Addin-Ordner hinterlegt sind.",
                    "Zugriff fehlgeschlagen!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return null;
            }

            // Reached only when all nine parameters were read without an exception.
            return values;
        }

        /// <summary>
        /// This method retrieves the selected walls from the list view and opens the main window with them.
        /// </summary>
        /// <param name="sender"> Information which object called the method</param>
        /// <param name="e"> Provides data for routed events under the bubbling and direct routing strategies.</param>
        private void ButtonSelectElementOnClick(object sender, RoutedEventArgs e)
        {
            // SelectedItems holds SearchWindowListElement rows, each mapped back to its Revit
            // element through SearchWallCommand.doc.
            IList list = listViewWallsInRevitProject.SelectedItems;
            List<Element> selection = new List<Element>();
            // An empty selection goes to the else branch, which only shows an error message.
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    selection.Add(SearchWallCommand.doc.GetElement((item as SearchWindowListElement).elementId));
                }
                // Compares the width of the first core layer of each wall's type with that of the
                // first selected wall; a type without a compound structure counts as 0, and the
                // doubles must match exactly.
                bool sameWallThickness = true;
                // The first selected wall sets the reference width, so it is also compared with
                // itself in the loop below.
                Wall wall = selection[0] as Wall;
                CompoundStructure wallStructure = wall.WallType.GetCompoundStructure();
                int coreLayerIndex = wallStructure?.GetFirstCoreLayerIndex() ?? 0;
                // GetLayerWidth returns the width in Revit's internal feet, which is enough here
                // because the widths are only compared with each other.
                double thickness = wallStructure?.GetLayerWidth(coreLayerIndex) ?? 0;
                foreach (Element element in selection)
                {
                    wall = element as Wall;
                    wallStructure = wall.WallType.GetCompoundStructure();
                    coreLayerIndex = wallStructure?.GetFirstCoreLayerIndex() ?? 0;
                    double comparingThickness = wallStructure?.GetLayerWidth(coreLayerIndex) ?? 0;
                    if (thickness != comparingThickness)
                    {
                        sameWallThickness = false;
                    }
                }

                // While MainWindow closes with a dialog result of true, a fresh MainWindow is
                // opened for the same selection; false or null ends the loop.
                if (sameWallThickness)
                {
                    // Each reopened MainWindow gets the same Element list.
                    MainWindow window = new MainWindow(selection);
                    while (window.ShowDialog() == true)
                    {
                        window = new MainWindow(selection);
                    }
                }
                else
                {
                    // Differing core widths only warn: Yes opens MainWindow the same way, No
                    // returns without opening it.
                    MessageBoxResult result = MessageBox.Show(
                        "Mindestens zwei Wände haben nicht die gleich Breite. Möchten sie trotzdem fortfahren?",
                        "Steinbreite abweichend", MessageBoxButton.YesNo,
                        MessageBoxImage.Exclamation);
                    if (result == MessageBoxResult.Yes)
                    {
                        MainWindow window = new MainWindow(selection);
                        while (window.ShowDialog() == true)
                        {
                            window = new MainWindow(selection);
                        }
                    }
                }
            }
            else
            {
                // With nothing selected only this message is shown, but the walls are still read
                // again below.
                MessageBox.Show("Bitten wählen sie einen Kalksandstein aus der Liste aus", "Fehler");
            }

            // All walls are read again after the dialogs, so the rows show the document's current
            // values; the list view then shows all walls, dropping any filter result, while the
            // combos keep their selection.
            ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Walls);
            FilteredElementCollector wallCollector = new FilteredElementCollector(SearchWallCommand.doc);
            // WhereElementIsNotElementType leaves out wall types, so only placed walls are listed.
            List<Element> newWalls = wallCollector.WherePasses(filter).WhereElementIsNotElementType().ToElements() as List<Element>;
            populateContainer(newWalls);
            refreshListViewWallsInRevitProject(newWalls);
        }

        /// <summary>
        /// This function executes the changes in the filters done by the user.
        /// </summary>
        /// <param name="sender"> Information which object called the method</param>
        /// <param name="e">Provides data for the System.Windows.Controls.Primitives.Selector.SelectionChanged event. </param>
        public void onFilterChanged(object sender, SelectionChangedEventArgs e)
        {
            // Starts from all rows, so each change applies every active filter afresh; each helper
            // returns a new list, leaving listElementcontainer untouched.
            List<SearchWindowListElement> compareList = listElementcontainer;

            // A null selection or the "alle" value -1 skips that filter.
            ComboItemInt selectedIntValue =
                (ComboItemInt)comboBoxComponentType.SelectedItem;
            if (selectedIntValue != null && selectedIntValue.value != -1)
            {
                compareList = comboBoxComponentTypeSelectionChanged(compareList, selectedIntValue.value);
            }
            
            selectedIntValue = (ComboItemInt)comboBoxWallThickness.SelectedItem;
            if (selectedIntValue != null && selectedIntValue.value != -1)
            {
                compareList = comboBoxWallThicknessSelectionChanged(compareList, selectedIntValue.value);
            }

            // The name and product type combos hold ComboItemString items whose value "-1" stands
            // for "alle".
            ComboItemString selectedStringValue = (ComboItemString)comboBoxRevitName.SelectedItem;
            if (selectedStringValue != null && !selectedStringValue.value.Equals("-1"))
            {
                compareList = comboBoxRevitNameSelectionChanged(compareList, selectedStringValue.value);
            }

            selectedStringValue = (ComboItemString)comboBoxProductType.SelectedItem;
            if (selectedStringValue != null && !selectedStringValue.value.Equals("-1"))
            {
                compareList = comboBoxProductTypeSelectionChanged(compareList, selectedStringValue.value);
            }

            // Filtered rows are turned back into elements for refreshListViewWallsInRevitProject;
            // for example 10 rows, 4 of them 175 mm and 2 of those with the chosen product type,
            // leave 2 rows shown.
            List<Element> definiteList = new List<Element>();
            foreach (var listElement in compareList)
            {
                // GetElement looks each stored ElementId up in the document, so the values shown
                // are read afresh.
                definiteList.Add(SearchWallCommand.doc.GetElement(listElement.elementId));
            }
            refreshListViewWallsInRevitProject(definiteList);
        }

        /// <summary>
        /// Keeps rows whose currentUse contains the componentTypes text for the chosen index, as an
        /// ordinal, case-sensitive substring test, so a use text naming several types matches each
        /// of them.
        /// </summary>
        private List<SearchWindowListElement> comboBoxComponentTypeSelectionChanged(
            List<SearchWindowListElement>
                searchWindowListElements, int selectedValue)
        {
            List<SearchWindowListElement> returnList = new List<SearchWindowListElement>();
            // For example, value 4 keeps a row whose currentUse is "Innenwand" and drops one with
            // "Außenwand".
            switch (selectedValue)
            {
                case 0:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Attika"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 1:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Außenwand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 2:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("freistehende Wand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 3:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Haustrennwand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 4:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Innenwand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 5:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Kelleraußenwand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 6:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("nichttragende Trennwand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 7:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Stützwand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 8:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Treppenhauswand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 9:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Unterfangung"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                case 10:
                {
                    foreach (var listElement in searchWindowListElements)
                    {
                        if (listElement.currentUse.Contains("Wohnungstrennwand"))
                        {
                            returnList.Add(listElement);
                        }
                    }

                    break;
                }
                // Values outside 0 to 10 only write to the console and return an empty list, so
                // the list view then shows no walls.
                default:
                {
                    System.Console.WriteLine("Default case");
                    break;
                }
            }

            return returnList;
        }
        /// <summary>
        /// Exact match on the millimetre thickness computed in populateContainer, the same int the
        /// thickness combo offers.
        /// </summary>
        private List<SearchWindowListElement> comboBoxWallThicknessSelectionChanged(
            List<SearchWindowListElement>
                searchWindowListElements, int selectedThickness)
        {
            List<SearchWindowListElement> returnList = new List<SearchWindowListElement>();

            // Rows keep the order of the input list, in this and the other filter helpers.
            foreach (var listElement in searchWindowListElements)
            {
                if (selectedThickness == listElement.wallthickness)
                {
                    returnList.Add(listElement);
                }
            }

            return returnList;
        }
        /// <summary>
        /// Exact, case-sensitive match of the Revit element name against the selected combo value.
        /// </summary>
        private List<SearchWindowListElement> comboBoxRevitNameSelectionChanged(
            List<SearchWindowListElement>
                searchWindowListElements, string selectedRevitName)
        {
            List<SearchWindowListElement> returnList = new List<SearchWindowListElement>();

            foreach (var listElement in searchWindowListElements)
            {
                if (selectedRevitName.Equals(listElement.revitName))
                {
                    returnList.Add(listElement);
                }
            }

            return returnList;
        }
        /// <summary>
        /// Exact, case-sensitive match of the product type; rows with an empty product type never
        /// match, since no combo entry carries an empty value.
        /// </summary>
        private List<SearchWindowListElement> comboBoxProductTypeSelectionChanged(
            List<SearchWindowListElement>
                searchWindowListElements, string selectedProducttype)
        {
            List<SearchWindowListElement> returnList = new List<SearchWindowListElement>();

            foreach (var listElement in searchWindowListElements)
            {
                if (selectedProducttype.Equals(listElement.productType))
                {
                    returnList.Add(listElement);
                }
            }

            return returnList;
        }
    }
    
    /// <summary>
    /// One row of the wall list: elementId links it back to the document, and the stone figures are
    /// kept as text, taken either from the catalogue stone's ToString values or from the
    /// parameters' display strings.
    /// </summary>
    internal class SearchWindowListElement
    {
        public string id { get; set; }
        public ElementId elementId { get; set; }
        public string revitName { get; set; }
        /// <summary>
        /// Whole millimetres, from Width times 304.8 rounded.
        /// </summary>
        public int wallthickness { get; set; }
        public string productType { get; set; }
        public string length { get; set; }
        public string thickness { get; set; }
        public string height { get; set; }
        public string strengthClass { get; set; }
        public string bulkDensityClass { get; set; }
        public string thermalConductivity { get; set; }
        /// <summary>
        /// Text of the wall's current-use parameter, searched by the component type filter; empty
        /// when that parameter is unset.
        /// </summary>
        public string currentUse { get; set; }

        /// <summary>
        /// Copies each argument into the property of the same name without checks; its parameter
        /// order differs from the getLookUpParameter array, so callers reorder the values.
        /// </summary>
        public SearchWindowListElement(string id, ElementId elementId, string revitName, int wallthickness,
            string productType, string length, string thickness, string height,
            string strengthClass, string bulkDensityClass, string thermalConductivity, string currentUse)
        {
            this.id = id;
            this.elementId = elementId;
            this.revitName = revitName;
            this.wallthickness = wallthickness;
            this.productType = productType;
            this.length = length;
            this.thickness = thickness;
            this.height = height;
            this.strengthClass = strengthClass;
            this.bulkDensityClass = bulkDensityClass;
            this.thermalConductivity = thermalConductivity;
            this.currentUse = currentUse;
        }
    }
}
