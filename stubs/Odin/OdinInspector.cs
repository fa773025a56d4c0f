// Stand-in for Odin Inspector's attributes (Sirenix.OdinInspector), written from the game's use: they only
// shape the editor's inspector, so here they are plain attributes that hold the values they are given.
using System;

namespace Sirenix.OdinInspector
{
    public enum ObjectFieldAlignment
    {
        Left,
        Center,
    }

    public enum TitleAlignments
    {
        Left,
        Centered,
    }

    public enum InlineEditorModes
    {
        GUIOnly,
    }

    public enum InlineEditorObjectFieldModes
    {
        Boxed,
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class AssetsOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0f)
        {
            GroupID = group;
            ShowLabel = showLabel;
            CenterLabel = centerLabel;
            Order = order;
        }

        public string GroupID { get; }

        public bool ShowLabel { get; }

        public bool CenterLabel { get; }

        public float Order { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class ButtonAttribute : Attribute
    {
        public ButtonAttribute()
        {
        }

        public ButtonAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName, float order = 0f)
        {
            GroupID = groupName;
            Order = order;
        }

        public string GroupID { get; }

        public float Order { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class HideLabelAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class IndentAttribute : Attribute
    {
        public IndentAttribute(int indentLevel = 1)
        {
            IndentLevel = indentLevel;
        }

        public int IndentLevel { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class InlineEditorAttribute : Attribute
    {
        public InlineEditorAttribute(InlineEditorModes inlineEditorMode = InlineEditorModes.GUIOnly,
            InlineEditorObjectFieldModes objectFieldMode = InlineEditorObjectFieldModes.Boxed)
        {
            EditorMode = inlineEditorMode;
            ObjectFieldMode = objectFieldMode;
        }

        public InlineEditorModes EditorMode { get; }

        public InlineEditorObjectFieldModes ObjectFieldMode { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LabelWidthAttribute : Attribute
    {
        public LabelWidthAttribute(float width)
        {
            Width = width;
        }

        public float Width { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class ListDrawerSettingsAttribute : Attribute
    {
        public bool Expanded { get; set; }

        public bool ShowIndexLabels { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class PreviewFieldAttribute : Attribute
    {
        public PreviewFieldAttribute()
        {
        }

        public PreviewFieldAttribute(float height, ObjectFieldAlignment alignment = ObjectFieldAlignment.Left)
        {
            Height = height;
            Alignment = alignment;
        }

        public float Height { get; }

        public ObjectFieldAlignment Alignment { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(float order)
        {
            Order = order;
        }

        public float Order { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class ShowInInspectorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class TableColumnWidthAttribute : Attribute
    {
        public TableColumnWidthAttribute(int width, bool resizable = true)
        {
            Width = width;
            Resizable = resizable;
        }

        public int Width { get; }

        public bool Resizable { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class TableListAttribute : Attribute
    {
        public bool DrawScrollView { get; set; } = true;

        public bool AlwaysExpanded { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class TitleAttribute : Attribute
    {
        public TitleAttribute(string title, string subtitle = null, TitleAlignments titleAlignment = TitleAlignments.Left,
            bool horizontalLine = true, bool bold = true)
        {
            Title = title;
            Subtitle = subtitle;
            TitleAlignment = titleAlignment;
            HorizontalLine = horizontalLine;
            Bold = bold;
        }

        public string Title { get; }

        public string Subtitle { get; }

        public TitleAlignments TitleAlignment { get; }

        public bool HorizontalLine { get; }

        public bool Bold { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class TitleGroupAttribute : Attribute
    {
        public TitleGroupAttribute(string title, string subtitle = null, TitleAlignments alignment = TitleAlignments.Left,
            bool horizontalLine = true, bool boldTitle = true, bool indent = false, float order = 0f)
        {
            GroupID = title;
            Subtitle = subtitle;
            Alignment = alignment;
            HorizontalLine = horizontalLine;
            BoldTitle = boldTitle;
            Indent = indent;
            Order = order;
        }

        public string GroupID { get; }

        public string Subtitle { get; }

        public TitleAlignments Alignment { get; }

        public bool HorizontalLine { get; }

        public bool BoldTitle { get; }

        public bool Indent { get; }

        public float Order { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class VerticalGroupAttribute : Attribute
    {
        public VerticalGroupAttribute(string groupId, float order = 0f)
        {
            GroupID = groupId;
            Order = order;
        }

        public string GroupID { get; }

        public float Order { get; }
    }
}
