/*
 * Shows a list of calcium silicate stones that the user can filter, and writes the chosen stone's
 * values to walls selected in a Revit document. Data comes from the shared BasicStoneContainer,
 * either its full list or its favourites list, depending on which constructor opened the window
 * and so on the window title. populateDropDowns builds the filter options from that data, and
 * onFilterChanged rebuilds the list view by running the per-field filter methods one after
 * another. Either apply button first binds the add-in's shared parameters to the wall category. It
 * then changes each selected wall's core layer, wall type and material in a Revit transaction per
 * element, and writes the stone's values with setOBROTRAParameter. Marking a favourite writes the
 * flag to SQLite and reloads the container from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using MeldaLix.ConceptClasses;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Autodesk.Revit.UI.Selection;
using System.Windows.Controls.Primitives;
using Wall = Autodesk.Revit.DB.Wall;
using MeldaLix.database;
using MeldaLix.ConceptClasses.Container;
using System.Data.SQLite;
using MeldaLix.userInterface;

namespace MeldaLix.UserInterface
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        //Singletin container that holds all calcium silicate stones
        private static BasicStoneContainer container = BasicStoneContainer.Instance;
        /// <summary>
        /// Elements picked before the window opened; both apply buttons go through this list.
        /// Whenever a thickness is written, each element is cast to Wall.
        /// </summary>
        List<Element> selectedElements
        {
            get; set;
        }
        //helper list-cache for filtered results
        List<CalciumSilicateStone> filteredList = new List<CalciumSilicateStone>();
        //initially set to false, method tells if the window should close or not
        bool shouldClose = false;
        //list of sizes
        List<string> sizes = new System.Collections.Generic.List<string> { "Großformat", "Mittelformat", "Kleinformat" };
        //list of component types
        List<string> componentTypes = new System.Collections.Generic.List<string>
            { "Attika", "Außenwand", "freistehende Wand", "Haustrennwand", "Innenwand", "Kelleraußenwand", "nichttragende Trennwand", "Stützwand", "Treppenhauswand", "Unterfangung", "Wohnungstrennwand" };
        //list of walls thicknesses
        List<int> wallThicknesses = new System.Collections.Generic.List<int>();
        //list of bulkdenstity classes
        List<double> bulkDensities = new System.Collections.Generic.List<double>();
        //list of strength classes
        List<int> strengthClasses = new System.Collections.Generic.List<int>();
        //list of product types
        List<string> productTypes = new System.Collections.Generic.List<string>();
        //list of thermal conductivity values
        List<double> thermalConductivities = new System.Collections.Generic.List<double>();



        /// <summary>
        /// This constructor does not call InitializeComponent, so the XAML controls are never
        /// created; the other two constructors are the ones that build a usable window.
        /// </summary>
        public MainWindow()
        {

        }
        public MainWindow(List<Element> elements)
        {
            selectedElements = elements;

            // The controls exist only after InitializeComponent, so the drop-down and list calls
            // must come after it.
            InitializeComponent();
            // With an empty container nothing is filled in, not even the fixed size and
            // component-type options; they appear once a later populateDropDowns call (for example
            // after an import) sees data.
            if (container.getCalciumSilicateStonesContainer().Count > 0)
            {
                this.populateDropDowns(container.getCalciumSilicateStonesContainer());
                this.refreshListViewOBROTRAProducts(container.getCalciumSilicateStonesContainer());
            }
        }
        /// <summary>
        /// The favourites view is recognised later only by its title: onFilterChanged and the
        /// import handler compare Title with "Favoriten". The caller must pass exactly that string
        /// for those handlers to read the favourites list.
        /// </summary>
        public MainWindow(List<Element> elements, string title)
        {
            selectedElements = elements;

            InitializeComponent();
            Title = title;
            if (container.getFavoriteCalciumSilicateStonesContainer().Count > 0)
            {
                this.populateDropDowns(container.getFavoriteCalciumSilicateStonesContainer());
                this.refreshListViewOBROTRAProducts(container.getFavoriteCalciumSilicateStonesContainer());
            }
        }

        /*
         * Method to populate all drop down menus
         */
        public void populateDropDowns(List<CalciumSilicateStone> stones)
        {
            // The distinct-value lists are rebuilt on each call, so options from stones that are
            // no longer present disappear. Example: stones with thicknesses 240, 175, 175 give the
            // wall-thickness options "alle", 175, 240.
            this.wallThicknesses = new System.Collections.Generic.List<int>();
            this.bulkDensities = new System.Collections.Generic.List<double>();
            this.strengthClasses = new System.Collections.Generic.List<int>();
            this.productTypes = new System.Collections.Generic.List<string>();
            this.thermalConductivities = new System.Collections.Generic.List<double>();

            // Size and component-type options are fixed, so they are added only on the first call;
            // later calls leave them and their current selection as they are.
            if (this.comboBoxSize.Items.Count == 0)
            {
                //add size options
                var sizeIndex = 0;
                // "alle" carries the sentinel -1, which every filter check and the drop-down apply
                // button treat as "no restriction". The real options get 0, 1, 2 in the order of
                // the sizes list, and these are the case values that comboBoxSizeSelectionChanged
                // switches on.
                this.comboBoxSize.Items.Add(new ComboItemInt("alle", -1));
                foreach (var size in this.sizes)
                {
                    this.comboBoxSize.Items.Add(new ComboItemInt(size, sizeIndex));
                    sizeIndex++;
                }

                // The combo items are shown by their "key" member and give their "value" member as
                // SelectedValue; the handlers, though, read SelectedItem and cast it back to the
                // combo item type.
                this.comboBoxSize.DisplayMemberPath = "key";
                this.comboBoxSize.SelectedValuePath = "value";
            }

            if (this.comboBoxComponentType.Items.Count == 0)
            {
                //add component options
                var componentTypeIndex = 0;
                // Component types get indices 0 to 10 in the order of componentTypes.
                // comboBoxComponentTypeSelectionChanged and getUsage switch on the same indices,
                // so a change to this list's order must be made in both switches too.
                this.comboBoxComponentType.Items.Add(new ComboItemInt("alle", -1));
                foreach (var componentType in this.componentTypes)
                {
                    this.comboBoxComponentType.Items.Add(new ComboItemInt(componentType, componentTypeIndex));
                    componentTypeIndex++;
                }


                this.comboBoxComponentType.DisplayMemberPath = "key";
                this.comboBoxComponentType.SelectedValuePath = "value";
            }

            //iterate over all available calcium silicate stones and frill the dropdowns
            foreach (var stone in stones)
            {
                // Contains makes each value appear once, whatever its number of stones, and it
                // keeps the order in which the values were first seen until the Sort calls below.
                if (!this.wallThicknesses.Contains(stone.thickness))
                {
                    this.wallThicknesses.Add(stone.thickness);
                }

                // Bulk density classes are doubles and are compared exactly. This works because
                // options and filter values both come straight from the same stone fields.
                if (!this.bulkDensities.Contains(stone.bulkDensityClass))
                {
                    this.bulkDensities.Add(stone.bulkDensityClass);
                }

                // A strength class of -1 is left out of the options; an option with -1 would carry
                // the same value as "alle" and count as "no restriction".
                if (!this.strengthClasses.Contains(stone.strengthClass) && stone.strengthClass != -1)
                {
                    this.strengthClasses.Add(stone.strengthClass);
                }

                if (!this.productTypes.Contains(stone.productType))
                {
                    this.productTypes.Add(stone.productType);
                }

                if (!this.thermalConductivities.Contains(stone.thermalConductivity))
                {
                    this.thermalConductivities.Add(stone.thermalConductivity);
                }
            }

            //wall thickness
            this.comboBoxWallThickness.Items.Clear();
            this.comboBoxWallThickness.Items.Add(new ComboItemInt("alle", -1));
            // Sorted ascending before the options are added. For example, 240, 115, 175 are listed
            // as 115, 175, 240.
            this.wallThicknesses.Sort();
            foreach (var wallThickness in this.wallThicknesses)
            {
                this.comboBoxWallThickness.Items.Add(new ComboItemInt(wallThickness.ToString(), wallThickness));
            }
            this.comboBoxWallThickness.DisplayMemberPath = "key";
            this.comboBoxWallThickness.SelectedValuePath = "value";

            //bulk density class
            this.bulkDensities.Sort();
            this.comboBoxBulkDensity.Items.Clear();
            // Bulk density and thermal conductivity use ComboItemDouble, so onFilterChanged must
            // cast these two boxes to that type; an "as ComboItemInt" cast would give null and
            // skip the filter.
            this.comboBoxBulkDensity.Items.Add(new ComboItemDouble("alle", -1));
            foreach (var bulkDensity in this.bulkDensities)
            {
                this.comboBoxBulkDensity.Items.Add(new ComboItemDouble(bulkDensity.ToString(), bulkDensity));
            }
            this.comboBoxBulkDensity.DisplayMemberPath = "key";
            this.comboBoxBulkDensity.SelectedValuePath = "value";

            //structure strength class
            this.strengthClasses.Sort();
            this.comboBoxStrengthClass.Items.Clear();
            this.comboBoxStrengthClass.Items.Add(new ComboItemInt("alle", -1));
            foreach (var strength in this.strengthClasses)
            {
                this.comboBoxStrengthClass.Items.Add(new ComboItemInt(strength.ToString(), strength));
            }
            this.comboBoxStrengthClass.DisplayMemberPath = "key";
            this.comboBoxStrengthClass.SelectedValuePath = "value";
            //product type
            this.productTypes.Sort();
            this.comboBoxProductType.Items.Clear();
            // Product types are strings, so here the "alle" sentinel is the text "-1", and the
            // handlers check it with Equals("-1") rather than a number comparison.
            this.comboBoxProductType.Items.Add(new ComboItemString("alle", "-1"));
            foreach (var productType in this.productTypes)
            {
                this.comboBoxProductType.Items.Add(new ComboItemString(productType, productType));
            }
            this.comboBoxProductType.DisplayMemberPath = "key";
            this.comboBoxProductType.SelectedValuePath = "value";

            //thermal conductivity
            this.thermalConductivities.Sort();
            this.comboBoxThermalConductivity.Items.Clear();
            this.comboBoxThermalConductivity.Items.Add(new ComboItemDouble("alle", -1));
            foreach (var thermalConductivity in this.thermalConductivities)
            {
                this.comboBoxThermalConductivity.Items.Add(new ComboItemDouble(thermalConductivity.ToString(), thermalConductivity));
            }
            this.comboBoxThermalConductivity.DisplayMemberPath = "key";
            this.comboBoxThermalConductivity.SelectedValuePath = "value";
        }
        /*
       * Method to (re-) populate the list of calcium silicate stones
       */
        public void refreshListViewOBROTRAProducts(List<CalciumSilicateStone> stones)
        {
            // The list view gets the stone objects themselves. The filteredList field keeps the
            // reference that was passed in, which is a container list itself when no filter is
            // active.
            listViewOBROTRAProducts.Items.Clear();
            filteredList = stones;
            foreach (var product in filteredList)
            {
                listViewOBROTRAProducts.Items.Add(product);
            }
        }

        /*
         * Method to filter the list of calcium silicate stons according to the size selection
         */
        public List<CalciumSilicateStone> comboBoxSizeSelectionChanged(List<CalciumSilicateStone> calciumSilicateStones, int selectedSize)
        {
            // Sorts by stone height alone. Index 0 keeps heights above 248, 1 keeps 123 to 248
            // inclusive and 2 keeps below 123. So a height of 248 counts as medium and 249 as
            // large. Any other value, -1 included, gives an empty list; onFilterChanged never
            // passes -1.
            List<CalciumSilicateStone> filteredResult = new List<CalciumSilicateStone>();
            switch (selectedSize)
            {
                //Großformatige
                case 0:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        // Only strictly greater than 248 is large; 248 itself belongs to the
                        // medium range below.
                        if (calciumSilicateStone.height > 248)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                //Mittelformatige
                case 1:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.height >= 123 && calciumSilicateStone.height <= 248)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                //Kleinformatige
                case 2:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        // Strictly below 123 is small; 123 is the lower bound of the medium range.
                        if (calciumSilicateStone.height < 123)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                default:
                    Console.WriteLine("Default case");
                    break;
            }
            return filteredResult;
        }

        /*
        * Method to filter the list of calcium silicate stons according to the component type selection
        */
        public List<CalciumSilicateStone> comboBoxComponentTypeSelectionChanged(List<CalciumSilicateStone> calciumSilicateStones, int selectedValue)
        {
            // Each index from 0 to 10 picks one boolean usage flag of the stone, in the order of
            // the componentTypes list. A stone appears once for each matching index, and any index
            // outside 0 to 10 returns an empty list.
            List<CalciumSilicateStone> filteredResult = new List<CalciumSilicateStone>();
            switch (selectedValue)
            {
                case 0:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.attica)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 1:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.externalWall)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 2:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.freeStandingWall)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 3:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.housePartitionWall)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 4:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.interiorWall)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 5:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.outerBasementWall)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 6:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.nonLoadBearingPartition)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 7:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.retainingWall)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 8:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.stairCaseWall)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 9:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.underpinning)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                case 10:
                    foreach (CalciumSilicateStone calciumSilicateStone in calciumSilicateStones)
                    {
                        if (calciumSilicateStone.apartmentPartitionWall)
                        {
                            filteredResult.Add(calciumSilicateStone);
                        }
                    }
                    break;
                default:
                    Console.WriteLine("Default case");
                    break;
            }
            return filteredResult;
        }

        /*
         * Method to filter the list of calcium silicate stones according to the wall thickness selection
         */
        public List<CalciumSilicateStone> comboBoxWallThicknessSelectionChanged(List<CalciumSilicateStone> calciumSilicateStones, int selectedThickness)
        {
            Console.WriteLine(comboBoxWallThickness.SelectedItem);
            List<CalciumSilicateStone> filteredResult = new List<CalciumSilicateStone>();
            foreach (var stone in calciumSilicateStones)
            {
                // Exact millimetre match on the stone's thickness; the argument is the value of a
                // wall-thickness option, which populateDropDowns took from the same field.
                if (selectedThickness == stone.thickness)
                {
                    filteredResult.Add(stone);
                }
            }
            return filteredResult;
        }
        /*
         * Method to filter the list of calcium silicate stones according to the bulkDensity class
         */
        public List<CalciumSilicateStone> comboBoxBulkDensitySelectionChanged(List<CalciumSilicateStone> calciumSilicateStones, double selectedBulkdensitiy)
        {
            Console.WriteLine(comboBoxBulkDensity.SelectedValue);
            List<CalciumSilicateStone> filteredResult = new List<CalciumSilicateStone>();
            foreach (var stone in calciumSilicateStones)
            {
                // Exact double equality; this holds because the compared option value was copied
                // from a stone's bulkDensityClass and not computed.
                if (selectedBulkdensitiy == stone.bulkDensityClass)
                {
                    filteredResult.Add(stone);
                }
            }
            return filteredResult;
        }
        /*
         * Method to filter the list of calcium silicate stones according to the strength class
         */
        public List<CalciumSilicateStone> comboBoxStrengthClassSelectionChanged(List<CalciumSilicateStone> calciumSilicateStones, int selectedStrengthClass)
        {
            Console.WriteLine(comboBoxStrengthClass.SelectedValue);
            List<CalciumSilicateStone> filteredResult = new List<CalciumSilicateStone>();
            foreach (var stone in calciumSilicateStones)
            {
                // Only stones with exactly this strength class pass.
                if (selectedStrengthClass == stone.strengthClass)
                {
                    filteredResult.Add(stone);
                }
            }
            return filteredResult;
        }
        /*
         * Method to filter the list of calcium silicate stones according to the product type
         */
        public List<CalciumSilicateStone> comboBoxProductTypeSelectionChanged(List<CalciumSilicateStone> calciumSilicateStones, string selectedProducttype)
        {
            Console.WriteLine(comboBoxProductType.SelectedValue);
            List<CalciumSilicateStone> filteredResult = new List<CalciumSilicateStone>();
            foreach (var stone in calciumSilicateStones)
            {
                // Case-sensitive string equality called on the argument, so the argument must not
                // be null. The combo items built in populateDropDowns carry the product type
                // strings themselves.
                if (selectedProducttype.Equals(stone.productType))
                {
                    filteredResult.Add(stone);
                }
            }
            return filteredResult;
        }
        /*
         * Method to filter the list of calcium silicate stones according to the thermal conductivity
         */
        public List<CalciumSilicateStone> comboBoxThermalConductivitySelectionChanged(List<CalciumSilicateStone> calciumSilicateStones, double selectedThermal)
        {
            Console.WriteLine(comboBoxThermalConductivity.SelectedValue);
            List<CalciumSilicateStone> filteredResult = new List<CalciumSilicateStone>();
            foreach (var stone in calciumSilicateStones)
            {
                // Exact double equality, as for bulk density; option values come unchanged from
                // the stones' thermalConductivity fields.
                if (selectedThermal == stone.thermalConductivity)
                {
                    filteredResult.Add(stone);
                }
            }
            return filteredResult;
        }
        /*
         * Method that handles any change of a combobox
         */
        private void onFilterChanged(object sender, SelectionChangedEventArgs e)
        {

            // The filter always starts again from the full source list instead of narrowing what
            // is on show, so setting a box back to "alle" brings those stones back. The filters
            // run one after another, so a stone is shown only if it passes every active one.
            List<CalciumSilicateStone> filteredList = new List<CalciumSilicateStone>();
            //if title says "Favoriten" take favorite list else take normal container
            if (Title.Equals("Favoriten"))
            {
                // The container's own list is the start value. The filter methods return new
                // lists, so only the unfiltered case hands the container list itself to the list
                // view.
                filteredList = container.getFavoriteCalciumSilicateStonesContainer();
            }
            else
            {
                filteredList = container.getCalciumSilicateStonesContainer();
            }

            // "as" gives null when nothing is selected or the item is of another type; then this
            // filter is skipped just like "alle".
            ComboItemInt selectedIntValue = comboBoxSize.SelectedItem as ComboItemInt;
            if (selectedIntValue != null && selectedIntValue.value != -1)
            {
                filteredList = this.comboBoxSizeSelectionChanged(filteredList, selectedIntValue.value);
            }

            selectedIntValue = comboBoxComponentType.SelectedItem as ComboItemInt;
            if (selectedIntValue != null && selectedIntValue.value != -1)
            {
                filteredList = this.comboBoxComponentTypeSelectionChanged(filteredList, selectedIntValue.value);
            }

            selectedIntValue = comboBoxWallThickness.SelectedItem as ComboItemInt;
            if (selectedIntValue != null && selectedIntValue.value != -1)
            {
                filteredList = this.comboBoxWallThicknessSelectionChanged(filteredList, selectedIntValue.value);
            }

            // Example: bulk density 1.8 and thermal conductivity 0.99 both chosen; a stone must
            // match both values exactly to stay in the list.
            ComboItemDouble selectedDoubleValue = comboBoxBulkDensity.SelectedItem as ComboItemDouble;
            if (selectedDoubleValue != null && selectedDoubleValue.value != -1)
            {
                filteredList = this.comboBoxBulkDensitySelectionChanged(filteredList, selectedDoubleValue.value);
            }

            selectedIntValue = comboBoxStrengthClass.SelectedItem as ComboItemInt;
            if (selectedIntValue != null && selectedIntValue.value != -1)
            {
                filteredList = this.comboBoxStrengthClassSelectionChanged(filteredList, selectedIntValue.value);
            }

            ComboItemString selectedStringValue = comboBoxProductType.SelectedItem as ComboItemString;
            if (selectedStringValue != null && !selectedStringValue.value.Equals("-1"))
            {
                filteredList = this.comboBoxProductTypeSelectionChanged(filteredList, selectedStringValue.value);
            }

            selectedDoubleValue = comboBoxThermalConductivity.SelectedItem as ComboItemDouble;
            if (selectedDoubleValue != null && selectedDoubleValue.value != -1)
            {
                filteredList = this.comboBoxThermalConductivitySelectionChanged(filteredList, selectedDoubleValue.value);
            }
            //refresh the listview with the filtered list
            this.refreshListViewOBROTRAProducts(filteredList);
        }

        /*
         * Method to open external import window
         */
        private void MenuItemImportData_Click(object sender, RoutedEventArgs e)
        {
            // The import dialog opens again after each run that returns true, so the user can
            // import several times in a row; the loop ends when ShowDialog returns false or null.
            ImportWindow importWindow = new ImportWindow();
            while (importWindow.ShowDialog() == true)
            {
                importWindow = new ImportWindow();
            }

            // After importing, the drop-downs and the list are rebuilt from the same source that
            // the window shows, chosen by the title.
            if (Title.Equals("Favoriten"))
            {
                this.populateDropDowns(container.getFavoriteCalciumSilicateStonesContainer());
                this.refreshListViewOBROTRAProducts(container.getFavoriteCalciumSilicateStonesContainer());
            }
            else
            {
                this.populateDropDowns(container.getCalciumSilicateStonesContainer());
                this.refreshListViewOBROTRAProducts(container.getCalciumSilicateStonesContainer());
            }
            
        }
        /*
         * Method called by the button to apply the stone selected in the list to the selected walls
         */
        private void buttonSelectElementClick(object sender, RoutedEventArgs e)
        {
            // Document and application come from static fields of ChooseWallCommand, with
            // SearchWallCommand as the fallback when either is null. Shared parameters are bound
            // first, so that setOBROTRAParameter can find them on the walls.
            Autodesk.Revit.DB.Document doc = ChooseWallCommand.doc;
            Application app = ChooseWallCommand.app;
            if (doc != null && app != null)
            {
                createSharedParameters(doc, app);
            }
            else
            {
                doc = SearchWallCommand.doc;
                app = SearchWallCommand.app;
                createSharedParameters(doc, app);
            }
            //check if the selected item is valid
            if (this.listViewOBROTRAProducts.SelectedItem is CalciumSilicateStone)
            {
                // Only a stone chosen in the list is applied here; the drop-down values take no
                // part apart from the usage text that getUsage returns.
                CalciumSilicateStone selectedStone = this.listViewOBROTRAProducts.SelectedItem as CalciumSilicateStone;
                //get all elements in the project
                FilteredElementCollector allMaterialsCollector = new FilteredElementCollector(doc)
                   .OfClass(typeof(Material));
                IEnumerable<Material> materialElements = allMaterialsCollector.ToElements().Cast<Material>();
                // The material name is built from the thermal conductivity with any decimal comma
                // turned into a point. For example, 0.99 written as "0,99" under a German culture
                // becomes "OBROTRA-0.99".
                string materialNameSearchString = "OBROTRA-" + selectedStone.thermalConductivity.ToString().Replace(",", ".");
                try
                {
                    // The name must match exactly. When no such material exists, ElementAt(0)
                    // throws, and the catch at the end of this method shows the missing-materials
                    // message and closes the window.
                    Material itemToBeUpdated = materialElements.Where(materialElement => materialElement.Name == materialNameSearchString).ElementAt(0);


                    // Each element gets its own transaction. So a failure at a later element does
                    // not undo the walls already committed, and each differing wall asks its own
                    // question.
                    foreach (Element selectedElement in selectedElements)
                    {

                        //create and start a transaction to set the parameters
                        using (Transaction t = new Transaction(doc, "Set Parameter"))
                        {
                            t.Start("Set Parameter");

                            //Cast the selected element to wall type because it is the only element, that can use the shared paramters, because it's type is instance param
                            Autodesk.Revit.DB.Wall wall = selectedElement as Autodesk.Revit.DB.Wall;
                            // Changes to this structure affect the wall only through the
                            // SetCompoundStructure call on the new wall type below.
                            CompoundStructure cs = wall.WallType.GetCompoundStructure();
                            // Revit works internally in feet, and 0.00328084 is feet per
                            // millimetre. For example, 175 mm gives about 0.5741 ft, and dividing
                            // by the same factor and rounding gives 175 again for the check below.
                            double width = selectedStone.thickness * 0.00328084;
                            //get the core layer
                            int coreLayerIndex = cs.GetFirstCoreLayerIndex();
                            //old width
                            double oldWidth = cs.GetLayerWidth(coreLayerIndex);

                            // Any exception in this block, also from changing the wall type, is
                            // reported as a missing wall family.
                            try
                            {
                                //check if the walls have the same size
                                if (Math.Round(oldWidth / 0.00328084) != selectedStone.thickness)
                                {
                                    // Rounding the old width back to whole millimetres avoids
                                    // false differences from floating-point conversion. If the
                                    // user answers No, the wall stays as it is, and the empty
                                    // transaction is still committed.
                                    if (MessageBox.Show("Der ausgewählte Stein unterscheidet sich von der aktuellen Wandbreite. Soll die Wandbreite angepasst werden?", "Steinbreite abweichend", MessageBoxButton.YesNo, MessageBoxImage.Warning) is MessageBoxResult.Yes)
                                    {
                                        // Width and material are set on the structure taken from
                                        // the old type, and that structure is then applied to the
                                        // OBROTRA type the wall now uses.
                                        cs.SetLayerWidth(coreLayerIndex, width);
                                        cs.SetMaterialId(coreLayerIndex, itemToBeUpdated.Id);

                                        // changeWalltype returns null when no type named "OBROTRA
                                        // <thickness>" exists; failures that come from that are
                                        // handled by the catch below.
                                        wall.WallType = this.changeWalltype(doc, selectedStone.thickness);
                                        wall.WallType.SetCompoundStructure(cs);
                                        //till this line new wallthickness exists
                                        setOBROTRAParameter(selectedElement, selectedStone);
                                        // shouldClose is overwritten for each wall, so only the
                                        // last wall's outcome decides whether the window closes
                                        // afterwards.
                                        this.shouldClose = true;
                                    }
                                    else
                                    {
                                        this.shouldClose = false;
                                    }
                                }
                                else
                                {
                                    cs.SetLayerWidth(coreLayerIndex, width);
                                    cs.SetMaterialId(coreLayerIndex, itemToBeUpdated.Id);

                                    wall.WallType = this.changeWalltype(doc, selectedStone.thickness);
                                    wall.WallType.SetCompoundStructure(cs);

                                    this.setOBROTRAParameter(selectedElement, selectedStone);
                                    this.shouldClose = true;
                                }
                                // Commit is reached only if nothing threw; the catch leaves
                                // without it.
                                t.Commit();
                            }
                            catch
                            {
                                // Leaving the using block without Commit discards this element's
                                // changes, while the elements committed earlier keep theirs.
                                MessageBox.Show("Bitte binden sie vor der Nutzung des OBROTRA-Addins die für das OBROTRA-Addin benötigten Wandfamilien in das Projekt ein. Hinweise dazu finden sie in der mitgelieferten Bedienungsanleitung", "OBROTRA-Wandfamilie fehlt", MessageBoxButton.OK, MessageBoxImage.Warning);
                                this.Close();
                                return;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Bitte binden sie vor der Nutzung des OBROTRA-Addins die für das OBROTRA-Addin benötigten Materialen in das Projekt ein. Hinweise dazu finden sie in der mitgelieferten Bedienungsanleitung", "OBROTRA-Materialien fehlen", MessageBoxButton.OK, MessageBoxImage.Warning);
                    this.Close();
                    return;
                }

                // Stays open when the user declined the width change for the last wall, so another
                // stone can be chosen.
                if (this.shouldClose)
                {
                    this.Close();
                }
            }
            else
            {
                // Reached when no row is selected, since SelectedItem is then not a
                // CalciumSilicateStone.
                MessageBox.Show("Bitten wählen sie einen Kalksandstein aus der Liste aus", "Fehler");
            }
        }

        /*
        * Methode to change to another wall family and type
        */
        private WallType changeWalltype(Autodesk.Revit.DB.Document doc, int width)
        {
            // The type name is "OBROTRA " followed by the thickness in millimetres, for example
            // "OBROTRA 175". The name must match exactly. First throws when no wall type has that
            // name, and the empty catch turns this into a null result.
            WallType wallType = null;
            string wallWidth = "OBROTRA " + width.ToString();
            //get the fitting wall family for the wallwidth
            try
            {
                wallType = new FilteredElementCollector(doc).OfClass(typeof(WallType)).First(x => x.Name.Equals(wallWidth)) as WallType;
            }
            catch
            {

            }
            return wallType;
        }


        /*
         * Set parameters for an element according to the values of the KS-Stone
         */
        private void setOBROTRAParameter(Autodesk.Revit.DB.Element element, CalciumSilicateStone selectedStone)
        {
            // Each value goes to a shared parameter on the element, found by name. LookupParameter
            // gives null for a missing name, so the Set call then throws, and the catch shows the
            // shared-parameter message and closes the window. Because the exception does not reach
            // the caller, the caller's transaction still commits the parameters set before the
            // failure.
            try
            {

                //KS_ID
                if (selectedStone.id != 0)
                {
                    // KS_ID is a text parameter; an id of 0 is written as an empty string instead
                    // of "0".
                    element.LookupParameter("KS_ID").Set(selectedStone.id.ToString());
                }
                else
                {
                    element.LookupParameter("KS_ID").Set("");
                }
                //Abmessung_Länge l
                if (selectedStone.length != 0)
                {
                    element.LookupParameter("Abmessung_Länge l").Set(selectedStone.length);
                }
                else
                {
                    element.LookupParameter("Abmessung_Länge l").Set(0);
                }
                //Abmessung_Breite b
                if (selectedStone.thickness != 0)
                {
                    element.LookupParameter("Abmessung_Breite b").Set(selectedStone.thickness);
                }
                else
                {
                    element.LookupParameter("Abmessung_Breite b").Set(0);
                }
                //Abmessung_Höhe h
                if (selectedStone.height != 0)
                {
                    element.LookupParameter("Abmessung_Höhe h").Set(selectedStone.height);
                }
                else
                {
                    element.LookupParameter("Abmessung_Höhe h").Set(0);
                }
                //Rohdichteklasse RDK
                if (selectedStone.bulkDensityClass != 0)
                {
                    element.LookupParameter("Rohdichteklasse RDK").Set(selectedStone.bulkDensityClass);
                }
                else
                {
                    element.LookupParameter("Rohdichteklasse RDK").Set(0);
                }
                //Bauteiltyp_aktuelle Nutzung
                if (getUsage() != null)
                {
                    // The usage text comes from the component-type drop-down at the moment of the
                    // click, not from the stone's own usage flags; with "alle" selected, getUsage
                    // returns an empty string.
                    element.LookupParameter("Bauteiltyp_aktuelle Nutzung").Set(getUsage());
                }
                else
                {
                    element.LookupParameter("Bauteiltyp_aktuelle Nutzung").Set("");
                }
                //Produkttyp
                if (selectedStone.productType != null)
                {
                    // Product type is written to the parameter named "Produktyp"; a null product
                    // type becomes an empty string.
                    element.LookupParameter("Produktyp").Set(selectedStone.productType);
                }
                else
                {
                    element.LookupParameter("Produktyp").Set("");
                }
                //Steinfestigkeitsklasse SFK
                if (selectedStone.strengthClass != 0)
                {
                    element.LookupParameter("Steinfestigkeitsklasse SFK").Set(selectedStone.strengthClass);
                }
                else
                {
                    element.LookupParameter("Steinfestigkeitsklasse SFK").Set(0);
                }
                //Wärmeleitfähigkeit
                if (selectedStone.thermalConductivity != 0)
                {
                    element.LookupParameter("Wärmeleitfähigkeit").Set(selectedStone.thermalConductivity);
                }
                else
                {
                    element.LookupParameter("Wärmeleitfähigkeit").Set(0);
                }
                // Mortar demand, stone demand and mortar type are reset each time a stone is
                // applied, whatever they held before.
                element.LookupParameter("KS_Mörtelbedarf").Set(0);
                element.LookupParameter("KS_Steinbedarf").Set(0);
                element.LookupParameter("KS_Mörteltyp").Set("");

            }
            catch (Exception)
            {
                MessageBox.Show("Beim Zugriff auf die gemeinsam genutzten Parameter des OBROTRA-Addins ist ein Fehler aufgetreten. Bitte stellen sie sicher, dass die gemeinsam genutzten Parameter im Addin-Ordner hinterlegt sind.", "Zugriff fehlgeschlagen!", MessageBoxButton.OK, MessageBoxImage.Warning);
                this.Close();
            }
        }

        /*
         * Method to bind the shared parameters of the add-in's parameter file to the walls of the document
         */
        public void createSharedParameters(Autodesk.Revit.DB.Document doc, Application app)
        {
            // The shared parameter file is expected in the folder of the running add-in assembly.
            // Setting the filename changes it for the whole Revit application, not only for this
            // document.
            app.SharedParametersFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "OBROTRASharedParameters.txt");
            DefinitionFile definitionFile = app.OpenSharedParameterFile();
            CategorySet walls = new CategorySet();
            // Only the wall category is included, so the parameters are bound as instance
            // parameters of walls alone.
            walls.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls));

            // This transaction is committed before the callers open their per-element
            // transactions, so the two never overlap. The method runs on every apply click.
            using (Transaction t = new Transaction(doc, "Create Shared Parameters"))
            {
                t.Start();
                foreach (DefinitionGroup group in definitionFile.Groups)
                {
                    foreach (Definition definition in group.Definitions)
                    {
                        //Insert leaves a parameter that the document binds already as it is
                        doc.ParameterBindings.Insert(definition, new InstanceBinding(walls));
                    }
                }
                t.Commit();
            }
        }

        /*
         * Method to select several elements
         */
        public List<Element> getSelectElements(UIDocument uidoc, Autodesk.Revit.DB.Document doc)
        {
            // PickObjects lets the user pick several elements in the Revit view, and each returned
            // reference is turned into its element in the given document.
            System.Collections.Generic.IList<Reference> refList = uidoc.Selection.PickObjects(ObjectType.Element);
            List<ElementId> elementIds = refList.Select(r => r.ElementId).ToList();

            List<Element> selectedElements = new List<Element>();
            foreach (var elementId in elementIds)
            {
                selectedElements.Add(doc.GetElement(elementId));
            }
            return selectedElements;
        }
        /*
         * Method to select element
         */
        public Element selectElement(UIDocument uidoc, Autodesk.Revit.DB.Document doc)
        {
            // Picks one element, which is read through uidoc.Document rather than the doc
            // parameter.
            Reference refer = uidoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element);

            Element selectedElement = uidoc.Document.GetElement(refer);

            return selectedElement;
        }



        /*
        * Methode to determin the usage of a component based on it's chosen type
        */
        public string getUsage()
        {
            // Turns the selected component-type index into the usage text written by
            // setOBROTRAParameter.
            ComboItemInt typeselect = comboBoxComponentType.SelectedItem as ComboItemInt;
            String retValue = "";
            if (typeselect != null && typeselect.value != -1)
            {
                // Index order follows the componentTypes list; most labels add an abbreviation,
                // for example index 1 gives "Außenwand AW".
                switch (typeselect.value)
                {
                    case 0:
                        retValue = "Attika AT";
                        break;
                    case 1:
                        retValue = "Außenwand AW";
                        break;
                    case 2:
                        retValue = "freistehende Wand";
                        break;
                    case 3:
                        retValue = "Haustrennwand HTW";
                        break;
                    case 4:
                        retValue = "Innenwand IW";
                        break;
                    case 5:
                        retValue = "Kelleraußenwand KW";
                        break;
                    case 6:
                        retValue = "nichttragende Trennwand nTW";
                        break;
                    case 7:
                        retValue = "Stützwand";
                        break;
                    case 8:
                        retValue = "Treppenhauswand THW";
                        break;
                    case 9:
                        retValue = "Unterfangung";
                        break;
                    case 10:
                        retValue = "Wohnungstrennwand WTW";
                        break;
                    default:
                        Console.WriteLine("Default case");
                        break;
                }
            }
            // Returns an empty string, never null, when "alle" or nothing is selected or the index
            // is outside 0 to 10.
            return retValue;
        }

        /*
         * Method to mark a single calcium silicate stone as favorite
        */
        public void checkBoxCheckedIsFavorite(object sender, RoutedEventArgs e)
        {
            // Each list row's checkbox has its stone as DataContext, so the flag is changed for
            // that row's stone.
            System.Windows.Controls.CheckBox checkBox = sender as System.Windows.Controls.CheckBox;
            CalciumSilicateStone dataContext = checkBox.DataContext as CalciumSilicateStone;
            //update favorit flag in db and container if checked
            if (checkBox.IsChecked.Value)
            {
                // The new flag goes to the database, then all containers are emptied and filled
                // again from the database, so the favourites list matches the stored flags. The
                // unchecked branch does the same with false.
                new SQLiteDatabaseConnector().changeIsFavoriteFlag(checkBox.IsChecked.Value, dataContext);
                container.clearAllContainers();
                new SQLiteDatabaseConnector().readCalciumSilicateStone();

            }
            //update favorit flag in db and container if unchecked
            else if (!checkBox.IsChecked.Value)
            {
                new SQLiteDatabaseConnector().changeIsFavoriteFlag(checkBox.IsChecked.Value, dataContext);
                container.clearAllContainers();
                new SQLiteDatabaseConnector().readCalciumSilicateStone();
            }
        }
        /*
         * Button method to set all parameters
         */
        private void buttonSelectDropDownClick(object sender, RoutedEventArgs e)
        {
            // Same document and shared-parameter setup as for the list button.
            Autodesk.Revit.DB.Document doc = ChooseWallCommand.doc;
            Application app = ChooseWallCommand.app;
            if (doc != null && app != null)
            {
                createSharedParameters(doc, app);
            }
            else
            {
                doc = SearchWallCommand.doc;
                app = SearchWallCommand.app;
                createSharedParameters(doc, app);
            }
            // The stones in the list are not applied here; a non-empty list only shows that the
            // current filter choice matches at least one product. Otherwise the "no matching
            // product" message appears.
            if (this.listViewOBROTRAProducts.Items.Count != 0)
            {
                bool shouldContinue = false;
                // A new stone is built from the drop-down values alone. Fields that no drop-down
                // sets keep the values from the parameterless constructor; the checks below treat
                // a thickness or thermal conductivity of 0 as "not chosen".
                CalciumSilicateStone selectedStone = new CalciumSilicateStone();
                ComboItemInt selectedIntValue = comboBoxComponentType.SelectedItem as ComboItemInt;
                // A component type alone is enough to continue, although it sets no stone field;
                // it reaches the walls only through getUsage.
                if (selectedIntValue != null && selectedIntValue.value != -1)
                {
                    shouldContinue = true;
                }

                selectedIntValue = comboBoxWallThickness.SelectedItem as ComboItemInt;
                if (selectedIntValue != null && selectedIntValue.value != -1)
                {
                    selectedStone.thickness = selectedIntValue.value;
                    shouldContinue = true;
                }

                ComboItemDouble selectedDoubleValue = comboBoxBulkDensity.SelectedItem as ComboItemDouble;
                if (selectedDoubleValue != null && selectedDoubleValue.value != -1)
                {
                    selectedStone.bulkDensityClass = selectedDoubleValue.value;
                    shouldContinue = true;
                }

                selectedIntValue = comboBoxStrengthClass.SelectedItem as ComboItemInt;
                if (selectedIntValue != null && selectedIntValue.value != -1)
                {
                    selectedStone.strengthClass = selectedIntValue.value;
                    shouldContinue = true;
                }

                ComboItemString selectedStringValue = comboBoxProductType.SelectedItem as ComboItemString;
                if (selectedStringValue != null && !selectedStringValue.value.Equals("-1"))
                {
                    selectedStone.productType = selectedStringValue.value;
                    shouldContinue = true;
                }

                selectedDoubleValue = comboBoxThermalConductivity.SelectedItem as ComboItemDouble;
                if (selectedDoubleValue != null && selectedDoubleValue.value != -1)
                {
                    selectedStone.thermalConductivity = selectedDoubleValue.value;
                    shouldContinue = true;
                }


                // shouldContinue is true once at least one drop-down is set to something other
                // than "alle".
                if (shouldContinue)
                {
                    //binding material type name
                    Material itemToBeUpdated = null;
                    // The material is only looked up when a thermal conductivity was chosen;
                    // without one, the core layer keeps its material.
                    if (selectedStone.thermalConductivity != 0)
                    {
                        FilteredElementCollector allMaterialsCollector = new FilteredElementCollector(doc)
                           .OfClass(typeof(Material));
                        IEnumerable<Material> materialElements = allMaterialsCollector.ToElements().Cast<Material>();
                        string materialNameSearchString = "OBROTRA-" + selectedStone.thermalConductivity.ToString().Replace(",", ".");

                        // Unlike the list button, this takes the first material whose name
                        // contains the search text, not one whose name matches it exactly.
                        itemToBeUpdated = materialElements.Where(materialElement => materialElement.Name.Contains(materialNameSearchString)).FirstOrDefault();
                        // A missing material stops the whole action before any per-element
                        // transaction has started.
                        if (itemToBeUpdated == null)
                        {
                            MessageBox.Show("Bitte binden sie vor der Nutzung des OBROTRA-Addins die für das OBROTRA-Addin benötigten Materialen in das Projekt ein. Hinweise dazu finden sie in der mitgelieferten Bedienungsanleitung", "OBROTRA-Materialien fehlen", MessageBoxButton.OK, MessageBoxImage.Warning);
                            this.Close();
                            return;
                        }
                    }

                    // As with the list button, each element is handled in its own transaction and
                    // the last element's outcome sets shouldClose.
                    foreach (Element selectedElement in selectedElements)
                    {
                        //create and start a transaction to set the parameters
                        using (Transaction t = new Transaction(doc, "Set Parameter"))
                        {
                            t.Start("Set Parameter");

                            try
                            {
                                //change width if thickness of the selected ks-stone isn't 0 becuase thicknes only needs to be changed if thickness is different
                                if (selectedStone.thickness != 0)
                                {
                                    //Cast to Wall beacuse only the wall has the total wall thickness paramter available
                                    Autodesk.Revit.DB.Wall wall = selectedElement as Autodesk.Revit.DB.Wall;
                                    //get the compound structure
                                    CompoundStructure cs = wall.WallType.GetCompoundStructure();
                                    //width converted from millimeters to feet
                                    double width = selectedStone.thickness * 0.00328084;
                                    //get the core layer
                                    int coreLayerIndex = cs.GetFirstCoreLayerIndex();
                                    //old width
                                    double oldWidth = cs.GetLayerWidth(coreLayerIndex);

                                    //check if the walls have the same size
                                    if (Math.Round(oldWidth / 0.00328084) != selectedStone.thickness)
                                    {
                                        // Same width check as for the list button: the stored core
                                        // width is rounded to whole millimetres before it is
                                        // compared with the chosen thickness.
                                        if (MessageBox.Show("Der ausgewählte Stein unterscheidet sich von der aktuellen Wandbreite. Soll die Wandbreite angepasst werden?", "Steinbreite abweichend", MessageBoxButton.YesNo, MessageBoxImage.Warning) is MessageBoxResult.Yes)
                                        {

                                            cs.SetLayerWidth(coreLayerIndex, width);
                                            // Width and material are independent here; with no
                                            // thermal conductivity chosen, only the width changes.
                                            if (itemToBeUpdated != null)
                                            {
                                                cs.SetMaterialId(coreLayerIndex, itemToBeUpdated.Id);
                                            }



                                            // The wall switches to the type "OBROTRA <thickness>",
                                            // which then gets the changed structure; any failure
                                            // in this block shows the wall-family message.
                                            wall.WallType = this.changeWalltype(doc, selectedStone.thickness);
                                            wall.WallType.SetCompoundStructure(cs);
                                            //till this line new wallthickness exists
                                            setOBROTRAParameter(selectedElement, selectedStone);
                                            this.shouldClose = true;
                                        }
                                        else
                                        {
                                            this.shouldClose = false;
                                        }
                                    }
                                    else
                                    {
                                        cs.SetLayerWidth(coreLayerIndex, width);
                                        if (itemToBeUpdated != null)
                                        {
                                            cs.SetMaterialId(coreLayerIndex, itemToBeUpdated.Id);
                                        }

                                        wall.WallType = this.changeWalltype(doc, selectedStone.thickness);
                                        wall.WallType.SetCompoundStructure(cs);

                                        setOBROTRAParameter(selectedElement, selectedStone);
                                        this.shouldClose = true;
                                    }
                                }
                                else
                                {
                                    // Without a chosen thickness, the wall type and structure stay
                                    // untouched and only the parameters are written, so this path
                                    // does not cast the element to Wall.
                                    setOBROTRAParameter(selectedElement, selectedStone);
                                    this.shouldClose = true;
                                }



                            }
                            catch (Exception)
                            {
                                // Returning from here disposes the transaction without Commit, so
                                // this element's changes are discarded.
                                MessageBox.Show("Bitte binden sie vor der Nutzung des OBROTRA-Addins die für das OBROTRA-Addin benötigten Wandfamilien in das Projekt ein. Hinweise dazu finden sie in der mitgelieferten Bedienungsanleitung", "OBROTRA-Wandfamilie fehlt", MessageBoxButton.OK, MessageBoxImage.Warning);
                                this.Close();
                                return;
                            }
                            // Also reached after the user declined the width change, so an empty
                            // transaction is committed for that element.
                            t.Commit();
                        }

                    }
                }
                else
                {
                    // Nothing apart from "alle" was chosen, so there would be nothing to write;
                    // the window stays open.
                    MessageBox.Show("Bitte wählen sie mindestens eine Eigentschaft in den folgenden Dropdowns aus: \n Bauteiltyp \n Wandicke \n Rohdichteklasse \n Steinfestigkeitsklasse \n Produkttyp \n Wärmeleitfähigkeit", "Fehler");
                    this.shouldClose = false;
                }

            }
            else
            {
                // The current filters match no product, so nothing is applied and the window stays
                // open.
                MessageBox.Show("Für die von ihnen ausgewählten Parameter gibt es kein passendes KS-Produkt", "Fehler");
                this.shouldClose = false;

            }
            // The window closes only when the last handled element was updated.
            if (this.shouldClose)
            {
                this.Close();
            }
        }
       
    }
}
