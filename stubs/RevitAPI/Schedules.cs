// Stand-in for the Revit API's schedules and sheets (Autodesk.Revit.DB): Revit can't be had here. There is no
// schedule engine: a schedule offers no fields, and sheets and their instances are plain elements of the document.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum ScheduleFieldType
    {
        Instance
    }

    public enum ScheduleHorizontalAlignment
    {
        Left,
        Center
    }

    public enum ScheduleFilterType
    {
        LessThan
    }

    public class ScheduleFieldId
    {
    }

    public class SchedulableField
    {
        public ScheduleFieldType FieldType { get; set; }
        public ElementId ParameterId { get; set; } = ElementId.InvalidElementId;

        /// <summary>
        /// Returns the parameter id's number as text, where Revit returns the field's display name.
        /// </summary>
        public string GetName(Document document) => ParameterId.ToString();
    }

    public class ScheduleField
    {
        public ElementId ParameterId { get; internal set; }
        public ScheduleFieldId FieldId { get; } = new ScheduleFieldId();
        public double GridColumnWidth { get; set; }
        public ScheduleHorizontalAlignment HorizontalAlignment { get; set; }
    }

    public class ScheduleFilter
    {
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, double value)
        {
        }
    }

    public class ScheduleSortGroupField
    {
        public ScheduleSortGroupField(ScheduleFieldId fieldId)
        {
        }

        public bool ShowHeader { get; set; }
    }

    public class ScheduleDefinition
    {
        /// <summary>
        /// Always an empty list here, where Revit lists the fields that can be added to the
        /// schedule. AddFilter and AddSortGroupField below keep nothing.
        /// </summary>
        public IList<SchedulableField> GetSchedulableFields() => new List<SchedulableField>();

        public ScheduleField AddField(SchedulableField schedulableField) => new ScheduleField { ParameterId = schedulableField.ParameterId };

        public void AddFilter(ScheduleFilter filter)
        {
        }

        public void AddSortGroupField(ScheduleSortGroupField sortGroupField)
        {
        }
    }

    public class ViewSchedule : View
    {
        public ScheduleDefinition Definition { get; } = new ScheduleDefinition();

        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId, ElementId areaSchemeId) => document.Add(new ViewSchedule());
    }

    public class ViewSheet : View
    {
        /// <summary>Adds the sheet and, for a title block type, a title block placed on it.</summary>
        public static ViewSheet Create(Document document, ElementId titleBlockTypeId)
        {
            ViewSheet sheet = document.Add(new ViewSheet());
            if (titleBlockTypeId != ElementId.InvalidElementId)
            {
                document.Add(new Element { Category = new Category(BuiltInCategory.OST_TitleBlocks), OwnerViewId = sheet.Id });
            }
            return sheet;
        }
    }

    public class ScheduleSheetInstance : Element
    {
        public static ScheduleSheetInstance Create(Document document, ElementId viewSheetId, ElementId scheduleId, XYZ origin)
        {
            return document.Add(new ScheduleSheetInstance { OwnerViewId = viewSheetId });
        }
    }
}
