// Stand-in for the Revit API (Autodesk.Revit.DB): Revit can't be had here. It holds only the types and
// members that MeldaLix calls, under the real API's names and signatures, with plain in-memory behaviour:
// a Document holds its elements, a collector filters them, transactions only start and commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        OST_TitleBlocks = -2000280,
        OST_Walls = -2000011
    }

    public enum BuiltInParameter
    {
        ALL_MODEL_MARK = -1001203,
        ELEM_TYPE_PARAM = -1002050,
        HOST_AREA_COMPUTED = -1012805,
        HOST_VOLUME_COMPUTED = -1012806
    }

    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId
    }

    public enum TransactionStatus
    {
        Started,
        Committed
    }

    public class ElementId : IEquatable<ElementId>
    {
        public static ElementId InvalidElementId { get; } = new ElementId(-1);

        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public ElementId(BuiltInCategory id) : this((int)id)
        {
        }

        public ElementId(BuiltInParameter id) : this((int)id)
        {
        }

        public int IntegerValue { get; }

        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;

        public override bool Equals(object obj) => Equals(obj as ElementId);

        public override int GetHashCode() => IntegerValue;

        public override string ToString() => IntegerValue.ToString();

        public static bool operator ==(ElementId left, ElementId right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(ElementId left, ElementId right) => !(left == right);
    }

    public class Category
    {
        internal Category(BuiltInCategory category)
        {
            Id = new ElementId(category);
        }

        public ElementId Id { get; }
    }

    public class Categories
    {
        public Category get_Item(BuiltInCategory category) => new Category(category);
    }

    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public class Parameter
    {
        private object value;

        /// <summary>Stand-in only: Revit makes parameters itself.</summary>
        public Parameter(StorageType storageType)
        {
            StorageType = storageType;
        }

        public StorageType StorageType { get; }

        public bool Set(string value) => store(StorageType.String, value);

        public bool Set(int value) => store(StorageType.Integer, value);

        public bool Set(double value) => store(StorageType.Double, value);

        public string AsString() => value as string;

        public int AsInteger() => value is int integer ? integer : 0;

        public double AsDouble() => value is double number ? number : 0;

        public string AsValueString() => value?.ToString();

        private bool store(StorageType storageType, object newValue)
        {
            if (storageType != StorageType)
            {
                return false;
            }
            value = newValue;
            return true;
        }
    }

    public class Element
    {
        // Keyed by a parameter's name, or by its BuiltInParameter.
        private readonly Dictionary<object, Parameter> parameters = new Dictionary<object, Parameter>();

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public virtual string Name { get; set; }
        public Category Category { get; internal set; }
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;

        public Parameter LookupParameter(string name) => find(name);

        public Parameter get_Parameter(BuiltInParameter parameterId) => find(parameterId);

        /// <summary>
        /// Every element gets a box with both corners at the origin here, whatever the view. Revit
        /// returns the element's real extent, or null when it has none in that view.
        /// </summary>
        public BoundingBoxXYZ get_BoundingBox(View view) => new BoundingBoxXYZ();

        /// <summary>Stand-in only: gives the element a parameter, as binding one or building the element does in Revit.</summary>
        public Parameter AddParameter(object nameOrBuiltInParameter, StorageType storageType)
        {
            return parameters[nameOrBuiltInParameter] = new Parameter(storageType);
        }

        private Parameter find(object key)
        {
            parameters.TryGetValue(key, out Parameter parameter);
            return parameter;
        }
    }

    public class ElementType : Element
    {
    }

    public class Material : Element
    {
    }

    public class View : Element
    {
    }

    public class ElementSet
    {
    }

    /// <summary>A wall type with one core layer.</summary>
    public class CompoundStructure
    {
        /// <summary>
        /// One width and one material stand for all layers, and layer indexes are ignored, so
        /// GetWidth equals that single width. In Revit each layer has its own width and GetWidth is
        /// their sum.
        /// </summary>
        private double width;
        private ElementId materialId = ElementId.InvalidElementId;

        public int GetFirstCoreLayerIndex() => 0;

        public double GetLayerWidth(int layerIdx) => width;

        public void SetLayerWidth(int layerIdx, double width) => this.width = width;

        public void SetMaterialId(int layerIdx, ElementId materialId) => this.materialId = materialId;

        public double GetWidth() => width;
    }

    public class WallType : ElementType
    {
        private CompoundStructure structure = new CompoundStructure();

        public CompoundStructure GetCompoundStructure() => structure;

        public void SetCompoundStructure(CompoundStructure structure) => this.structure = structure;
    }

    public class Wall : Element
    {
        public Wall()
        {
            Category = new Category(BuiltInCategory.OST_Walls);
        }

        public WallType WallType { get; set; } = new WallType();

        public double Width => WallType.GetCompoundStructure().GetWidth();
    }

    public class Reference
    {
        public Reference(Element element)
        {
            ElementId = element.Id;
        }

        public ElementId ElementId { get; }
    }

    public class Document
    {
        private readonly List<Element> elements = new List<Element>();

        public Settings Settings { get; } = new Settings();
        public BindingMap ParameterBindings { get; } = new BindingMap();
        internal IEnumerable<Element> Elements => elements;

        /// <summary>Stand-in only: puts an element into the document under the next free id.</summary>
        public T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(elements.Count + 1);
            elements.Add(element);
            return element;
        }

        public Element GetElement(ElementId id) => elements.Find(element => element.Id == id);

        public Element GetElement(Reference reference) => GetElement(reference.ElementId);

        /// <summary>
        /// This always gives StorageType.None here, while Revit gives the storage type the built-in
        /// parameter really has.
        /// </summary>
        public StorageType get_TypeOfStorage(BuiltInParameter parameterId) => StorageType.None;

        /// <summary>
        /// Does nothing here. In Revit it brings the model's derived data up to date after changes.
        /// </summary>
        public void Regenerate()
        {
        }
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId categoryId;

        public ElementCategoryFilter(BuiltInCategory category)
        {
            categoryId = new ElementId(category);
        }

        public override bool PassesFilter(Element element) => element.Category != null && element.Category.Id == categoryId;
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private List<Element> elements;

        public FilteredElementCollector(Document document)
        {
            elements = document.Elements.ToList();
        }

        public FilteredElementCollector WherePasses(ElementFilter filter) => where(filter.PassesFilter);

        public FilteredElementCollector OfClass(Type type) => where(type.IsInstanceOfType);

        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));

        public FilteredElementCollector WhereElementIsElementType() => where(element => element is ElementType);

        public FilteredElementCollector WhereElementIsNotElementType() => where(element => !(element is ElementType));

        public FilteredElementCollector OwnedByView(ElementId viewId) => where(element => element.OwnerViewId == viewId);

        public IList<Element> ToElements() => new List<Element>(elements);

        public Element FirstElement() => elements.FirstOrDefault();

        public ElementId FirstElementId() => elements.Count > 0 ? elements[0].Id : ElementId.InvalidElementId;

        public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private FilteredElementCollector where(Func<Element, bool> test)
        {
            elements = elements.Where(test).ToList();
            return this;
        }
    }

    /// <summary>
    /// Start, Commit and Dispose do nothing here, so changes stick without a transaction and
    /// nothing is rolled back. Revit throws on changes outside a started transaction and rolls back
    /// one disposed without a commit.
    /// </summary>
    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name)
        {
        }

        public TransactionStatus Start() => TransactionStatus.Started;

        public TransactionStatus Start(string transactionName) => TransactionStatus.Started;

        public TransactionStatus Commit() => TransactionStatus.Committed;

        public void Dispose()
        {
        }
    }

    public class TransactionGroup : IDisposable
    {
        public TransactionGroup(Document document, string name)
        {
        }

        public TransactionStatus Start() => TransactionStatus.Started;

        /// <summary>
        /// Merges nothing here. In Revit it folds the group's committed transactions into one undo
        /// step.
        /// </summary>
        public TransactionStatus Assimilate() => TransactionStatus.Committed;

        public void Dispose()
        {
        }
    }

    public class XYZ
    {
        public XYZ() : this(0, 0, 0)
        {
        }

        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ operator +(XYZ left, XYZ right) => new XYZ(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = new XYZ();
        public XYZ Max { get; set; } = new XYZ();
    }

    public class Definition
    {
        public string Name { get; internal set; }
    }

    public class DefinitionGroup
    {
        public Definitions Definitions { get; } = new Definitions();
    }

    public class Definitions : List<Definition>
    {
    }

    public class DefinitionGroups : List<DefinitionGroup>
    {
    }

    public class DefinitionFile
    {
        public DefinitionGroups Groups { get; } = new DefinitionGroups();
    }

    public class CategorySet : HashSet<Category>
    {
        public bool Insert(Category category) => Add(category);
    }

    public abstract class Binding
    {
    }

    public class InstanceBinding : Binding
    {
        public InstanceBinding(CategorySet categories)
        {
            Categories = categories;
        }

        public CategorySet Categories { get; }
    }

    public class BindingMap
    {
        private readonly Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();

        /// <summary>Binds the definition, or leaves an existing binding of it as it is and returns false.</summary>
        public bool Insert(Definition key, Binding item)
        {
            if (bindings.ContainsKey(key.Name))
            {
                return false;
            }
            bindings.Add(key.Name, item);
            return true;
        }
    }
}
