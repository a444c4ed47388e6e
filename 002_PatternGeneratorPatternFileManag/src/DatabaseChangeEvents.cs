/*
 * Defines plain payload classes that carry a change or a user action as public fields, with no
 * behaviour beyond their constructors. The table-change classes share DatabaseChangeEvent, which
 * records a DataRowAction, the affected DataColumn and one integer row id, and the subclasses add
 * the ids of nested rows. The other classes each carry the few ids, names or flags of one action,
 * and some carry nothing, so their type alone is the message. When sent through
 * ControlsEventAggregator, each payload class gets its own channel, because that aggregator keys
 * events on the payload type.
 */
using System;
using System.Data;
using System.Windows;

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// Base for the table-change payloads; every subclass passes its third constructor argument
    /// through as RowID, so what RowID identifies depends on the subclass.
    /// </summary>
    public class DatabaseChangeEvent
    {
        public DataRowAction Action;
        public DataColumn Column;
        /// <summary>
        /// Holds a gripper id, cell id, station id or project information id, depending on which
        /// subclass created it.
        /// </summary>
        public int RowID;

        public DatabaseChangeEvent(DataRowAction action, DataColumn column, int rowID)
        {
            Action = action;
            Column = column;
            RowID = rowID;
        }
    }

    /// <summary>
    /// The constructor's gripperID argument is stored in RowID, and PackageType tells apart the
    /// package kinds that share this payload.
    /// </summary>
    public class PackageTableChangeEvent : DatabaseChangeEvent
    {
        public Globals.PackageType PackageType;

        public PackageTableChangeEvent(DataRowAction action, DataColumn column, int gripperID, Globals.PackageType packageType)
            : base(action, column, gripperID)
        {
            PackageType = packageType;
        }
    }

    /// <summary>
    /// Adds no fields; RowID alone identifies the gripper row.
    /// </summary>
    public class GripperTableChangeEvent : DatabaseChangeEvent
    {
        public GripperTableChangeEvent(DataRowAction action, DataColumn column, int gripperID)
            : base(action, column, gripperID)
        {
        }
    }

    public class ProjectInformationTableChangeEvent : DatabaseChangeEvent
    {
        public ProjectInformationTableChangeEvent(DataRowAction action, DataColumn column, int ProjectInformationID)
            : base(action, column, ProjectInformationID)
        {
        }
    }

    /// <summary>
    /// RowID holds the owning gripper's id and gripAreaId the grip area row beneath it, so a
    /// receiver needs both to locate the row.
    /// </summary>
    public class GripAreaTableChangeEvent : DatabaseChangeEvent
    {
        public int gripAreaId;

        public GripAreaTableChangeEvent(DataRowAction action, DataColumn column, int gripperID, int gripAreaId)
            : base(action, column, gripperID)
        {
            this.gripAreaId = gripAreaId;
        }
    }

    /// <summary>
    /// Same layout as GripAreaTableChangeEvent: RowID is the gripper id and sensorId the sensor row
    /// under it.
    /// </summary>
    public class SensorTableChangeEvent : DatabaseChangeEvent
    {
        public int sensorId;

        public SensorTableChangeEvent(DataRowAction action, DataColumn column, int gripperID, int sensorId)
            : base(action, column, gripperID)
        {
            this.sensorId = sensorId;
        }
    }

    /// <summary>
    /// Carries the virtual gripper id alongside the gripper id kept in RowID.
    /// </summary>
    public class VirtualGripperTableChangeEvent : DatabaseChangeEvent
    {
        public int virtualGripperID;

        /// <summary>
        /// RowID holds the gripper ID, as for the other gripper sub-tables.
        /// </summary>
        public VirtualGripperTableChangeEvent(DataRowAction action, DataColumn column, int gripperID, int virtualGripperID)
            : base(action, column, gripperID)
        {
            this.virtualGripperID = virtualGripperID;
        }
    }

    /// <summary>
    /// Ids run from outer to inner: gripper in RowID, then virtualGripperID, then gripperZoneID.
    /// </summary>
    public class VirtualGripperZoneTableChangeEvent : DatabaseChangeEvent
    {
        public int virtualGripperID;
        public int gripperZoneID;

        public VirtualGripperZoneTableChangeEvent(DataRowAction action, DataColumn column, int gripperID, int virtualGripperID, int gripperZoneID)
            : base(action, column, gripperID)
        {
            this.virtualGripperID = virtualGripperID;
            this.gripperZoneID = gripperZoneID;
        }
    }

    /// <summary>
    /// Extends the zone path by one level, adding a grip area id under gripper, virtual gripper and
    /// zone.
    /// </summary>
    public class VirtualGripperZoneGripAreaTableChangeEvent : DatabaseChangeEvent
    {
        public int virtualGripperID;
        public int gripperZoneID;
        public int gripAreaID;

        public VirtualGripperZoneGripAreaTableChangeEvent(DataRowAction action, DataColumn column, int gripperID, int virtualGripperID, int gripperZoneID, int gripAreaID) : base(action, column, gripperID)
        {
            this.virtualGripperID = virtualGripperID;
            this.gripperZoneID = gripperZoneID;
            this.gripAreaID = gripAreaID;
        }
    }

    /// <summary>
    /// Same path as the zone grip-area payload, ending in a sensor id instead of a grip area id.
    /// </summary>
    public class VirtualGripperZoneSensorTableChangeEvent : DatabaseChangeEvent
    {
        public int virtualGripperID;
        public int gripperZoneID;
        public int sensorID;

        public VirtualGripperZoneSensorTableChangeEvent(DataRowAction action, DataColumn column, int gripperID, int virtualGripperID, int gripperZoneID, int sensorID) : base(action, column, gripperID)
        {
            this.virtualGripperID = virtualGripperID;
            this.gripperZoneID = gripperZoneID;
            this.sensorID = sensorID;
        }
    }

    /// <summary>
    /// RowID holds the cell id; no further ids are carried.
    /// </summary>
    public class CellTableChangeEvent : DatabaseChangeEvent
    {
        public CellTableChangeEvent(DataRowAction action, DataColumn column, int cellID)
            : base(action, column, cellID)
        {
        }
    }

    /// <summary>
    /// RowID holds the station id and CellID the cell it belongs to; the build station, pallet
    /// dispenser and slipsheet dispenser payloads below use the same two-id layout.
    /// </summary>
    public class InfeedStationTableChangeEvent : DatabaseChangeEvent
    {
        public int CellID;
        public InfeedStationTableChangeEvent(DataRowAction action, DataColumn column, int stationID, int cellID)
            : base(action, column, stationID)
        {
            CellID = cellID;
        }
    }

    public class BuildStationTableChangeEvent : DatabaseChangeEvent
    {
        public int CellID;
        public BuildStationTableChangeEvent(DataRowAction action, DataColumn column, int stationID, int cellID)
            : base(action, column, stationID)
        {
            CellID = cellID;
        }
    }

    public class PalletDispenserTableChangeEvent : DatabaseChangeEvent
    {
        public int CellID;
        public PalletDispenserTableChangeEvent(DataRowAction action, DataColumn column, int stationID, int cellID)
            : base(action, column, stationID)
        {
            CellID = cellID;
        }
    }

    public class SlipsheetDispenserTableChangeEvent : DatabaseChangeEvent
    {
        public int CellID;
        public SlipsheetDispenserTableChangeEvent(DataRowAction action, DataColumn column, int stationID, int cellID)
            : base(action, column, stationID)
        {
            CellID = cellID;
        }
    }

    /// <summary>
    /// Carries only the pattern id, not the changed values.
    /// </summary>
    public class PatternChangedEvent
    {
        public int PatternID;

        public PatternChangedEvent(int patternID)
        {
            PatternID = patternID;
        }
    }

    /// <summary>
    /// Has no fields; publishing an instance is the whole message.
    /// </summary>
    public class ProjectChangedEvent
    {
    }

    /// <summary>
    /// Base payload for project explorer clicks; with ControlsEventAggregator, a subclass published
    /// under its own type reaches only subscribers of that subclass, not those of this base.
    /// </summary>
    public class ProjectExplorerClickEvent
    {
        public ProjectExplorerNodeInfo Node;

        public ProjectExplorerClickEvent(ProjectExplorerNodeInfo node)
        {
            Node = node;
        }
    }

    public class ProjectExplorerSingleClickEvent : ProjectExplorerClickEvent
    {
        public ProjectExplorerSingleClickEvent(ProjectExplorerNodeInfo node)
            : base(node)
        {
        }
    }

    public class ProjectExplorerDoubleClickEvent : ProjectExplorerClickEvent
    {
        public ProjectExplorerDoubleClickEvent(ProjectExplorerNodeInfo node)
            : base(node)
        {
        }
    }

    public class SelectedEditorChangedEvent
    {
        public Globals.EditorControlType EditorType;

        public SelectedEditorChangedEvent(Globals.EditorControlType type)
        {
            EditorType = type;
        }
    }

    /// <summary>
    /// LabelPosition is a single byte, and no range is checked here.
    /// </summary>
    public class LabelPostionChangedEvent
    {
        public byte LabelPosition;

        public LabelPostionChangedEvent(byte labelPosition)
        {
            LabelPosition = labelPosition;
        }
    }
}

/// <summary>
/// Declared outside any namespace, like the two classes after it, so code refers to it without a
/// namespace import.
/// </summary>
public class OverlapTopChangedEvent
{
    public byte OverlapTop;

    public OverlapTopChangedEvent(byte value)
    {
        OverlapTop = value;
    }
}

public class BottomChangedEvent
{
    public byte OverlapBottom;

    public BottomChangedEvent(byte value)
    {
        OverlapBottom = value;
    }
}

public class OverlapSidesChangedEvent
{
    public byte OverlapSides;

    public OverlapSidesChangedEvent(byte value)
    {
        OverlapSides = value;
    }
}

namespace PatternGenerator.PatternFileManager
{
    public class AddNewPackageEvent
    {
        public Globals.PackageType Type;

        public AddNewPackageEvent(Globals.PackageType type)
        {
            Type = type;
        }
    }

    public class AddNewGripperEvent
    {
        public Globals.GripperType Type;

        public AddNewGripperEvent(Globals.GripperType type)
        {
            Type = type;
        }
    }

    public class AddNewCellEvent
    {
        //empty event, no members
        public AddNewCellEvent()
        {
        }
    }

    /// <summary>
    /// Carries the target cell and, through the second constructor, a pattern file id to copy from;
    /// the first constructor leaves that id at 0.
    /// </summary>
    public class AddNewPatternEvent
    {
        public int CellID;
        public int CopyFromPatternFileID;

        public AddNewPatternEvent(int cellID)
        {
            CellID = cellID;
            CopyFromPatternFileID = 0;
        }

        public AddNewPatternEvent(int cellID, int copyFromPatternFileID)
        {
            CellID = cellID;
            CopyFromPatternFileID = copyFromPatternFileID;
        }
    }

    /// <summary>
    /// This payload and the TOPS import payload below carry only a cell id.
    /// </summary>
    public class ImportCapePatternEvent
    {
        public int CellID;

        public ImportCapePatternEvent(int cellID)
        {
            CellID = cellID;
        }
    }

    public class ImportTopsPatternEvent
    {
        public int CellID;

        public ImportTopsPatternEvent(int cellID)
        {
            CellID = cellID;
        }
    }

    public class CellNameChangedEvent
    {
        public int CellID;
        public string CellName;

        public CellNameChangedEvent(int cellID, string cellName)
        {
            CellID = cellID;
            CellName = cellName;
        }
    }

    /// <summary>
    /// Carries the name together with the pattern id and its cell id.
    /// </summary>
    public class PatternNameChangedEvent
    {
        public int PatternID;
        public string PatternName;
        public int CellID;

        public PatternNameChangedEvent(int patternID, string patternName, int cellID)
        {
            PatternID = patternID;
            PatternName = patternName;
            CellID = cellID;
        }
    }

    /// <summary>
    /// Holds both the old and the new cell id for one pattern.
    /// </summary>
    public class PatternCellChangedEvent
    {
        public int PatternID;
        public int OldCellID;
        public int NewCellID;

        public PatternCellChangedEvent(int patternID, int oldCellID, int newCellID)
        {
            PatternID = patternID;
            OldCellID = oldCellID;
            NewCellID = newCellID;
        }
    }

    /// <summary>
    /// The constructor's id argument is stored as PatternFileID.
    /// </summary>
    public class GeneratePatternEvent
    {
        public int PatternFileID;

        public GeneratePatternEvent(int id)
        {
            PatternFileID = id;
        }
    }
    /// <summary>
    /// DeleteItemEvent and UnlockItemEvent carry no data, so which item they act on is not part of
    /// the payload.
    /// </summary>
    public class DeleteItemEvent
    {
        public DeleteItemEvent()
        {
            
        }
    }

    public class UnlockItemEvent
    {
        public UnlockItemEvent()
        {
            
        }
    }
}
