// Stand-in for Odin Inspector's attributes (Sirenix.OdinInspector): they only mark fields for the editor.
// OnValueChanged names the method that the inspector runs after the field is set.
using System;

namespace Sirenix.OdinInspector
{
    public class VerticalGroupAttribute : Attribute
    {
        public float PaddingTop, PaddingBottom;
        public VerticalGroupAttribute(string groupId) { }
    }

    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group) { }
    }

    public class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName) { }
    }

    public class ListDrawerSettingsAttribute : Attribute
    {
        public bool ShowIndexLabels, DraggableItems, ShowPaging;
        public int NumberOfItemsPerPage;
    }

    public class OnValueChangedAttribute : Attribute
    {
        public string MethodName;
        public OnValueChangedAttribute(string methodName) { MethodName = methodName; }
    }

    public class TableColumnWidthAttribute : Attribute
    {
        public bool Resizable;
        public TableColumnWidthAttribute(int width) { }
    }
}
